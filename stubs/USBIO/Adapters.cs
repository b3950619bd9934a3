// Stand-in for the two programmer adapters that a Windows host would have plugged in: the
// PID 0xff00 adapter (USB0's feature-report protocol) and the PID 0xff01 adapter (USB1's ICP
// protocol with banks). Each keeps its target's memory in the temp directory, one file for each
// bank, so a block written reads back the same, in this process or a later one.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace USBIO
{
    abstract class Adapter
    {
        public const UInt16 VID = 0x1772;

        // Both adapters, in the order SetupAPI lists them; each loads its memory's files when made.
        public static readonly Adapter[] All = new Adapter[] {
            new UFAdapter(@"\\?\hid#vid_1772&pid_ff00#1&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}"),
            new ICPAdapter(@"\\?\hid#vid_1772&pid_ff01#2&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}")
        };

        static Hashtable handles = new Hashtable();
        static int lastHandle = 0x100;

        public readonly string Path;
        public readonly UInt16 PID;

        protected Adapter(string path, UInt16 pid)
        {
            Path = path;
            PID = pid;
        }

        // The file in the temp directory that keeps a bank of this adapter's target memory.
        string MemoryFile(int bank)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), String.Format("USBIO-{0:x4}-{1}.bin", PID, bank));
        }

        protected byte[] LoadMemory(int bank)
        {
            string file = MemoryFile(bank);
            return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0x10000];
        }

        protected void SaveMemory(int bank, byte[] memory)
        {
            File.WriteAllBytes(MemoryFile(bank), memory);
        }

        public static IntPtr Open(string path)
        {
            foreach (Adapter a in All)
            {
                if (String.Compare(a.Path, path, true) == 0)
                {
                    lock (handles)
                    {
                        handles[++lastHandle] = a;
                        return new IntPtr(lastHandle);
                    }
                }
            }
            return new IntPtr(-1);
        }

        public static bool Close(IntPtr fh)
        {
            lock (handles)
            {
                bool open = handles.ContainsKey(fh.ToInt32());
                handles.Remove(fh.ToInt32());
                return open;
            }
        }

        // The adapter a handle was opened on, or null.
        public static Adapter Get(IntPtr fh)
        {
            lock (handles)
            {
                return (Adapter)handles[fh.ToInt32()];
            }
        }

        public abstract bool SetFeature(byte[] buf);

        public abstract bool GetFeature(byte[] buf);

        public virtual bool Read(byte[] buf, ref uint cb)
        {
            return false;
        }

        public virtual bool Write(byte[] buf, ref uint cb)
        {
            return false;
        }
    }

    // PID 0xff00: control report 1 (8 bytes) carries the command, block report 2 (513 bytes) the data.
    class UFAdapter : Adapter
    {
        const byte UF_CMD_VERSION = 0x00;
        const byte UF_CMD_ENTERISP = 0x01;
        const byte UF_CMD_PROGRAM = 0x02;
        const byte UF_CMD_READ = 0x03;
        const byte UF_CMD_MODE = 0x04;
        const byte MODE_USBISP = 0x00;
        const byte MODE_NORMAL = 0x01;

        byte[] memory;
        byte[] reply = new byte[8];
        byte mode = MODE_NORMAL;
        int block = 0;

        public UFAdapter(string path) : base(path, 0xff00)
        {
            memory = LoadMemory(0);
        }

        public override bool SetFeature(byte[] buf)
        {
            if (buf[0] == 2)
            {
                Array.Copy(buf, 1, memory, block * 512, 512);
                SaveMemory(0, memory);
                return true;
            }
            reply = new byte[8];
            reply[0] = buf[0];
            reply[1] = buf[1];
            if (buf[1] == UF_CMD_VERSION)
            {
                Encoding.ASCII.GetBytes("UF1.0", 0, 5, reply, 2);
            }
            else if (buf[1] == UF_CMD_ENTERISP)
            {
                mode = MODE_USBISP;
            }
            else if (buf[1] == UF_CMD_PROGRAM || buf[1] == UF_CMD_READ)
            {
                block = buf[2];
            }
            else if (buf[1] == UF_CMD_MODE)
            {
                reply[2] = mode;
            }
            return true;
        }

        public override bool GetFeature(byte[] buf)
        {
            if (buf[0] == 2)
            {
                Array.Copy(memory, block * 512, buf, 1, 512);
            }
            else
            {
                Array.Copy(reply, buf, reply.Length);
            }
            return true;
        }
    }

    // PID 0xff01: control report 1 carries the command and, in byte 7, its status; input report 3
    // and output report 2 carry a block or the MCU id.
    class ICPAdapter : Adapter
    {
        const byte ICP_BANK = 0x83;
        const byte ICP_ADDRESS = 0x84;
        const byte ICP_READBLOCK = 0x85;
        const byte ICP_MCUID = 0x87;
        const byte ICP_DONE = 0x5A;
        const byte ICP_ERROR = 0xFF;
        const byte MAX_BANK = 0x02;
        const string MCUID = "EPF038 V1.0";

        byte[][] banks = new byte[MAX_BANK + 1][];
        byte bank = 0;
        int addr = 0;
        byte[] reply = new byte[8];
        byte[] input = null;

        public ICPAdapter(string path) : base(path, 0xff01)
        {
            for (int i = 0; i < banks.Length; i++)
            {
                banks[i] = LoadMemory(i);
            }
        }

        public override bool SetFeature(byte[] buf)
        {
            reply = (byte[])buf.Clone();
            reply[7] = ICP_DONE;
            input = new byte[513];
            input[0] = 3;
            if (buf[1] == ICP_BANK)
            {
                if (buf[2] > MAX_BANK)
                {
                    reply[7] = ICP_ERROR;
                }
                else
                {
                    bank = buf[2];
                }
            }
            else if (buf[1] == ICP_ADDRESS)
            {
                addr = (buf[2] << 8) | buf[3];
            }
            else if (buf[1] == ICP_READBLOCK)
            {
                Array.Copy(banks[bank], addr, input, 1, 512);
            }
            else if (buf[1] == ICP_MCUID)
            {
                input[1] = (byte)MCUID.Length;
                Encoding.ASCII.GetBytes(MCUID, 0, MCUID.Length, input, 2);
            }
            return true;
        }

        public override bool GetFeature(byte[] buf)
        {
            Array.Copy(reply, buf, reply.Length);
            return true;
        }

        public override bool Read(byte[] buf, ref uint cb)
        {
            Array.Copy(input, buf, input.Length);
            cb = (uint)input.Length;
            return true;
        }

        public override bool Write(byte[] buf, ref uint cb)
        {
            Array.Copy(buf, 1, banks[bank], addr, 512);
            SaveMemory(bank, banks[bank]);
            cb = (uint)buf.Length;
            return true;
        }
    }
}
