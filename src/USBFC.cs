/*
 * Finds supported programmers on USB and forwards every FCBase operation to the matching driver.
 * EnumPort gets all HID interface paths through SetupAPI, keeps those with a given VID and PID,
 * and opens each one to ask for its version string. Matches come back as name and path pairs. A
 * USBFC built with one of those names creates a USB0 or USB1 in Open and passes every later call
 * to it, so Open has to come first. USB0 and USB1 derive from this class and use its
 * GetErrorString.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using USBIO;
using System.Collections;

class USBFC : FCBase
{
    // Instance handle
    nint fh;

    /// <summary>
    /// The driver chosen in Open. It is null before Open, so any forwarding call made earlier
    /// throws NullReferenceException.
    /// </summary>
    USBFC _uf;

    /// <summary>
    /// Makes two passes, one over USB1's VID and PID and one over USB0's. Each pass stops at its
    /// first match, so the list holds at most two entries. An exception while probing a device is
    /// swallowed and that device is skipped.
    /// </summary>
    public static ArrayList EnumPort() 
    {
        ArrayList lst = new ArrayList();

        string[] ifs = GetHidDevInterface(USB1.VID, USB1.PID);

        if (ifs != null)
        {

            for (int i = 0; i < ifs.Length; i++)
            {
                IntPtr fh = FIO.CreateFile(ifs[i], FIO.GENERIC_READ, FIO.FILE_SHARE_READ | FIO.FILE_SHARE_WRITE, IntPtr.Zero, FIO.OPEN_EXISTING, 0, IntPtr.Zero);
                if (-1 != fh.ToInt32())
                {
                    try
                    {
                        // 获取硬件版本号
                        string ver = USB1.GetMCUVer(fh);

                        // if it is an ispmodule instance
                        if (ver.Contains("EPF038 V")
                            || ver.Contains("EPF037 V")
                            || ver.Contains("EPF035 V")
                            || ver.Contains("EPF036 V")
                            || ver.Contains("EPF025 V"))
                        {

                            // Each entry is a 1x2 string array: [0,0] is the name to pass to
                            // USBFC(string) and [0,1] the device path to pass to Open.
                            string[,] port = new string[1, 2];
                            port[0, 0] = "USB1";
                            port[0, 1] = ifs[i];
                            lst.Add(port);

                            // The break leaves the loop before the CloseHandle below, so the
                            // handle of the matched device is released here.
                            FIO.CloseHandle(fh);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // release handle
                    FIO.CloseHandle(fh);
                }

            }


        }
        
        ifs = GetHidDevInterface(USB0.VID, USB0.PID);

        if (ifs != null)
        {

            for (int i = 0; i < ifs.Length; i++)
            {
                IntPtr fh = FIO.CreateFile(ifs[i], FIO.GENERIC_READ, FIO.FILE_SHARE_READ | FIO.FILE_SHARE_WRITE, IntPtr.Zero, FIO.OPEN_EXISTING, 0, IntPtr.Zero);
                // open with read permission
                if (-1 != fh.ToInt32())
                {

                    try
                    {
                        string ver;

                        ver = USB0.GetMCUVer(fh);

                        //if this is a uf module instance
                        if (ver == ISPVERSTR_UF10)
                        {
                            string[,] port = new string[1, 2];
                            port[0, 0] = "USB0";
                            port[0, 1] = ifs[i];

                            lst.Add(port);

                            FIO.CloseHandle(fh);
                            break;
                        }

                        // A device with USB0's VID and PID that does not answer as UF1.0 is probed
                        // again with USB1's protocol. If that matches, it is listed as USB1.
                        ver = USB1.GetMCUVer(fh);

                        if (ver.Contains("EPF038 V")
                            || ver.Contains("EPF037 V")
                            || ver.Contains("EPF035 V")
                            || ver.Contains("EPF036 V")
                            || ver.Contains("EPF025 V"))
                        {
                            string[,] port = new string[1, 2];
                            port[0, 0] = "USB1";
                            port[0, 1] = ifs[i];

                            lst.Add(port);

                            FIO.CloseHandle(fh);
                            break;
                        }

                    }
                    catch (Exception)
                    {
                    }

                    // release handle
                    FIO.CloseHandle(fh);
                }

            }

        }
        
        // 如果没找到一个指定的设备，说明设备尚未安装或被拔掉
        return lst;
    }

    /// <summary>
    /// Leaves _instance empty, so Open will create a USB1.
    /// </summary>
    public USBFC()
    {
    }

    string _port = "";
    static readonly string ISPVERSTR_UF10 = "UF1.0";
    private HID.HIDP_CAPS hidCaps = new HID.HIDP_CAPS();

    string _instance = "";
    public USBFC(string instance)
    {
        _instance = instance;
    }

    public override void Open(string port, int p1)
    {
        // Only the exact string "USB0" selects USB0; any other name, the empty default included,
        // gets USB1. p1 is handed on unchanged.
        if (_instance == "USB0")
        {
            _uf = new USB0();
        }
        else
        {
            _uf = new USB1();
        }
        
        _uf.Open(port,p1);
   
    }

    public override void Close()
    {
        _uf.Close();
    }

    public override void EnterICP()
    {
        _uf.EnterICP();
    }

    public override void ExitICP()
    {
        _uf.ExitICP();
    }

    public override string GetMCUID()
    {
        return _uf.GetMCUID();
        
    }

    public override void ReadBlock(byte[] buf)
    {
        _uf.ReadBlock(buf);
    }

    public override void WriteBlock(byte[] buf)
    {
        _uf.WriteBlock(buf);
        
    }

    public override void SetBank(byte bank)
    {
        _uf.SetBank(bank);
    }

    public override void SetAddress(ushort addr)
    {
        _uf.SetAddress(addr);
    }


    // 获得设备接口路径
    public static string[] GetHidDevInterface(UInt16 vid, UInt16 pid)
    {

        string[] strPath;

        //枚举所有接口
        try
        {
            strPath = GetAllHIDInterFace();
            // Returns null both when enumeration throws and when no HID interface is found.
            // EnumPort checks for null before looping.
            if (null == strPath||strPath.Length==0)
            {
                return null;
            }
        }
        catch
        {
            return null;
        }

        


        IntPtr fh;
        ArrayList PathLst = new ArrayList();
        #region 1)打开所有HID设备

        for (int i = 0; i < strPath.Length; i++)
        {
            fh = FIO.CreateFile(strPath[i], FIO.GENERIC_READ, FIO.FILE_SHARE_READ | FIO.FILE_SHARE_WRITE, IntPtr.Zero, FIO.OPEN_EXISTING, 0, IntPtr.Zero);
            // 打开设备,指定读功能 
            if (-1 != fh.ToInt32())
            {
                // 获取属性,判断是否是匹配的设备
                HID.HIDD_ATTRIBUTES attr = new HID.HIDD_ATTRIBUTES();
                // HidD_GetAttributes needs Size set to the structure size before the call.
                attr.Size = (UInt32)Marshal.SizeOf(attr);
                // Devices that open but whose attributes cannot be read are closed and skipped.
                if ((true == HID.HidD_GetAttributes(fh, ref attr)))
                {
                    if (vid == attr.VendorID && pid == attr.ProductID)
                    {
                        PathLst.Add(strPath[i]);
                    }
                }
                // 释放句柄
                FIO.CloseHandle(fh);
            }
        }
        #endregion

        // Returns an empty array, not null, when HID interfaces exist but none has the given VID
        // and PID.
        return (string[])PathLst.ToArray(typeof(string));
    }

    // 枚举所有HID设备
    public static string[] GetAllHIDInterFace()
    {
        bool IS64OS = false;
        UInt32 DevIndex = 0;
        ArrayList PathLst = new ArrayList();



        //32 bit OS or 64 bit OS
        try
        {
            // 判断操作系统是否是64位
            Kernel32.SYSTEM_INFO si = new Kernel32.SYSTEM_INFO();
            // IS64OS only decides the cbSize value written into the detail buffer further down.
            Kernel32.GetSystemInfo(out si);
            // 64 位处理器架构号可能为：9和6
            IS64OS = (si.sysInfoEx.wProcessorArchitecture == (ushort)(9)
                || si.sysInfoEx.wProcessorArchitecture == (ushort)(6));

            // 获得HID GUID
            Guid gid = new Guid();
            HID.HidD_GetHidGuid(ref gid);

            // 读取设备信息
            // DEVINFO缓冲
            DM.SP_DEVINFO_DATA DeviceInfoData = new DM.SP_DEVINFO_DATA();
            DeviceInfoData.cbSize = Marshal.SizeOf(DeviceInfoData);

            // 筛选设备,并获得DEVINFO
            IntPtr Ret = DM.SetupDiGetClassDevs(ref gid, null, (uint)0,
                DM.DIGCF_DEVICEINTERFACE | DM.DIGCF_PRESENT);
            // The set is a pointer, which in a 64-bit process may lie above the 32-bit range, so it
            // is compared with INVALID_HANDLE_VALUE (-1) as a 64-bit value.
            if (-1 == Ret.ToInt64())
            {
                throw new Exception(Marshal.GetLastWin32Error().ToString());
            }

            // 列出所有设备,并打开设备
            while (true)
            {
                // Walks the device list by index until SetupDiEnumDeviceInfo fails, and for each
                // device walks its HID-class interfaces the same way, so one device can add
                // several paths.
                if (!DM.SetupDiEnumDeviceInfo(Ret, DevIndex, ref DeviceInfoData))
                    break;
                ++DevIndex;

                DM.SP_DEVICE_INTERFACE_DATA ifdata = new DM.SP_DEVICE_INTERFACE_DATA();
                ifdata.cbSize = Marshal.SizeOf(ifdata);
                UInt32 IfIndex = 0;

                // 获取Device Interface

                while (DM.SetupDiEnumDeviceInterfaces(Ret, ref DeviceInfoData, ref gid, IfIndex++, ref ifdata))
                {
                    int RequiredSize = 0;

                    // 获取大小


                    if (!DM.SetupDiGetDeviceInterfaceDetail(Ret, ref ifdata, IntPtr.Zero, 0, ref RequiredSize, IntPtr.Zero))
                    {
                        // The first call passes no buffer only to learn RequiredSize and is
                        // expected to fail. Any error code other than 122 ends the enumeration
                        // through the catch below.
                        if (122 != Marshal.GetLastWin32Error())
                        {
                            throw new Exception(Marshal.GetLastWin32Error().ToString());
                        }
                    }
                    // 分配内存
                    int StructSize = 0;

                    int res = 0;
                    IntPtr pdevInterfaceDetail = Marshal.AllocHGlobal(RequiredSize);

                    // cbSize must be the structure's own size, not the buffer size. It is 8 when
                    // IS64OS is set, otherwise ((4 + char size) / char size) * char size, which
                    // gives 6 with 2-byte characters and 5 with 1-byte characters.
                    StructSize = (IS64OS == true ? 8 : ((Marshal.SizeOf(0x00000000) + Marshal.SystemDefaultCharSize) /
                        Marshal.SystemDefaultCharSize) * Marshal.SystemDefaultCharSize);


                    Marshal.WriteInt32(pdevInterfaceDetail, StructSize);

                    // 读取路径
                    if (!DM.SetupDiGetDeviceInterfaceDetail(Ret, ref ifdata, pdevInterfaceDetail,
                        RequiredSize, ref res, IntPtr.Zero))
                    {
                        throw new Exception(Marshal.GetLastWin32Error().ToString());
                    }
                    // 路径装入缓冲区
                    IntPtr pszPath = new IntPtr(pdevInterfaceDetail.ToInt64() +
                        Marshal.SizeOf(0x00000000));

                    // The path text starts right after the 4-byte cbSize field and is read with
                    // the platform's default character set.
                    PathLst.Add(Marshal.PtrToStringAuto(pszPath));


                    // 释放内存
                    Marshal.FreeHGlobal(pdevInterfaceDetail);

                }

            }
            // 释放DEVINFO
            DM.SetupDiDestroyDeviceInfoList(Ret);
        }
        catch (Exception ex)
        {
            // Errors are shown in a message box rather than thrown, and any paths gathered before
            // the error are still returned.
            MessageBox.Show(ex.ToString());

        }
        return (string[])PathLst.ToArray(typeof(string));
    }

    protected string GetErrorString()
    {
        //获得最后错误号
        int err = Marshal.GetLastWin32Error();
        //获得对应的错误信息
        string errinfo = new Win32Exception(err).Message;
        // Reads the last Win32 error, so it must run before another native call can replace that
        // value. The result looks like "<system message> (Error Code : n)".
        return String.Format("{0} (Error Code : {1})", errinfo, err);
    }
}
