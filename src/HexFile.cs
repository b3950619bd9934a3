using System;
using System.IO;

/// <summary>
/// Intel HEX with 16-bit addresses; only data (00) and end-of-file (01) records are accepted.
/// </summary>
class HexFile : IFilePaser
{
    // Hex file I/O
    // Hex文件头信息定义 

    const string RECORD_START = ":";

    const byte TYPE_CODE =		0;
    const byte TYPE_EOF =		1;


    class hexheader
    {
        public byte len;
        public UInt16 address;
        public byte type;
    }
		
    public void read(string sFileName, byte[] buf, out UInt32 startaddr, out UInt32 endaddr)
    {
        // Starts at 0xFFFF so the first data record sets the minimum; a file with no data records
        // fails the check at EOF.
        startaddr = 0xFFFF;
        endaddr = 0;

        StreamReader sr = new StreamReader(sFileName);
        try
        {
            hexheader hexFileHeader = new hexheader();
            string line;
            // Lines after the EOF record are ignored; a file without one is still checked by the
            // end-address test below.
            while (null != (line = sr.ReadLine()))
            {
                // record start
                if (!line.StartsWith(RECORD_START))
                {
                    throw new Exception("Hex File Format Error : Record start should be \":\"");

                }
                // Length
                hexFileHeader.len =
                    Byte.Parse(line.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

                // Address
                hexFileHeader.address = UInt16.Parse(line.Substring(3, 4), System.Globalization.NumberStyles.AllowHexSpecifier);
                // Type
                hexFileHeader.type = Byte.Parse(line.Substring(7, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

                if (TYPE_EOF == hexFileHeader.type)
                {
                    if (endaddr < startaddr)
                    {
                        throw new Exception("Hex File Format Error : Address error");
                    }
                    break;
                }

                if (TYPE_CODE != hexFileHeader.type)
                {
                    throw new Exception("Hex File Format Error: Code type error");
                }

                startaddr = Math.Min(hexFileHeader.address, startaddr);
                // Cast to 16 bits, so a record running past 0xFFFF wraps around; e.g. 0xFFF8 with
                // len 16 gives 0x0007.
                endaddr = Math.Max((UInt16)(hexFileHeader.address + hexFileHeader.len - 1), endaddr);

                // checksum
                byte checksum = (byte)(hexFileHeader.len
                    + (byte)(hexFileHeader.address & 0xFF)
                    + (byte)((hexFileHeader.address >> 8) & 0xFF)
                    + hexFileHeader.type);

                // put data
                Byte[] codetemp = new Byte[hexFileHeader.len];

                // decode the line
                int idx = 9;
                int i;
                //Get the instruction
                for (i = 0; i < codetemp.Length; i++)
                {
                    codetemp[i] = Byte.Parse(line.Substring(idx, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

                    // Add to checksum
                    checksum += codetemp[i];
                    // next

                    idx += 2;
                }

                // check checksum
                Byte lrc = Byte.Parse(line.Substring(idx, 2), System.Globalization.NumberStyles.AllowHexSpecifier);


                if ((byte)(checksum + lrc) != 0)
                {
                    throw new Exception("Hex File Format Error : Check sum error");
                }

                // check buffer size
                if (buf.Length < hexFileHeader.address + codetemp.Length)
                {
                    throw new Exception("Read Hex File Error : Buffer overflow");
                }

                // transfer to buf
                codetemp.CopyTo(buf, hexFileHeader.address);
            }


            if (endaddr < startaddr)
            {
                throw new Exception("Read Hex File Error : End Addr bigger than Start Addr");
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            sr.Close();
        }


    }

    /// <summary>
    /// Writes buf from address 0 as 16-byte records plus one shorter tail record; buf longer than
    /// 64 KiB makes the UInt16 address wrap.
    /// </summary>
    public void write(string sFileName, Byte[] buf)
    {
        int box;

        // record block
        int len = buf.Length / 16;

        // last record
        byte restrecordlen = (byte)(buf.Length % 16);

        // check sum
        byte checksum;

        // file stream
        StreamWriter streamWriter = new StreamWriter(sFileName, false);

        // address
        UInt16 addr = 0;

        // write code
        for (; len > 0; len--)
        {
            //checksum
            checksum = 0;

            // sign
            streamWriter.Write(RECORD_START);

            //len
            streamWriter.Write(String.Format("{0:X2}", 0x10));
            checksum += 0x10;

            //address
            streamWriter.Write(String.Format("{0:X4}", addr));
            checksum += (byte)(((addr >> 8) & 0xFF) + (byte)(addr & 0xFF));

            // type
            streamWriter.Write(String.Format("{0:X2}", TYPE_CODE));
            checksum += TYPE_CODE;

            // code
            for (box = 0; box < 16; box++, addr++)
            {
                streamWriter.Write(String.Format("{0:X2}", buf[addr]));
                checksum += (byte)(buf[addr]);
            }

            // saved lrc

            streamWriter.WriteLine(String.Format("{0:X2}", (byte)(-checksum)));
        }

        // write last code
        if (restrecordlen != 0)
        {
            //checksum
            checksum = 0;

            // Sign
            streamWriter.Write(RECORD_START);

            //len
            streamWriter.Write(String.Format("{0:X2}", restrecordlen));
            checksum += restrecordlen;

            //address
            streamWriter.Write(String.Format("{0:X4}", addr));
            checksum += (byte)(((addr >> 8) & 0xFF) + (byte)(addr & 0xFF));


            // type
            streamWriter.Write(String.Format("{0:X2}", TYPE_CODE));
            checksum += (byte)TYPE_CODE;

            // code
            for (box = 0; box < restrecordlen; box++, addr++)
            {
                streamWriter.Write(String.Format("{0:X2}", buf[addr]));
                checksum += buf[addr];
            }


            // saved lrc

            streamWriter.WriteLine(String.Format("{0:X2}", (byte)(-checksum)));
        }
        // end code
        streamWriter.WriteLine(":00000001FF");


        // close file
        streamWriter.Close();
    }

}

//! General Binary File read and write.
/*!
    Binary file can record any kinds of information.

*/
public class BinFile : IFilePaser
{
    //! To read the data stored in a binary file and returns the start and end address.
    /*!	
        \param sFileName the binary file that user try to read.

        \param startaddr the lowest address where contain data in the binary file.

        \param endaddr the highest address where contain data in the binary file.

        \exception if the length of data exceeds the size of buffer or empty file.
     

    */
    public void read(string sFileName, byte[] buf, out UInt32 startaddr, out UInt32 endaddr)
    {
        FileInfo finfo = new FileInfo(sFileName);

        // Buffer overflow
        if (buf.Length < finfo.Length)
        {
            throw new Exception("Read Binary File Error : Buffer overflow");
        }

        
        FileStream fileStream = finfo.OpenRead();
        // A single Read call; a short count is treated as an error, not retried.
        int ret = fileStream.Read(buf, 0, (int)finfo.Length);
        fileStream.Close();

        // File length error
        if (ret != finfo.Length)
        {
            throw new Exception("Read Binary File Error : File length error");
        }

        // File length is 0
        if (ret == 0)
        {
            throw new Exception("Read Binary File Error : File length is zero");
        }

        // 返回起始地址
        startaddr = 0;
        // e.g. a 256-byte file gives addresses 0 to 255.
        endaddr = (UInt32)(ret - 1);

    }

    // 保存二进制文件
    //  Interface function
    /*!
        To store the data into a target binary file

        \param sFileName the name of file that user want to store the data
    */
    public void write(string sFileName, Byte[] buf)
    {
        // FileMode.Create truncates an existing file, so the output is always exactly buf.Length
        // bytes.
        FileStream fileStream = new FileStream(sFileName,FileMode.Create);		
        fileStream.Write(buf,0,buf.Length);	
        fileStream.Close();
    }
}
