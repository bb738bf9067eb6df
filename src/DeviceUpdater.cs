using System.Windows.Forms;
using System.Threading;
using System.Security.Permissions;


using DeviceUpdater.DeviceDLL;
using DeviceUpdater.Bootloader;

using System.Security.Principal;


namespace DeviceUpdater
{
    class DeviceUpdater
    {
        const int MAX_TRIES = 20;

        public static int STATUS_BOOTLOADER_SUCCESS = 0;
        public static int STATUS_BOOTLOADER_FAILED = 1;
        public static int STATUS_UPDATE_SUCCESS = 2;
        public static int STATUS_UPDATE_FAILED = 3;

        private DLL_Audio audioDevice;
        private Common.VidPid deviceVidPid;
        public int m_nStatus;

        // Form
        frmDeviceUpdater DeviceUpdaterForm;

        /// <summary>
        /// Keeps the device and stores it in Common.updateInfo, whose VID and PID give
        /// deviceVidPid.
        /// </summary>
        public DeviceUpdater(ref DLL_Audio rAudioDevice)
        {
            audioDevice = rAudioDevice;
            deviceVidPid = new Common.VidPid(Common.updateInfo.GetVID(), Common.updateInfo.GetPID());
            Common.updateInfo.device = rAudioDevice;
        }

        /// <summary>
        /// Same as the other constructor, but also keeps the form that started the update.
        /// </summary>
        public DeviceUpdater(ref DLL_Audio rAudioDevice, ref frmDeviceUpdater rDeviceUpdaterForm)
        {
            DeviceUpdaterForm = rDeviceUpdaterForm;

            audioDevice = rAudioDevice;
            deviceVidPid = new Common.VidPid(Common.updateInfo.GetVID(), Common.updateInfo.GetPID());
            Common.updateInfo.device = rAudioDevice;
        }

        public Common.VidPid GetDeviceVidPid()
        {
            return deviceVidPid;
        }

        public double GetCurrentVersion()
        {
            return audioDevice.GetVersion();
        }

        public double GetCurrentPatchVersion()
        {
            return audioDevice.GetPatchVersion();
        }

        private void WaitForDriver()
        {
        }

        public void EnterBootloader()
        {
        }

        private void OnUpdaterStarted()
        {
        }

        private void OnBootloaderReady()
        {
        }

        public int OnUpdateButton()
        {
            // A device that does not enter its bootloader gets no download.
            m_nStatus = audioDevice.EnterBootloader() ? STATUS_BOOTLOADER_SUCCESS : STATUS_BOOTLOADER_FAILED;
            if (m_nStatus == STATUS_BOOTLOADER_FAILED)
            {
                return m_nStatus;
            }

            // The monitor thread is started before Download so it runs alongside the blocking
            // download; the thread is not joined.
            System.Threading.Thread monitorProgressThread = new System.Threading.Thread(this.MonitorProgress);
            monitorProgressThread.Start();

            m_nStatus = audioDevice.Download() ? STATUS_UPDATE_SUCCESS : STATUS_UPDATE_FAILED;

            // After the loader, the download status replaces the loader status.
            return m_nStatus;
        }

        /// <summary>
        /// While the download runs, hands its percent done, as a fraction, to the form that started
        /// the update.
        /// </summary>
        public void MonitorProgress()
        {
            while (m_nStatus == STATUS_BOOTLOADER_SUCCESS)
            {
                DeviceUpdaterForm.stateHandler.DoProgress(UpdateProgress() / 100.0f);
                Thread.Sleep(100);
            }
        }

        public int UpdateProgress()
        {
            return audioDevice.GetProgress();
        }
    }
}
