using System;

/// <summary>
/// A firmware file format: read fills buf and gives the lowest and highest address that hold
/// data, write saves buf from address 0.
/// </summary>
public interface IFilePaser
{
    void read(string sFileName, byte[] buf, out UInt32 startaddr, out UInt32 endaddr);

    void write(string sFileName, Byte[] buf);
}
