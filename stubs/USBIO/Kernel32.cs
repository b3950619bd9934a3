// Stand-in for kernel32's GetSystemInfo: the processor architecture is that of this process,
// as Windows reports it (9, AMD64, for a 64-bit process; 0, x86, otherwise).
using System;

namespace USBIO
{
    public static class Kernel32
    {
        public struct SYSTEM_INFO_EX
        {
            public ushort wProcessorArchitecture;
        }

        public struct SYSTEM_INFO
        {
            public SYSTEM_INFO_EX sysInfoEx;
        }

        public static void GetSystemInfo(out SYSTEM_INFO lpSystemInfo)
        {
            lpSystemInfo = new SYSTEM_INFO();
            lpSystemInfo.sysInfoEx.wProcessorArchitecture = (ushort)(IntPtr.Size == 8 ? 9 : 0);
        }
    }
}
