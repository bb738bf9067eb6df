/*
 * Implements DLL_Interface for the audio device by forwarding the download, the progress query and
 * the identity queries to exports of the native DeviceDll.dll, each called with the cdecl
 * convention. Bootloader entry, the serial check and firmware line access make no native call and
 * return fixed values. Download runs DownloadAudioFW, and GetProgress reads GetDownloadProgress.
 */
using System;

namespace DeviceUpdater.DeviceDLL
{
    public class DLL_Audio : DLL_Interface
    {
        /// <summary>
        /// Handler passed in by reference by the creator and kept for the lifetime of this object.
        /// </summary>
        protected StateHandler m_StateHandler;
        
        public DLL_Audio(ref StateHandler stateHandler)
        {
            this.m_StateHandler = stateHandler;
        }

        /// <summary>
        /// Makes no native call and always reports success, so a caller that enters the bootloader
        /// before downloading goes straight on.
        /// </summary>
        public bool EnterBootloader()
        {
            return true;            
        }
        
        /// <summary>
        /// Success is whatever DownloadAudioFW returns.
        /// </summary>
        public bool Download()
        {
            return DownloadAudioFW();
        }

        public bool GetDevice()
        {
            return GetAudioDevice();
        }
        /// <summary>
        /// Both versions are returned as the double the native export gives, with no conversion
        /// here.
        /// </summary>
        public double GetVersion()
        {
            return GetAudioVersion();
        }
        public double GetPatchVersion()
        {
            return GetAudioPatchVersion();
        }

        /// <summary>
        /// Always false for the audio device; no serial query is made.
        /// </summary>
        public bool GetDeviceSerial()
        {
            return false;
        }

        public string GetDeviceName()
        {
            return GetAudioDeviceName();
        }

        public string GetVID()
        {
            return GetAudioVID();
        }

        public string GetPID()
        {
            return GetAudioPID();
        }

        /// <summary>
        /// Audio firmware is not read line by line here: the line count is always 0 and any line
        /// number yields "0".
        /// </summary>
        public uint GetFWNumLines()
        {
            return 0;
        }

        public string GetFWLine(uint uLineNumber)
        {
            return "0";
        }

        /// <summary>
        /// The value is the native int as returned; its range is set by DeviceDll.dll.
        /// </summary>
        public int GetProgress()
        {
            return GetDownloadProgress();
        }
    
        #region Load .dll functions

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool GetAudioDevice();                               // get Audio device

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double GetAudioVersion();                            // get Version

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double GetAudioPatchVersion();					    // get Patch Version

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern string GetAudioDeviceName();                         // get device name

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern string GetAudioVID();                                // get VID

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern string GetAudioPID();                                // get PID

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool DownloadAudioFW();                              // Download

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int GetDownloadProgress();                           // get progress

        [System.Runtime.InteropServices.DllImport("DeviceDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int GetStoredFirmwareBinaryNumLines();               // get number of lines in the firmware binary
        
        #endregion        
    }
}
