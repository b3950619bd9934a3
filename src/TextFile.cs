/*
 * Writes a byte buffer as a text listing for display. read only sets both addresses to zero and
 * leaves the buffer untouched.
 */
using System;
using System.IO;

class TextFile : IFilePaser
{
    public void read(string sFileName, byte[] buf, out UInt32 startaddr, out UInt32 endaddr)
    {
        startaddr = 0;
        endaddr = 0;
    }

    // 保存用于显示的Text文件
    public void write(string sFileName, Byte[] outbuf)
    {
        // write to file
        using (StreamWriter sw = File.CreateText(sFileName))
        {
            for (int box = 0; box < outbuf.Length; box++)
            {
                // address
                if ((box % 16) == 0)
                {
                    // 换行
                    if (box != 0)
                    {
                        sw.WriteLine("");
                    }
                    sw.Write("/*0x{0:X6}*/ ", box);
                }
                sw.Write("0x{0:X2}", outbuf[box]);

                if (box != (outbuf.Length - 1))
                {
                    sw.Write(",");
                }
            }

            sw.Close();
        }
     }
 
}
