using System;

/// <summary>
/// Base of the programmer links: RS232FC talks to the target over a serial port, USBFC through a
/// USB adapter. Every transfer is one block of BLOCKSIZE bytes.
/// </summary>
abstract class FCBase
{
    public const int BLOCKSIZE = 512;

    public abstract void Open(string port, int p1);

    public abstract void Close();

    public abstract void EnterICP();

    public abstract void ExitICP();

    public abstract string GetMCUID();

    public abstract void ReadBlock(byte[] buf);

    public abstract void WriteBlock(byte[] buf);

    public abstract void SetBank(byte bank);

    public abstract void SetAddress(UInt16 addr);
}
