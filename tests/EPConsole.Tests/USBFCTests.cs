using System;
using System.Collections;
using Xunit;

public class USBFCTests
{
    [Fact]
    public void EnumPortListsUSB1BeforeUSB0()
    {
        ArrayList ports = USBFC.EnumPort();
        Assert.Equal(2, ports.Count);
        Assert.Equal("USB1", ((string[,])ports[0])[0, 0]);
        Assert.Equal("USB0", ((string[,])ports[1])[0, 0]);
    }

    [Theory]
    [InlineData("USB0")]
    [InlineData("USB1")]
    public void OpeningAPathNoAdapterHasFails(string instance)
    {
        Assert.Throws<Exception>(delegate { new USBFC(instance).Open(@"\\?\hid#vid_1772&pid_0000#0", 0); });
    }

    [Fact]
    public void USB1RefusesABankAboveItsLast()
    {
        string[,] port = (string[,])USBFC.EnumPort()[0];
        USBFC fc = new USBFC("USB1");
        fc.Open(port[0, 1], 0);
        fc.EnterICP();
        // Once in ICP, bank 3 must be refused with the adapter's error message.
        Exception ex = Assert.Throws<Exception>(delegate { fc.SetBank(3); });
        fc.Close();
        Assert.Equal("Command execution error", ex.Message);
    }
}
