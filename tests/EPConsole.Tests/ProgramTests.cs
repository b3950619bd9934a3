using System;
using System.IO;
using EPConsole;
using Xunit;

// The USB adapters and the serial targets keep their memory for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests
{
    // Two records that start inside the blocks at 0x0200 and 0x0400.
    const string RECORD1 = ":100230000102030405060708090A0B0C0D0E0F1036";
    /// <summary>
    /// Intel hex records with type 00: 16 data bytes at 0x0230 (01 to 10) and 16 at 0x0450 (F0 to
    /// FF).
    /// </summary>
    const string RECORD2 = ":10045000F0F1F2F3F4F5F6F7F8F9FAFBFCFDFEFF24";

    static string Temp(string name)
    {
        return Path.Combine(Path.GetTempPath(), "epconsole-" + name);
    }

    // Runs the start with args and gives what it printed; it must exit with 0.
    public static string Run(params string[] args)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        int rc = Program.Main(args);
        Console.SetOut(console);
        Assert.True(rc == 0, output.ToString());
        return output.ToString();
    }

    static void ProgramHex(string port, string mcuid)
    {
        File.WriteAllText(Temp("in.hex"), RECORD1 + "\n" + RECORD2 + "\n:00000001FF\n");
        string output = Run("program", port, Temp("in.hex"));
        Assert.Equal(mcuid + Environment.NewLine + "Verify OK" + Environment.NewLine, output);
    }

    static void ReadBackHex(string port)
    {
        Run("read", port, "1280", Temp("out.hex"));
        string[] lines = File.ReadAllLines(Temp("out.hex"));
        Assert.Equal(1280 / 16 + 1, lines.Length);
        Assert.Equal(RECORD1, lines[0x23]);
        Assert.Equal(RECORD2, lines[0x45]);
    }

    [Fact]
    public void ProgramsAndReadsThroughUSB0()
    {
        ProgramHex("USB0", "UF1.0");
        ReadBackHex("USB0");
    }

    [Fact]
    public void ProgramsAndReadsThroughUSB1AsBinaryAndText()
    {
        ProgramHex("USB1", "EPF038 V1.0");

        Run("read", "USB1", "1280", Temp("out.bin"));
        byte[] bin = File.ReadAllBytes(Temp("out.bin"));
        Assert.Equal(1280, bin.Length);
        Assert.Equal(0x01, bin[0x230]);
        // 0x45F is the last byte of RECORD2 (0x450 + 15). 0x460, just past it, must read as zero.
        Assert.Equal(0xFF, bin[0x45F]);
        Assert.Equal(0x00, bin[0x460]);

        // The same read to a .txt name writes one line per 16 bytes, each led by its address in a
        // comment.
        Run("read", "USB1", "1280", Temp("out.txt"));
        string[] lines = File.ReadAllLines(Temp("out.txt"));
        Assert.Equal("/*0x000450*/ 0xF0,0xF1,0xF2,0xF3,0xF4,0xF5,0xF6,0xF7,0xF8,0xF9,0xFA,0xFB,0xFC,0xFD,0xFE,0xFF,", lines[0x45]);
    }

    [Fact]
    public void ProgramsAndReadsOverTheSerialLink()
    {
        string port = RS232FCTests.StartTarget(0x3C);
        ProgramHex(port, "EPF038");
        ReadBackHex(port);
    }
}
