using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace EPConsole
{
    /// <summary>
    /// The console start: lists the programmer ports, shows the Options dialog, and programs or
    /// reads a target through a serial port or a USB adapter.
    /// </summary>
    static class Program
    {
        const int BAUDRATE = 9600;
        const int BUFSIZE = 0x10000;

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                if (args.Length == 1 && args[0] == "ports")
                {
                    ArrayList ports = RS232FC.EnumPort();
                    ports.AddRange(USBFC.EnumPort());
                    foreach (string[,] port in ports)
                    {
                        Console.WriteLine("{0} {1}", port[0, 0], port[0, 1]);
                    }
                }
                else if (args.Length == 1 && args[0] == "options")
                {
                    Options opt = new Options();
                    OptionsForm form = new OptionsForm(opt);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        form.GetOption(ref opt);
                        foreach (PropertyInfo p in typeof(Options).GetProperties())
                        {
                            Console.WriteLine("{0}={1}", p.Name, p.GetValue(opt, null));
                        }
                    }
                }
                else if (args.Length == 3 && args[0] == "program")
                {
                    ProgramFile(args[1], args[2]);
                }
                else if (args.Length == 4 && args[0] == "read")
                {
                    Read(args[1], Int32.Parse(args[2]), args[3]);
                }
                else
                {
                    throw new Exception("Usage: EPConsole ports | options | program <port> <file> | read <port> <length> <file>");
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }

        static void ProgramFile(string port, string file)
        {
            byte[] buf = new byte[BUFSIZE];
            UInt32 startaddr, endaddr;
            GetFilePaser(file).read(file, buf, out startaddr, out endaddr);
            UInt32 first = startaddr - startaddr % FCBase.BLOCKSIZE;
            byte[] block = new byte[FCBase.BLOCKSIZE];

            FCBase fc = OpenPort(port);
            fc.EnterICP();
            Console.WriteLine(fc.GetMCUID());
            fc.SetBank(0);
            for (UInt32 addr = first; addr <= endaddr; addr += FCBase.BLOCKSIZE)
            {
                Array.Copy(buf, addr, block, 0, block.Length);
                fc.SetAddress((UInt16)addr);
                fc.WriteBlock(block);
            }
            if (new Options().AutoVerify)
            {
                Int64 failed = -1;
                for (UInt32 addr = first; addr <= endaddr && failed < 0; addr += FCBase.BLOCKSIZE)
                {
                    fc.SetAddress((UInt16)addr);
                    fc.ReadBlock(block);
                    for (int i = 0; i < block.Length && failed < 0; i++)
                    {
                        if (block[i] != buf[addr + i])
                        {
                            failed = addr + i;
                        }
                    }
                }
                Console.WriteLine(failed < 0 ? "Verify OK" : String.Format("Verify failed at 0x{0:X4}", failed));
            }
            fc.ExitICP();
            fc.Close();
        }

        static void Read(string port, int length, string file)
        {
            byte[] buf = new byte[length];
            byte[] block = new byte[FCBase.BLOCKSIZE];

            FCBase fc = OpenPort(port);
            fc.EnterICP();
            for (int addr = 0; addr < length; addr += FCBase.BLOCKSIZE)
            {
                fc.SetAddress((UInt16)addr);
                fc.ReadBlock(block);
                Array.Copy(block, 0, buf, addr, Math.Min(block.Length, length - addr));
            }
            fc.ExitICP();
            fc.Close();

            GetFilePaser(file).write(file, buf);
        }

        static IFilePaser GetFilePaser(string file)
        {
            string ext = Path.GetExtension(file).ToLower();
            if (ext == ".hex")
            {
                return new HexFile();
            }
            if (ext == ".txt")
            {
                return new TextFile();
            }
            return new BinFile();
        }

        // USB0 and USB1 are the first adapter of that name; any other name is a serial port.
        static FCBase OpenPort(string port)
        {
            FCBase fc;
            if (port == "USB0" || port == "USB1")
            {
                string path = null;
                foreach (string[,] entry in USBFC.EnumPort())
                {
                    if (entry[0, 0] == port && path == null)
                    {
                        path = entry[0, 1];
                    }
                }
                if (path == null)
                {
                    throw new Exception("No " + port + " adapter found");
                }
                fc = new USBFC(port);
                fc.Open(path, BAUDRATE);
            }
            else
            {
                fc = new RS232FC();
                fc.Open(port, BAUDRATE);
            }
            return fc;
        }
    }
}
