// Stand-in for a target device on a serial line: a pseudo-terminal whose master side answers
// what RS232FC sends, as a waiting target of one command set (3A to 3E) would. Its memory is
// 64 KiB for each bank, kept in the temp directory, one file for each command set and bank, so
// what is written reads back the same, also from a target of that command set started anew.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public class Target
{
    const int O_RDWR = 0x2;
    const int O_NOCTTY = 0x100;
    const int O_NONBLOCK = 0x800;

    const byte ICP_DONE = 136;
    const byte ICP_PROG = 138;
    const byte ICP_READ = 139;
    const byte ICP_GO = 140;
    const byte HOST_LIVE = 53;
    const byte UART_BB_ENTER = 129;
    const byte UART_BB_EXIT = 130;
    const byte UART_BB_BANK = 131;
    const byte UART_BB_ADDRESS = 132;
    const byte UART_BB_READBLOCK = 133;
    const byte UART_BB_WRITEBLOCK = 134;
    const byte UART_BB_MCUID = 135;
    const byte UART_BB_DONE = 90;
    const string MCUID = "EPF038";
    const int BLOCKSIZE = 512;
    const int TXBUFSIZE = 256;

    [DllImport("libc")]
    static extern int posix_openpt(int flags);
    [DllImport("libc")]
    static extern int grantpt(int fd);
    [DllImport("libc")]
    static extern int unlockpt(int fd);
    [DllImport("libc")]
    static extern IntPtr ptsname(int fd);
    [DllImport("libc")]
    static extern int open(string path, int flags);
    [DllImport("libc")]
    static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc")]
    static extern void cfmakeraw(byte[] termios);
    [DllImport("libc")]
    static extern int tcsetattr(int fd, int action, byte[] termios);
    [DllImport("libc")]
    static extern IntPtr read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")]
    static extern IntPtr write(int fd, byte[] buf, IntPtr count);

    byte _commandset;
    int _master;
    byte[][] _memory = new byte[256][];

    public Target(byte commandset)
    {
        _commandset = commandset;
    }

    public static void Main(string[] args)
    {
        Target target = new Target(Convert.ToByte(args[0], 16));
        Console.WriteLine(target.Open());
        target.Run();
    }

    // Makes the pseudo-terminal and gives the slave's path, the port for RS232FC. The slave is
    // kept open and raw, so the line stays up between the host's sessions and echoes nothing.
    public string Open()
    {
        _master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
        if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
        {
            throw new Exception("No pseudo-terminal");
        }
        string path = Marshal.PtrToStringAnsi(ptsname(_master));
        int slave = open(path, O_RDWR | O_NOCTTY);
        byte[] termios = new byte[256];
        tcgetattr(slave, termios);
        cfmakeraw(termios);
        tcsetattr(slave, 0, termios);
        return path;
    }

    public void Run()
    {
        bool bootloader = (_commandset == 0x3C) || (_commandset == 0x3E);
        while (true)
        {
            // Announces the command set until the host takes the target. The announcement fills
            // the transmit buffer faster than the line carries it, so a buffer's worth still goes
            // out after that, about a byte a millisecond as at 9600 baud.
            int b;
            while ((b = Poll()) != (bootloader ? UART_BB_ENTER : HOST_LIVE))
            {
                if (b < 0)
                {
                    write(_master, new byte[] { _commandset }, new IntPtr(1));
                    Thread.Sleep(5);
                }
            }
            for (int i = 0; i < TXBUFSIZE; i++)
            {
                Send(_commandset);
                Thread.Sleep(1);
            }
            if (bootloader)
            {
                Send(UART_BB_ENTER);
                Bootloader();
            }
            else
            {
                ICP();
            }
        }
    }

    // The UART_BB_* commands, until UART_BB_EXIT.
    void Bootloader()
    {
        byte bank = 0;
        int addr = 0;
        while (true)
        {
            byte cmd = Get();
            if (cmd == UART_BB_ENTER || cmd == UART_BB_EXIT)
            {
                Send(cmd);
                if (cmd == UART_BB_EXIT)
                {
                    return;
                }
            }
            else if (cmd == UART_BB_BANK)
            {
                bank = Get();
                Send(cmd, bank);
            }
            else if (cmd == UART_BB_ADDRESS)
            {
                byte high = Get();
                byte low = Get();
                addr = (high << 8) | low;
                Send(cmd, high, low);
            }
            else if (cmd == UART_BB_READBLOCK)
            {
                Send(cmd);
                Send(ReadMemory(bank, addr));
                Send(UART_BB_DONE);
            }
            else if (cmd == UART_BB_WRITEBLOCK)
            {
                Send(cmd);
                WriteMemory(bank, addr, Get(BLOCKSIZE));
                Send(UART_BB_DONE);
            }
            else if (cmd == UART_BB_MCUID)
            {
                Send(cmd, (byte)MCUID.Length);
                Send(Encoding.ASCII.GetBytes(MCUID));
            }
        }
    }

    // ICP_READ and ICP_PROG on a page, the address's high byte, in bank 0.
    void ICP()
    {
        while (true)
        {
            byte cmd = Get();
            if (cmd != ICP_READ && cmd != ICP_PROG)
            {
                // HOST_LIVE sent again, or the HOST_ACK that ends a block
                continue;
            }
            byte page = Get();
            Send(cmd);
            Get();
            Send(page);
            if (cmd == ICP_PROG)
            {
                WriteMemory(0, page << 8, GetBlock());
                Send(ICP_DONE);
                continue;
            }
            // the HOST_ACK before it may have been flushed away
            while (Get() != ICP_GO)
            {
            }
            byte[] block = ReadMemory(0, page << 8);
            if (_commandset == 0x3A)
            {
                // one byte for each HOST_ACK
                for (int i = 0; i < block.Length; i++)
                {
                    if (i > 0)
                    {
                        Get();
                    }
                    Send(block[i]);
                }
            }
            else
            {
                Send(block);
            }
            Get();
            Send(ICP_DONE);
        }
    }

    // The file in the temp directory that keeps a bank of this command set's memory.
    string MemoryFile(byte bank)
    {
        return Path.Combine(Path.GetTempPath(), String.Format("Target-{0:X2}-{1}.bin", _commandset, bank));
    }

    // A bank, loaded from its file when it is first used.
    byte[] Bank(byte bank)
    {
        if (_memory[bank] == null)
        {
            string file = MemoryFile(bank);
            _memory[bank] = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0x10000];
        }
        return _memory[bank];
    }

    byte[] ReadMemory(byte bank, int addr)
    {
        byte[] block = new byte[BLOCKSIZE];
        for (int i = 0; i < block.Length; i++)
        {
            block[i] = Bank(bank)[(addr + i) & 0xFFFF];
        }
        return block;
    }

    void WriteMemory(byte bank, int addr, byte[] block)
    {
        for (int i = 0; i < block.Length; i++)
        {
            Bank(bank)[(addr + i) & 0xFFFF] = block[i];
        }
        File.WriteAllBytes(MemoryFile(bank), Bank(bank));
    }

    // The next byte from the host, or -1 when none has come.
    int Poll()
    {
        byte[] b = new byte[1];
        return (read(_master, b, new IntPtr(1)).ToInt64() == 1) ? b[0] : -1;
    }

    byte Get()
    {
        int b;
        while ((b = Poll()) < 0)
        {
            Thread.Sleep(1);
        }
        return (byte)b;
    }

    byte[] Get(int count)
    {
        byte[] data = new byte[count];
        for (int i = 0; i < count; i++)
        {
            data[i] = Get();
        }
        return data;
    }

    // The block of an ICP_PROG: the last BLOCKSIZE bytes before the line goes quiet. The host
    // flushes its output before each write, and on a pseudo-terminal that drops what this side
    // has not read yet, so its HOST_ACK and ICP_GO may or may not come ahead of the block.
    byte[] GetBlock()
    {
        ArrayList got = new ArrayList();
        int idle = 0;
        while (got.Count < BLOCKSIZE || idle < 20)
        {
            int b = Poll();
            if (b < 0)
            {
                Thread.Sleep(1);
                idle++;
            }
            else
            {
                got.Add((byte)b);
                idle = 0;
            }
        }
        byte[] block = new byte[BLOCKSIZE];
        got.CopyTo(got.Count - BLOCKSIZE, block, 0, BLOCKSIZE);
        return block;
    }

    void Send(params byte[] data)
    {
        int done = 0;
        while (done < data.Length)
        {
            byte[] rest = new byte[data.Length - done];
            Array.Copy(data, done, rest, 0, rest.Length);
            long n = write(_master, rest, new IntPtr(rest.Length)).ToInt64();
            if (n > 0)
            {
                done += (int)n;
            }
            else
            {
                Thread.Sleep(1);
            }
        }
    }
}
