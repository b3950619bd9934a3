/*
 * Talks to one USB device entirely through HID feature reports. An 8-byte control report tagged
 * ID_CONTROL carries the command in byte 1 and a parameter in byte 2, and a 513-byte report tagged
 * ID_BLOCK carries block data after its ID byte. SetAddress only stores the address, and the next
 * ReadBlock or WriteBlock sends it as a block index. EnterICP, ReadBlock and WriteBlock retry up
 * to RETRY_TIMES, flushing the queue and sleeping DLY_RETRY between tries, then throw with the
 * last Win32 error text. ExitICP and SetBank send nothing.
 */
using System;
using USBIO;
using System.Windows.Forms;
using System.Threading;

class USB0 : USBFC
{
    // USB device VID PID configuration
    public static readonly UInt16 VID = 0x1772;
    public static readonly UInt16 PID = 0xff00;

    // ISP Parm
    public static readonly byte MAX_BANK = 0x00;
    public static readonly UInt32 MAX_ADDR = 0xEFFF;

    // Instance handle
    private IntPtr _fh;

    // Write address
    private UInt16 _addr;

    private HID.HIDP_CAPS _hidCaps = new HID.HIDP_CAPS();

    // Feature Length
    private static readonly UInt16 FEATURE_ID1_SIZE = 8;
    /// <summary>
    /// One report ID byte plus 512 payload bytes, so a buffer given to ReadBlock or WriteBlock can
    /// hold at most 512 bytes.
    /// </summary>
    private static readonly UInt16 FEATURE_ID2_SIZE = 513;

    // UF Command define
    private static readonly Byte UF_CMD_VERSION = 0x00;
    private static readonly Byte UF_CMD_ENTERISP = 0x01;
    private static readonly Byte UF_CMD_PROGRAM = 0x02;
    private static readonly Byte UF_CMD_READ = 0x03;
    private static readonly Byte UF_CMD_MODE = 0x04;

    // UF Status define
    private static readonly Byte UF_STATUS_OK = 0x00;
    private static readonly Byte UF_STATUS_ERROR = 0x01;
    private static readonly Byte UF_STATUS_PENDING = 0x02;

    // Feature packet ID define
    private static readonly Byte ID_CONTROL = 0x01;
    private static readonly Byte ID_BLOCK = 0x02;

    // mode define
    private static readonly Byte MODE_USBISP = 0x00;
    private static readonly Byte MODE_NORMAL = 0x01;

    // DLY
    private static readonly UInt16 DLY_WRITE_BLOCK = 50;
    private static readonly UInt16 DLY_ERASE_BLOCK = 50;
    private static readonly UInt16 DLY_READ_BLOCK = 5;
    private static readonly UInt16 DLY_RETRY = 100;

    // TIMES
    private static readonly UInt16 RETRY_TIMES = 5;


    // Overload Override
    public override void Open(string port, int p1)
    {
        // open as feature report
        _fh = FIO.CreateFile(port, FIO.GENERIC_READ, FIO.FILE_SHARE_READ | FIO.FILE_SHARE_WRITE, IntPtr.Zero, FIO.OPEN_EXISTING, 0, IntPtr.Zero);
        // open with read permission

        if (-1 == _fh.ToInt32())
        {
            throw new Exception(GetErrorString());
        }
        
        // Asks the HID driver to queue up to 513 input reports for this handle. The return value
        // is not checked.
        HID.HidD_SetNumInputBuffers(_fh, 513);
    }

    public override void Close()
    {
        FIO.CloseHandle(_fh);
    }

    public override void EnterICP()
    {
        byte[] _cmd = new byte[FEATURE_ID1_SIZE];
        int i;

        // ID
        _cmd[0] = ID_CONTROL;
        // cwd
        _cmd[1] = UF_CMD_MODE;

        // Each try first sends UF_CMD_MODE and reads the reply back into the same buffer, where
        // byte 2 is the current mode. If the device is already in MODE_USBISP, nothing more is
        // sent. Otherwise the reply buffer is sent again with byte 1 changed to UF_CMD_ENTERISP,
        // and a successful send counts as done without any confirmation read.
        for (i = 0; i < RETRY_TIMES; i++)
        {
            if (true == (HID.HidD_SetFeature(_fh, _cmd, (UInt32)(_cmd.Length)))
            && true == (HID.HidD_GetFeature(_fh, _cmd, (UInt32)(_cmd.Length))))
            {
                // status = ok
                if (MODE_USBISP == _cmd[2])
                {
                    break;
                }

                _cmd[1] = UF_CMD_ENTERISP;
                if (true == (HID.HidD_SetFeature(_fh, _cmd, (UInt32)(_cmd.Length))))
                {
                    break;
                }

            }

            HID.HidD_FlushQueue(_fh);

            Thread.Sleep(DLY_RETRY);
        }

        // i only reaches RETRY_TIMES when no try hit a break.
        if (RETRY_TIMES == i)
        {
            throw new Exception(GetErrorString());
        }
    }

    public override void ExitICP()
    {
        // do nothing

    }

    public override string GetMCUID()
    {
        return GetMCUVer(_fh);
    }

    public override void ReadBlock(byte[] buf)
    {

        Byte[] _cmd = new byte[FEATURE_ID1_SIZE];
        Byte[] _data = new byte[FEATURE_ID2_SIZE];
        int i;

        // unfied data block for write address	
        _cmd[0] = ID_CONTROL;
        // cwd
        _cmd[1] = UF_CMD_READ;
        //address
        _cmd[2] = (byte)(_addr / BLOCKSIZE);

        _data[0] = ID_BLOCK;

        for (i = 0; i < RETRY_TIMES; i++)
        {

            if (true == (HID.HidD_SetFeature(_fh, _cmd, (UInt32)(_cmd.Length))))
            {
                // The device gets DLY_READ_BLOCK milliseconds after the read command before the
                // block report is requested.
                Thread.Sleep(DLY_READ_BLOCK);
                if (true == (HID.HidD_GetFeature(_fh, _data, (UInt32)(_data.Length))))
                {
                    break;
                }
            }
            HID.HidD_FlushQueue(_fh);

            Thread.Sleep(DLY_RETRY);
        }

        if (RETRY_TIMES == i)
        {
            throw new Exception(GetErrorString());
        }

        // Skips the report ID byte and copies exactly buf.Length bytes, so the caller's buffer
        // size decides how much payload is returned. A buffer longer than 512 bytes makes
        // Array.Copy throw.
        Array.Copy(_data, 1, buf, 0, buf.Length);
    }

    public override void WriteBlock(byte[] buf)
    {

        Byte[] _cmd = new byte[FEATURE_ID1_SIZE];
        Byte[] _data = new byte[FEATURE_ID2_SIZE];
        int i;

        // unfied data block for write address	
        _cmd[0] = ID_CONTROL;
        // cwd
        _cmd[1] = UF_CMD_PROGRAM;
        //address
        _cmd[2] = (byte)(_addr / BLOCKSIZE);

        _data[0] = ID_BLOCK;

        for (i = 0; i < RETRY_TIMES; i++)
        {
            
            Array.Copy(buf, 0, _data, 1, buf.Length);

            if (true == (HID.HidD_SetFeature(_fh, _cmd, (UInt32)(_cmd.Length))))
            {
                // DLY_ERASE_BLOCK separates the command from the data report, and DLY_WRITE_BLOCK
                // follows the data report. Success only means both sends returned true, since no
                // status is read back.
                Thread.Sleep(DLY_ERASE_BLOCK);
                if (true == (HID.HidD_SetFeature(_fh, _data, (UInt32)(_data.Length))))
                {
                    Thread.Sleep(DLY_WRITE_BLOCK);
                    break;
                }
            }
            HID.HidD_FlushQueue(_fh);

            Thread.Sleep(DLY_RETRY);
        }

        if (RETRY_TIMES == i)
        {
            throw new Exception(GetErrorString());
        }
    }

    public override void SetBank(byte bank)
    {
        // seems USB0 not support this func
    }

    // 设置写首地址
    public override void SetAddress(UInt16 addr)
    {
        // Sends nothing to the device. ReadBlock and WriteBlock later put (byte)(_addr /
        // BLOCKSIZE) into the command, so every address inside one block gives the same index.
        _addr = addr;
    }

    public static string GetMCUVer(IntPtr fh)
    {
        string mcuVer = "";
        // 设置USB命令
        byte[] cmd = new byte[FEATURE_ID1_SIZE];

        cmd[0] = ID_CONTROL;
        cmd[1] = UF_CMD_VERSION;

        if ((true == (HID.HidD_SetFeature(fh, cmd, (UInt32)(cmd.Length))))
            && (true == (HID.HidD_GetFeature(fh, cmd, (UInt32)(cmd.Length)))))
        {
            // Bytes 2 to 6 of the reply become five characters. If either feature call fails, the
            // result is the empty string.
            mcuVer = String.Format("{0:c}{1:c}{2:c}{3:c}{4:c}", (char)(cmd[2]), (char)(cmd[3]), (char)(cmd[4]), (char)(cmd[5]), (char)(cmd[6]));
        }


        return mcuVer;
    }
}
