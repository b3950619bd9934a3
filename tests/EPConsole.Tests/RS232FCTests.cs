using System;
using System.Threading;
using Xunit;

public class RS232FCTests
{
    // Starts a target stand-in of the command set and gives its port.
    public static string StartTarget(byte commandset)
    {
        Target target = new Target(commandset);
        string port = target.Open();
        Thread thread = new Thread(target.Run);
        // A background thread does not keep the test run alive after the tests finish.
        thread.IsBackground = true;
        thread.Start();
        return port;
    }

    static byte[] Pattern(int seed)
    {
        byte[] block = new byte[FCBase.BLOCKSIZE];
        for (int i = 0; i < block.Length; i++)
        {
            // Bytes wrap at 256. With seed 0x3A the block starts 3A, 41, 48.
            block[i] = (byte)(i * 7 + seed);
        }
        return block;
    }

    static RS232FC Enter(byte commandset)
    {
        RS232FC fc = new RS232FC();
        fc.Open(StartTarget(commandset), 9600);
        fc.EnterICP();
        return fc;
    }

    // 3A reads byte by byte, 3B and 3D a block at once, 3E is driven as 3C.
    [Theory]
    [InlineData(0x3A, "EPF001")]
    [InlineData(0x3B, "EPF011/21")]
    [InlineData(0x3D, "EPF031")]
    [InlineData(0x3E, "EPF038")]
    public void WritesAndReadsBackABlock(byte commandset, string mcuid)
    {
        RS232FC fc = Enter(commandset);
        Assert.Equal(mcuid, fc.GetMCUID());
        fc.SetBank(0);
        fc.SetAddress(0x0600);
        fc.WriteBlock(Pattern(commandset));
        fc.SetAddress(0x0600);
        byte[] block = new byte[FCBase.BLOCKSIZE];
        fc.ReadBlock(block);
        fc.ExitICP();
        fc.Close();
        Assert.Equal(Pattern(commandset), block);
    }

    [Fact]
    public void CommandSet3DMasksThePageTo0x7E00()
    {
        RS232FC fc = Enter(0x3D);
        // 0x8600 & 0x7E00 is 0x0600, so the write lands where the later read at 0x0600 finds it.
        fc.SetAddress(0x8600);
        fc.WriteBlock(Pattern(1));
        fc.SetAddress(0x0600);
        byte[] block = new byte[FCBase.BLOCKSIZE];
        fc.ReadBlock(block);
        fc.Close();
        Assert.Equal(Pattern(1), block);
    }

    [Fact]
    public void AnUnknownCommandSetIsRefused()
    {
        RS232FC fc = new RS232FC();
        fc.Open(StartTarget(0x41), 9600);
        Exception ex = Assert.Throws<Exception>(delegate { fc.EnterICP(); });
        fc.Close();
        // Entering ICP with an unknown command set must fail with the ICP-alive message.
        Assert.Equal(Msg.GetStr(MsgId.ERR_ICP_ALIVE), ex.Message);
    }
}
