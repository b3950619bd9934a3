/*
 * Declares the user32 imports that register and unregister a system-wide hotkey for a window, the
 * modifier flags they take, and the WM_HOTKEY message value that the window then receives.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EPConsole
{
    class HotKey
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(
            IntPtr hWnd, int id);

        /// <summary>
        /// Values combine bitwise, so Ctrl|Shift gives 6.
        /// </summary>
        [Flags()]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }

        public static readonly int WM_HOTKEY = 0x0312;
    }
}
