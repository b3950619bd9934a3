/*
 * Checks that HexFile.read and BinFile.read reject bad input by throwing a plain Exception whose
 * message must match exactly. Each case writes a file to the temp folder, reads it into a 16-byte
 * buffer and compares the message.
 */
using System;
using System.IO;
using Xunit;

public class FileTests
{
    static string Write(string name, string text)
    {
        string file = Path.Combine(Path.GetTempPath(), "epconsole-" + name);
        File.WriteAllText(file, text);
        return file;
    }

    [Theory]
    [InlineData("00000001FF", "Hex File Format Error : Record start should be \":\"")]
    [InlineData(":0100000012EE", "Hex File Format Error : Check sum error")]
    [InlineData(":020000040000FA", "Hex File Format Error: Code type error")]
    [InlineData(":01001000AA45", "Read Hex File Error : Buffer overflow")]
    public void HexFileRefuses(string line, string message)
    {
        UInt32 startaddr, endaddr;
        // Each bad line is followed by an end-of-file record. In ':0100000012EE' the bytes sum to
        // 0x13, so the checksum would be 0xED, not EE. ':01001000AA45' is valid but puts its byte
        // at 0x0010, one past the 16-byte buffer.
        string file = Write("bad.hex", line + "\n:00000001FF\n");
        Exception ex = Assert.Throws<Exception>(delegate { new HexFile().read(file, new byte[16], out startaddr, out endaddr); });
        Assert.Equal(message, ex.Message);
    }

    [Theory]
    [InlineData(0, "Read Binary File Error : File length is zero")]
    [InlineData(17, "Read Binary File Error : Buffer overflow")]
    public void BinFileRefuses(int length, string message)
    {
        UInt32 startaddr, endaddr;
        // 17 bytes is one more than the buffer holds.
        string file = Write("bad.bin", new string('x', length));
        Exception ex = Assert.Throws<Exception>(delegate { new BinFile().read(file, new byte[16], out startaddr, out endaddr); });
        Assert.Equal(message, ex.Message);
    }
}
