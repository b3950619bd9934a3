// Stand-in for Windows' hid.dll: the calls answer for the adapters of Adapters.cs.
using System;

namespace USBIO
{
    public static class HID
    {
        public struct HIDD_ATTRIBUTES
        {
            public UInt32 Size;
            public UInt16 VendorID;
            public UInt16 ProductID;
        }

        public struct HIDP_CAPS
        {
        }

        const int HIDP_STATUS_SUCCESS = 0x00110000;

        public static void HidD_GetHidGuid(ref Guid HidGuid)
        {
            HidGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
        }

        public static bool HidD_GetAttributes(IntPtr HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
        {
            Adapter a = Adapter.Get(HidDeviceObject);
            if (a == null)
            {
                return false;
            }
            Attributes.VendorID = Adapter.VID;
            Attributes.ProductID = a.PID;
            return true;
        }

        public static bool HidD_GetPreparsedData(IntPtr HidDeviceObject, ref IntPtr PreparsedData)
        {
            PreparsedData = HidDeviceObject;
            return Adapter.Get(HidDeviceObject) != null;
        }

        public static bool HidD_FreePreparsedData(IntPtr PreparsedData)
        {
            return Adapter.Get(PreparsedData) != null;
        }

        public static int HidP_GetCaps(IntPtr PreparsedData, ref HIDP_CAPS Capabilities)
        {
            return Adapter.Get(PreparsedData) != null ? HIDP_STATUS_SUCCESS : 0;
        }

        public static bool HidD_SetNumInputBuffers(IntPtr HidDeviceObject, int NumberBuffers)
        {
            return Adapter.Get(HidDeviceObject) != null;
        }

        public static bool HidD_FlushQueue(IntPtr HidDeviceObject)
        {
            return Adapter.Get(HidDeviceObject) != null;
        }

        // ReportBuffer[0] is the report ID.
        public static bool HidD_SetFeature(IntPtr HidDeviceObject, byte[] ReportBuffer, UInt32 ReportBufferLength)
        {
            Adapter a = Adapter.Get(HidDeviceObject);
            return a != null && a.SetFeature(ReportBuffer);
        }

        public static bool HidD_GetFeature(IntPtr HidDeviceObject, byte[] ReportBuffer, UInt32 ReportBufferLength)
        {
            Adapter a = Adapter.Get(HidDeviceObject);
            return a != null && a.GetFeature(ReportBuffer);
        }
    }
}
