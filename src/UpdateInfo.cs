/*
 * Holds what is known about one updatable device: its normal and BL vendor and product IDs, device
 * and product names, the firmware version on offer and whether bootloader entry is manual. The
 * constructor fixes these fields. The firmware version read from the device, the finished flag and
 * the device field stay mutable while an update runs.
 */
using DeviceUpdater.DeviceDLL;

namespace DeviceUpdater
{
    public class UpdateInfo
    {
        private string strVID;
        private string strPID;
        private string strBLVID;
        private string strBLPID;
        private string strDeviceName;
        private string strProductName;
        /// <summary>
        /// Firmware version supplied at construction, kept apart from the version read from the
        /// device.
        /// </summary>
        private float fFirmwareVersion;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until SetDeviceFirmwareVersion is called.
        /// </summary>
        private float fFirmwareVersionDevice;
        private bool fManual;
        /// <summary>
        /// Starts false and changes only through SetUpdateFinished.
        /// </summary>
        private bool fFinished;
        /// <summary>
        /// Public and not set by the constructor, so it is null until a caller assigns the device
        /// object.
        /// </summary>
        public DLL_Interface device;

        public UpdateInfo(string strVID, string strPID, string strBLVID, string strBLPID, string strDeviceName, string strProductName, float fFirmwareVersion, bool fManual)
        {
            this.strVID = strVID;
            this.strPID = strPID;
            this.strBLVID = strBLVID;
            this.strBLPID = strBLPID;
            this.strDeviceName = strDeviceName;
            this.strProductName = strProductName;
            this.fFirmwareVersion = fFirmwareVersion;
            this.fManual = fManual;
            this.fFinished = false;
        }

        public string GetVID()
        {
            return strVID;
        }

        public string GetPID()
        {
            return strPID;
        }

        public string GetBLVID()
        {
            return strBLVID;
        }

        public string GetBLPID()
        {
            return strBLPID;
        }

        public string GetDeviceName()
        {
            return strDeviceName;
        }

        public string GetProductName()
        {
            return strProductName;
        }

        public float GetFirmwareVersion()
        {
            return fFirmwareVersion;
        }

        public float GetDeviceFirmwareVersion()
        {
            return fFirmwareVersionDevice;
        }

        public bool IsManualBL()
        {
            return fManual;
        }

        public bool IsUpdateFinished()
        {
            return fFinished;
        }

        public void SetDeviceFirmwareVersion(float fVer)
        {
            fFirmwareVersionDevice = fVer;
        }

        public void SetUpdateFinished(bool fFinished)
        {
            this.fFinished = fFinished;
        }
    }
}
