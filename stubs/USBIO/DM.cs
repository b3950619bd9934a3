// Stand-in for Windows' SetupAPI: the device information set holds the adapters of Adapters.cs,
// one HID interface each.
using System;
using System.Runtime.InteropServices;

namespace USBIO
{
    public static class DM
    {
        public const uint DIGCF_PRESENT = 0x00000002;
        public const uint DIGCF_DEVICEINTERFACE = 0x00000010;

        public struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public int DevInst;
        }

        public struct SP_DEVICE_INTERFACE_DATA
        {
            public int cbSize;
            public IntPtr Reserved;
        }

        public static IntPtr SetupDiGetClassDevs(ref Guid ClassGuid, string Enumerator, uint hwndParent, uint Flags)
        {
            return new IntPtr(1);
        }

        public static bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, UInt32 MemberIndex, ref SP_DEVINFO_DATA DeviceInfoData)
        {
            DeviceInfoData.DevInst = (int)MemberIndex;
            return MemberIndex < Adapter.All.Length;
        }

        public static bool SetupDiEnumDeviceInterfaces(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData,
            ref Guid InterfaceClassGuid, UInt32 MemberIndex, ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData)
        {
            DeviceInterfaceData.Reserved = new IntPtr(DeviceInfoData.DevInst);
            return MemberIndex == 0;
        }

        // Writes the device path after the 4-byte cbSize. A query with no buffer only gives the
        // size it needs, and succeeds, as Marshal.GetLastWin32Error can't be set here.
        public static bool SetupDiGetDeviceInterfaceDetail(IntPtr DeviceInfoSet, ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
            IntPtr DeviceInterfaceDetailData, int DeviceInterfaceDetailDataSize, ref int RequiredSize, IntPtr DeviceInfoData)
        {
            string path = Adapter.All[DeviceInterfaceData.Reserved.ToInt32()].Path;
            byte[] chars = new byte[(path.Length + 1) * Marshal.SystemDefaultCharSize];
            RequiredSize = 4 + chars.Length;
            if (DeviceInterfaceDetailData == IntPtr.Zero)
            {
                return true;
            }
            if (DeviceInterfaceDetailDataSize < RequiredSize)
            {
                return false;
            }
            IntPtr str = Marshal.StringToHGlobalAuto(path);
            Marshal.Copy(str, chars, 0, chars.Length);
            Marshal.FreeHGlobal(str);
            Marshal.Copy(chars, 0, new IntPtr(DeviceInterfaceDetailData.ToInt64() + 4), chars.Length);
            return true;
        }

        public static bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet)
        {
            return true;
        }
    }
}
