/*
 * Drives a target device's in-circuit programming over a serial port, using one of two protocol
 * families chosen in EnterICP from the command-set byte the device reports. For 3C/3E, separate
 * address, bank, block read/write, ID and exit commands are each echoed back by the device and
 * checked. For 3A/3B/3D, the stored address goes out with each read or program command, followed
 * by a go command and an ack-driven block transfer. Every exchange passes through transact, which
 * sets timeouts, optionally flushes buffers, writes, then blocks until the requested byte count
 * arrives. Open must come first and EnterICP before the other operations, since _commandset and
 * maxreadaddr are set only there.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// One instance serves one open session; _commandset, _addr and _bank persist between calls.
/// </summary>
internal class RS232FC : FCBase
    {
        /// <summary>
        /// Command and status bytes of the 3A/3B/3D protocol: the device echoes each command byte
        /// and ends a block with ICP_DONE, and EnterICP sends HOST_LIVE repeatedly until the device
        /// stops answering.
        /// </summary>
        private const byte ICP_DONE = 136;
        private const byte ICP_PROG = 138;
        private const byte ICP_READ = 139;
        private const byte ICP_GO = 140;
        private const byte HOST_LIVE = 53;

        /// <summary>
        /// Command bytes of the 3C/3E protocol; the device echoes each one, and UART_BB_DONE
        /// follows a block transfer.
        /// </summary>
        private const byte UART_BB_ENTER = 129;
        private const byte UART_BB_EXIT = 130;
        private const byte UART_BB_BANK = 131;
        private const byte UART_BB_ADDRESS = 132;
        private const byte UART_BB_READBLOCK = 133;
        private const byte UART_BB_WRITEBLOCK = 134;
        private const byte UART_BB_MCUID = 135;
        private const byte UART_BB_DONE = 90;
        /// <summary>
        /// Upper bound on the length byte GetMCUID accepts before it reads the ID string.
        /// </summary>
        private const byte MAXID_LEN = 64;

        /// <summary>
        /// Command-set bytes a device may report when probed; EnterICP stores the one it sees in
        /// _commandset.
        /// </summary>
        public const byte COMMANDSET_3A = 0x3A;
        public const byte COMMANDSET_3B = 0x3B;
        public const byte COMMANDSET_3C = 0x3C;
        public const byte COMMANDSET_3D = 0x3D;
        public const byte COMMANDSET_3E = 0x3E;

        /// <summary>
        /// Sent by the host to acknowledge each step of the 3A/3B/3D exchanges.
        /// </summary>
        private const byte HOST_ACK = 0x55;
        /// <summary>
        /// Used as the size of the probe buffer EnterICP fills.
        /// </summary>
        private const byte FINDDEVICE_RETRY = 10;
        /// <summary>
        /// Timeouts are in milliseconds and apply to both reads and writes.
        /// </summary>
        private const int FINDDEVICE_TIMEOUT = 2000;
        private const int CMD_TIMEOUT = 3000;
        private const int BLOCK_TIMEOUT = 5000;

        /// <summary>
        /// 0 until EnterICP finds a command set; afterwards it selects which protocol every
        /// operation uses.
        /// </summary>
        private byte _commandset;
        /// <summary>
        /// Mask applied to _addr before its high byte is sent in 3A/3B/3D read and program
        /// commands: 0x7e00 for 3D, otherwise 0xfe00.
        /// </summary>
        private uint maxreadaddr;
        private SerialPort _sp;
        /// <summary>
        /// Last address set, reset to 0 by Open; the 3A/3B/3D block commands take their address
        /// from it.
        /// </summary>
        private UInt16 _addr;
        private byte _bank;

        /// <summary>
        /// Returns one 1x2 string array per port, with the port name in both cells, or an empty
        /// list when there are none.
        /// </summary>
        public static ArrayList EnumPort()
        {
            ArrayList com = new ArrayList();
            string[] ports = SerialPort.GetPortNames();
            if (ports != null)
            {
                for (int i = 0; i < ports.Length; i++)
                {
                    string[,] x = new string[1, 2];
                    x[0, 0] = ports[i];
                    x[0, 1] = ports[i];
                    com.Add(x);
                }
            }
            return com;
        }

        public override void Open(string port, int p1)
        {
            // p1 is the baud rate; the port opens at once, and failures from SerialPort.Open
            // propagate to the caller.
            this._sp = new SerialPort(port, p1);
            this._sp.ReadBufferSize = 1024;
            this._sp.Open();
            this._addr = 0;
            this._bank = 0;
        }

        public override void Close()
        {
            if ((this._sp != null) && this._sp.IsOpen)
            {
                this._sp.Close();
            }
            // Sleeps 400 ms on every call, even when no port was open.
            Thread.Sleep(400);
        }

        /// <summary>
        /// Throws ERR_ICP_ALIVE if bytes arrive but do not end in a command-set signature, and
        /// ERR_CMD_ENTERICP on any other failure.
        /// </summary>
        public override void EnterICP()
        {
            bool flag = false;
            this._commandset = 0;
            try
            {
                // After a flush, exactly 10 bytes must arrive within 2 s; the last 4 must each be
                // 3A–3E, in any mix, and the final one is taken, so a trailing 3A,3B,3C,3D gives
                // 3D.
                byte[] buffer = new byte[FINDDEVICE_RETRY];
                // Starts at index 6 so only indexes 6 to 9 are checked.
                int num = buffer.Length - 4;
                Array.Clear(buffer, 0, buffer.Length);
                this.transact(null, buffer, FINDDEVICE_TIMEOUT);
                while (num < buffer.Length)
                {
                    if (((buffer[num] != 0x3a) && (buffer[num] != 0x3b)) && (((buffer[num] != 0x3c) && (buffer[num] != 0x3d)) && (buffer[num] != 0x3e)))
                    {
                        break;
                    }
                    num++;
                }
                // num reaches 10 only if no byte broke the loop.
                if (num == buffer.Length)
                {
                    this._commandset = buffer[buffer.Length - 1];
                }
            }
            catch (TimeoutException)
            {
                // Fewer than 10 bytes within the timeout is not an error; a silent device is
                // treated as 3C.
                flag = true;
            }
            catch (Exception)
            {
                throw new Exception(Msg.GetStr(MsgId.ERR_CMD_ENTERICP));
            }

            if (!flag && (this._commandset == 0))
            {
                throw new Exception(Msg.GetStr(MsgId.ERR_ICP_ALIVE));
            }
            if (flag)
            {
                this._commandset = COMMANDSET_3C;
            }
            if (this._commandset != 0)
            {
                try
                {
                    if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
                    {
                        byte[] towrite = new byte[] { UART_BB_ENTER };
                        byte[] toread = new byte[1];
                        //Attempt to enter ICP multiple times as the target may still be processing the previous request
                        for (int j = 0; j < 4096; j++)
                        {
                            // Each pass flushes, sends ENTER and reads one byte; a reply equal to
                            // the command-set byte means the device is still announcing itself, so
                            // ENTER is sent again, for up to 4096 passes.
                            transact(towrite, toread, CMD_TIMEOUT, true);
                            if (toread[0] != this._commandset)
                            {
                                break;
                            }
                            transact(towrite, toread, CMD_TIMEOUT, true);
                        }
                        // However the loop ended, the last reply must be the echoed ENTER.
                        if (UART_BB_ENTER != toread[0])
                        {
                            throw new Exception(Msg.GetStr(MsgId.ERR_CMD_ENTERICP));
                        }
                        // 3E is folded into 3C here, so ExitICP and every later call take the 3C
                        // paths.
                        this._commandset = COMMANDSET_3C;
                        // Only discards both buffers; nothing is sent or read.
                        this.transact(null, null, CMD_TIMEOUT, true);
                        Thread.Sleep(100);
                    }
                    else
                    {
                        byte[] towrite = new byte[] { HOST_LIVE };
                        for (int k = 0; k < 4096; k++)
                        {
                            // Sends HOST_LIVE after a flush, waits 100 ms, and stops once nothing
                            // has come back; otherwise the reply is discarded and the send
                            // repeats, up to 4096 times.
                            this.transact(towrite, null, CMD_TIMEOUT);
                            Thread.Sleep(100);
                            if (this._sp.BytesToRead == 0)
                            {
                                break;
                            }
                            this.transact(null, null, CMD_TIMEOUT, true);
                        }
                        this.maxreadaddr = (uint)((this._commandset == COMMANDSET_3D) ? 0x7e00 : 0xfe00);
                    }
                }
                catch (Exception)
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_CMD_ENTERICP));
                }
            }
        }

        public override void SetAddress(UInt16 addr)
        {
            // Always stored; 3A/3B/3D send nothing here and use the stored value later in
            // ReadBlock and WriteBlock.
            this._addr = addr;
            if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
            {
                // Big-endian split, e.g. 0x1234 goes out as 132, 0x12, 0x34, and the same three
                // bytes must come back.
                byte num = (byte)((addr & 0xff00) >> 8);
                byte num2 = (byte)(addr & 0xff);
                byte[] buffer = new byte[] { 
                    UART_BB_ADDRESS, num, num2
                 };
                byte[] buffer2 = new byte[3];
                this.transact(buffer, buffer2, CMD_TIMEOUT, true);
                for (int i = 0; i < buffer.Length; i++)
                {
                    if (buffer[i] != buffer2[i])
                    {
                        throw new Exception(Msg.GetStr(MsgId.ERR_CMD_SETADDR));
                    }
                }
            }
        }

        public override void SetBank(byte bank)
        {
            // Only 3C/3E transmit the bank, and the 2-byte command must be echoed exactly; other
            // command sets just store it.
            this._bank = bank;
            if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
            {
                byte[] towrite = new byte[] { UART_BB_BANK, bank };
                byte[] buffer2 = new byte[2];
                this.transact(towrite, buffer2, CMD_TIMEOUT, true);
                for (int i = 0; i < towrite.Length; i++)
                {
                    if (towrite[i] != buffer2[i])
                    {
                        throw new Exception(Msg.GetStr(MsgId.ERR_CMD_SETBANK));
                    }
                }
            }
        }

        public override void ReadBlock(byte[] buf)
        {
            // On this path the length of buf sets how many data bytes are read.
            if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
            {
                byte[] towrite = new byte[] { UART_BB_READBLOCK };
                byte[] toread = new byte[1];
                transact(towrite, toread, CMD_TIMEOUT, true);
                if (UART_BB_READBLOCK != toread[0])
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_CMD_READ));
                }
                // No flush here, because data may already be buffered right behind the echo.
                this.transact(null, buf, BLOCK_TIMEOUT, false);
                this.transact(null, toread, CMD_TIMEOUT, false);
                if (UART_BB_DONE != toread[0])
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_Block_READ));
                }
            }
            else
            {
                // The high byte of the masked address selects the block; e.g. _addr 0x8345 under
                // 3D gives 0x8345 & 0x7e00 = 0x0200, sent as 0x02, while 0xfe00 gives 0x82.
                if (!this.Command_Read((byte)((this._addr & this.maxreadaddr) >> 8)))
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_SET_ADDR));
                }
                this.Command_Go();
                // 3A reads byte by byte with an ack for each, while 3B and 3D take the whole block
                // at once.
                switch (this._commandset)
                {
                    case COMMANDSET_3A:
                        if (!this.RxBlock_3A(buf))
                        {
                            throw new Exception(Msg.GetStr(MsgId.ERR_READ_BLOCK));
                        }
                        return;

                    case COMMANDSET_3B:
                    case COMMANDSET_3D:
                        if (!this.RxBlock_3B_3D(buf))
                        {
                            throw new Exception(Msg.GetStr(MsgId.ERR_READ_BLOCK));
                        }
                        return;
                }
                // Any command set outside 3A–3E ends here, after the read and go commands have
                // already been sent.
                throw new Exception(Msg.GetStr(MsgId.ERR_MCU_ALIVETYPE));
            }
        }

        public override void WriteBlock(byte[] buf)
        {
            if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
            {
                byte[] towrite = new byte[] { UART_BB_WRITEBLOCK };
                byte[] buffer2 = new byte[1];
                transact(towrite, buffer2, CMD_TIMEOUT, true);
                if (UART_BB_WRITEBLOCK != buffer2[0])
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_CMD_WRITE));
                }
                // Flushes, then sends the whole block; the done byte is read without a flush so it
                // is not discarded.
                this.transact(buf, null, BLOCK_TIMEOUT, true);
                transact(null, buffer2, CMD_TIMEOUT, false);
                if (UART_BB_DONE != buffer2[0])
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_Block_WRITE));
                }
            }
            else
            {
                // Same address masking as ReadBlock; all three older command sets share TxBlock.
                if (!this.Command_Prog((byte)((this._addr & this.maxreadaddr) >> 8)))
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_SET_ADDR));
                }
                this.Command_Go();
                if (!this.TxBlock(buf))
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_WRITE_BLOCK));
                }
            }
        }

        public override void ExitICP()
        {
            // Only 3C, which includes devices that reported 3E, receives the exit command; other
            // command sets return without sending anything.
            if (this._commandset == COMMANDSET_3C)
            {
                byte[] towrite = new byte[] { UART_BB_EXIT };
                byte[] buffer2 = new byte[1];
                transact(towrite, buffer2, CMD_TIMEOUT, true);
                if (UART_BB_EXIT != buffer2[0])
                {
                    throw new Exception(Msg.GetStr(MsgId.ERR_CMD_EXITICP));
                }
            }
        }

        public override string GetMCUID()
        {
            string str = "";
            byte[] towrite = new byte[] { UART_BB_MCUID };
            byte[] buffer2 = new byte[1];
            // 3C/3E reply with the echo, a length byte, then that many ASCII bytes; a wrong echo
            // or a length of 0 or above 64 leaves the string empty.
            if ((this._commandset == COMMANDSET_3C) || (this._commandset == COMMANDSET_3E))
            {
                this.transact(towrite, buffer2, CMD_TIMEOUT, true);
                if (UART_BB_MCUID == buffer2[0])
                {
                    this.transact(null, buffer2, CMD_TIMEOUT, false);
                    int index = buffer2[0];
                    if (index > 0 && index <= MAXID_LEN)
                    {
                        buffer2 = new byte[index];
                        this.transact(null, buffer2, CMD_TIMEOUT, false);
                        str = System.Text.Encoding.ASCII.GetString(buffer2);
                    }
                }
            }
            else if (this._commandset == COMMANDSET_3A)
            {
                str = "EPF001";
            }
            else if (this._commandset == COMMANDSET_3B)
            {
                str = "EPF011/21";
            }
            else if (this._commandset == COMMANDSET_3D)
            {
                str = "EPF031";
            }
            return str;
        }

        /// <summary>
        /// Sets the timeout for both directions, optionally discards pending input and output,
        /// writes towrite, then reads until toread is full; a null or empty array skips that side,
        /// and a stall past the timeout surfaces as TimeoutException from SerialPort.Read, which
        /// EnterICP relies on.
        /// </summary>
        private void transact(byte[] towrite, byte[] toread, int timeout, bool clrbuf)
        {
            this._sp.WriteTimeout = timeout;
            this._sp.ReadTimeout = timeout;
            if (clrbuf)
            {
                this._sp.DiscardInBuffer();
                this._sp.DiscardOutBuffer();
            }
            if ((towrite != null) && (towrite.Length > 0))
            {
                this._sp.Write(towrite, 0, towrite.Length);
            }
            if ((toread != null) && (toread.Length > 0))
            {
                int num = 0;
                int offset = 0;
                int count = toread.Length;
                // Read may return fewer bytes than asked, e.g. for 10 requested, returns of 4 then
                // 6 move offset to 4 then 10 and count to 6 then 0.
                while (count > 0)
                {
                    num = this._sp.Read(toread, offset, count);
                    offset += num;
                    count -= num;
                }
            }
        }

        /// <summary>
        /// This overload always flushes before writing.
        /// </summary>
        private void transact(byte[] towrite, byte[] toread, int timeout)
        {
            this.transact(towrite, toread, timeout, true);
        }

        /// <summary>
        /// Sends ICP_GO without waiting for any reply.
        /// </summary>
        private void Command_Go()
        {
            byte[] towrite = new byte[] { ICP_GO };
            this.transact(towrite, null, BLOCK_TIMEOUT);
        }

        /// <summary>
        /// Three-step handshake: send the command and address and expect the command echoed, ack
        /// and expect the address echoed, then ack again; either mismatch returns false instead of
        /// throwing.
        /// </summary>
        private bool Command_PR(byte addr, bool prog)
        {
            byte num = prog ? ((byte)ICP_PROG) : ((byte)ICP_READ);
            byte[] towrite = new byte[] { num, addr };
            byte[] buf = new byte[1];
            byte[] buffer3 = new byte[] { HOST_ACK };
            this.transact(towrite, buf, BLOCK_TIMEOUT);
            if (buf[0] != num)
            {
                return false;
            }
            // Flushing before each ack means only the reply to that ack is read.
            this.transact(buffer3, buf, BLOCK_TIMEOUT);
            if (buf[0] != addr)
            {
                return false;
            }
            this.transact(buffer3, null, BLOCK_TIMEOUT);
            return true;
        }

        private bool Command_Prog(byte addr)
        {
            return this.Command_PR(addr, true);
        }

        private bool Command_Read(byte addr)
        {
            return this.Command_PR(addr, false);
        }

        /// <summary>
        /// Writes BLOCKSIZE bytes into toread, so it must hold at least that many; the first byte
        /// arrives unprompted and each later one follows an ack.
        /// </summary>
        private bool RxBlock_3A(byte[] toread)
        {
            byte[] buffer = new byte[1];
            this.transact(null, buffer, BLOCK_TIMEOUT, false);
            toread[0] = buffer[0];
            byte[] towrite = new byte[] { HOST_ACK };
            // No flushing inside the loop, so the byte answering each ack is kept.
            for (int i = 1; i < BLOCKSIZE; i++)
            {
                this.transact(towrite, buffer, BLOCK_TIMEOUT, false);
                toread[i] = buffer[0];
            }
            // One more ack must draw ICP_DONE, which is then acknowledged using the flushing
            // overload.
            this.transact(towrite, buffer, BLOCK_TIMEOUT, false);
            if (ICP_DONE != buffer[0])
            {
                return false;
            }
            this.transact(towrite, null, BLOCK_TIMEOUT);
            return true;
        }

        private bool RxBlock_3B_3D(byte[] toread)
        {
            // Reads toread.Length bytes in one go without a flush, then acks to get ICP_DONE and
            // acks that as well.
            this.transact(null, toread, BLOCK_TIMEOUT, false);
            byte[] towrite = new byte[] { HOST_ACK };
            byte[] buffer2 = new byte[1];
            this.transact(towrite, buffer2, BLOCK_TIMEOUT, false);
            if (ICP_DONE != buffer2[0])
            {
                return false;
            }
            this.transact(towrite, null, BLOCK_TIMEOUT);
            return true;
        }

        private bool TxBlock(byte[] towrite)
        {
            byte[] buf = new byte[1];
            // Flushes, sends the whole block and waits for ICP_DONE, then acks it; any other reply
            // returns false.
            this.transact(towrite, buf, BLOCK_TIMEOUT);
            if (ICP_DONE != buf[0])
            {
                return false;
            }
            byte[] buffer3 = new byte[] { HOST_ACK };
            this.transact(buffer3, null, BLOCK_TIMEOUT);
            return true;
        }
    }
