/*
 * Implements DLL_Interface for the mouse by forwarding each call to an export of the native
 * DeviceDll.dll, including bootloader entry and the serial check. Firmware is exposed line by
 * line: GetFWNumLines gives the count, and GetFWLine fetches one line as a native ANSI string,
 * which this class copies into a managed string and then frees.
 */
using System;

namespace DeviceUpdater.DeviceDLL
{
    public class DLL_Mouse : DLL_Interface
    {
        public bool EnterBootloader()
        {
            return MouseEnterBootloader();
        }

        public double GetVersion()
        {
            return GetMouseVersion();
        }

        public bool GetDeviceSerial()
        {
            return GetMouseSerial();
        }

        public bool GetDevice()
        {
            return GetMouseDevice();
        }

        public string GetVID()
        {
            return GetMouseVID();
        }

        public string GetPID()
        {
            return GetMousePID();
        }

        public uint GetFWNumLines()
        {
            return GetMouseFWNumLines();
        }

        public string GetFWLine(uint uLineNumber)
        {
            // The native side reports the line length here; the text is read only up to its
            // terminating null.
            int buflen;
            IntPtr pLine = GetMouseFWLine(uLineNumber, out buflen);
            // The text must be copied before the pointer is freed on the next line, or the result
            // would be read from released memory.
            string strResult = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pLine);
            // FreeHGlobal releases memory with LocalFree, so the export must return memory
            // allocated that way, and each call frees the line it fetched.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pLine);
            return strResult;
        }
    
        #region Load .dll functions

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool MouseEnterBootloader();                // enter bootloader

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double GetMouseVersion();                   // get version

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool GetMouseSerial();                  // get serial

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool GetMouseDevice();                  // get device

        /// <summary>
        /// Unlike the four imports above, this and the following imports set no CallingConvention,
        /// so the default Winapi convention applies.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern string GetMouseVID();                   // get VID

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern string GetMousePID();                   // get PID

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern uint GetMouseFWNumLines();                   // get num of lines

        /// <summary>
        /// Returns a raw pointer rather than a string so the caller controls when the memory is
        /// freed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern IntPtr GetMouseFWLine(uint uLineNumber, out int uSize); // get line

        #endregion
    }
}
