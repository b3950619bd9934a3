/*
 * Drives a USB device with an 8-byte control feature report: USB_CONTROL_ID first, the command in
 * byte 1 and parameters from byte 2. Block data moves as BLOCKSIZE + 1 byte reports through
 * ReadFile and WriteFile on the same handle. After each checked command the control report is read
 * back, and byte 7 must equal ICP_DONE. Block commands carry no address, so only SetBank and
 * SetAddress send position data, each as its own checked command. Control commands and block
 * transfers retry up to RETRY_TIMES with a queue flush and a DLY_RETRY pause before throwing.
 */
using System;
using System.Text;
using USBIO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;




class USB1 : USBFC
{
    // USB device VID PID configuration
    public static readonly UInt16 VID = 0x1772;
    public static readonly UInt16 PID = 0xff01;

    // ISP Parm
    public static readonly byte MAX_BANK =0x02;
    public static readonly UInt32 MAX_ADDR =0xFFFF;

    // 包ID定义
    private static readonly byte USB_CONTROL_ID = 0x01;
    private static readonly byte USB_OUTPUT_ID = 0x02; 
    private static readonly byte USB_INPUT_ID = 0x03;     

    // DLY
    private static readonly UInt16 DLY_WRITE_BLOCK = 50;
    private static readonly UInt16 DLY_ERASE_BLOCK = 50;
    private static readonly UInt16 DLY_READ_BLOCK = 5;
    private static readonly UInt16 DLY_RETRY = 100;
    // RETRY TIMES
    private static readonly UInt16 RETRY_TIMES = 5;

    // Instance handle
    private IntPtr fh;

    //控制命令集定义
    private static readonly byte ICP_ENTER =	0x81;
    private static readonly byte ICP_EXIT =	0x82;
    private static readonly byte ICP_BANK =	0x83;
    private static readonly byte ICP_ADDRESS =	0x84;		
    private static readonly byte ICP_READBLOCK =	0x85;
    private static readonly byte ICP_WRITEBLOCK =	0x86;
    private static readonly byte ICP_MCUID =	0x87;
    private static readonly byte ICP_DONE =	0x5A;
    private static readonly byte ICP_ALIVE =	0x3C;	
    private static readonly byte ICP_ERROR =	0xFF;
    /// <summary>
    /// Upper bound on the length byte that GetMCUVer accepts for the ID text.
    /// </summary>
    private static readonly byte MAXID_LEN = 0x40;


    public override void Open(string port, int baudrate)
    {
        // open as feature report
        fh = FIO.CreateFile(port, FIO.GENERIC_WRITE | FIO.GENERIC_READ, FIO.FILE_SHARE_READ | FIO.FILE_SHARE_WRITE, IntPtr.Zero, FIO.OPEN_EXISTING, 0, IntPtr.Zero);
        // open with read and write permission


        // open OK?
        if (-1 == fh.ToInt32())
        {
            int error = Marshal.GetLastWin32Error();
            // The message here is only the numeric Win32 error code, unlike the text
            // GetErrorString builds.
            throw new Exception(error.ToString());
        }

        IntPtr lpData = IntPtr.Zero;

        // 读取数据包
        if (false == HID.HidD_GetPreparsedData(fh, ref lpData))
        {
            int error = Marshal.GetLastWin32Error();
            throw new Exception(error.ToString());
        }

        // 获得描述数据
        if (HID.HidP_GetCaps(lpData, ref hidCaps) == 0)
        {
            throw new Exception(Marshal.GetLastWin32Error().ToString());
        }
        // The preparsed data is only needed to fill hidCaps and is released right after.
        HID.HidD_FreePreparsedData(lpData);

        HID.HidD_SetNumInputBuffers(fh, 513);

    }

    public override void Close()
    {
        FIO.CloseHandle(fh);
        
    }

    public override void EnterICP()
    {
        byte[] cmd = new byte[8];


        // pack feature pkg
        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_ENTER;
        // write and check
        ControlWrite(cmd, true);	
   
    }

    public override void ExitICP()
    {
       byte[] cmd = new byte[8];


        // pack feature pkg
        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_EXIT;

        // write only 
        ControlWrite(cmd, false);
    }

    public override void ReadBlock(byte[] buf)
    {
        uint cb = 0;
        int  i;

        byte[] cmd = new byte[8];


        // pack feature pkg	
        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_READBLOCK;
        byte[] data = new byte[BLOCKSIZE + 1];

        for (i = 0; i < RETRY_TIMES; i++)
        {
            // The chain short-circuits in order: send the command, read exactly data.Length bytes,
            // read the control report back, then require ICP_DONE in byte 7. Any failing step
            // flushes, waits and restarts from the send. GetFeature writes the reply into cmd.
            if ((true == HID.HidD_SetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (true == FIO.ReadFile(fh, data, (UInt32)(data.Length), ref cb, 0))
                && (data.Length == cb)
                && (true == HID.HidD_GetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (cmd[7] == ICP_DONE))
            {
                break;

            }
            HID.HidD_FlushQueue(fh);

            Thread.Sleep(DLY_RETRY);
        }

        if (RETRY_TIMES == i)
        {
            throw new Exception(GetErrorString());
        }

        // Drops the report ID byte at data[0] and copies BLOCKSIZE bytes, so buf must hold at
        // least BLOCKSIZE bytes.
        Array.Copy(data, 1, buf, 0, BLOCKSIZE);
  
        
    }

    public override void WriteBlock(byte[] buf)
    {
        uint cb = 0;
        int i;

        byte[] cmd = new byte[8];


        // pack feature pkg	
        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_WRITEBLOCK;
        byte[] data = new byte[BLOCKSIZE + 1];

        data[0] = USB_OUTPUT_ID;

        // The copy happens once before the loop, so every retry sends the same data report. buf
        // must hold at least BLOCKSIZE bytes.
        Array.Copy(buf, 0, data, 1, BLOCKSIZE);

        for (i = 0; i < RETRY_TIMES; i++)
        {
            if ((true == HID.HidD_SetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (true == FIO.WriteFile(fh, data, (UInt32)(data.Length), ref cb, 0))
                && (data.Length == cb)
                && (true == HID.HidD_GetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (cmd[7] == ICP_DONE))
            {
                
                break;

            }
            HID.HidD_FlushQueue(fh);

            Thread.Sleep(DLY_RETRY);
        }

        if (RETRY_TIMES == i)
        {
            throw new Exception(GetErrorString());
        }
    }

    public override void SetBank(byte bank)
    {
        // pack feature pkg
        byte[] cmd = new byte[8];

        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_BANK;
        // The bank number goes out as given; MAX_BANK is not applied here.
        cmd[2] = bank;

        // write and then check result 
        ControlWrite(cmd, true);
    }

    public override void SetAddress(UInt16 addr)
    {
        // pack feature pkg
        byte[] cmd = new byte[8];

        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_ADDRESS;
        // The address is sent big-endian: SetAddress(0x1234) puts 0x12 in byte 2 and 0x34 in byte
        // 3.
        cmd[2] = (byte)(addr >> 8);
        cmd[3] = (byte)(addr & 0xFF);

        // write and then check result 
        ControlWrite(cmd, true);
    }     

    public override string GetMCUID()
    {
        return GetMCUVer(fh);
    }

    public static string GetMCUVer(IntPtr fh)
    {
        string mcuVer = "";

        byte[] cmd = new byte[8];
        byte[] data = new byte[BLOCKSIZE + 1];
        uint cb = 0;

        cmd[0] = USB_CONTROL_ID;
        cmd[1] = ICP_MCUID;
        
    // pack feature pkg	
        if ((true == HID.HidD_SetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (true == FIO.ReadFile(fh, data, (UInt32)(data.Length), ref cb, 0))
                && (data.Length == cb)
                && (true == HID.HidD_GetFeature(fh, cmd, (UInt32)(cmd.Length)))
                && (cmd[7] == ICP_DONE))
        {
            // data[0] is the report ID, data[1] the ID length, and the ASCII text starts at
            // data[2]. A length of 10 copies data[2] through data[11], while a length of 0 or more
            // than MAXID_LEN leaves the result empty.
            int len = data[1];

            if ((len > 0) && (len <= MAXID_LEN))
            {
                byte[] temp = new byte[len];
                Array.Copy(data, 2, temp, 0, len);

                mcuVer = System.Text.Encoding.ASCII.GetString(temp);
            }

        }


        return mcuVer;

    }



    /// <summary>
    /// With ischeckresult false, a successful SetFeature ends the loop. With it true, GetFeature
    /// must also succeed and the reply's byte 7 must be ICP_DONE. The reply overwrites cmd, so the
    /// caller's array holds the device's answer afterwards.
    /// </summary>
    private void ControlWrite(byte[] cmd, bool ischeckresult)
    {
        int i;

        for (i = 0; i < RETRY_TIMES; i++)
        {
            if ((true == HID.HidD_SetFeature(fh, cmd, (UInt32)(cmd.Length))) &&
                ((false == ischeckresult)
                    || ((true == HID.HidD_GetFeature(fh, cmd, (UInt32)(cmd.Length)))
                        && (cmd[7] == ICP_DONE))))
            {
                break;
            }
            HID.HidD_FlushQueue(fh);

            Thread.Sleep(DLY_RETRY);
        }

        if (RETRY_TIMES == i)
        {
            if (false == ischeckresult)
            {
                throw new Exception(GetErrorString());
            }

            // In check mode byte 7 still holds the last reply, so ICP_ERROR from the device
            // produces a fixed message instead of the Win32 error text.
            if (ICP_ERROR == cmd[7])
            {
                throw new Exception("Command execution error");
            }

            throw new Exception(GetErrorString());
        }
    }

    /// <summary>
    /// Filled by Open from HidP_GetCaps.
    /// </summary>
    private HID.HIDP_CAPS hidCaps = new HID.HIDP_CAPS();

} 
