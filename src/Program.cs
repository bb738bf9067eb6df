using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DeviceUpdater
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ReadUpdateInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceUpdater.ini"));
            Application.Run(new frmDeviceUpdaterStep1(Common.updateInfo.GetProductName()));
        }

        /// <summary>
        /// Reads the update details from the [Device] section of the INI file into
        /// Common.updateInfo.
        /// </summary>
        internal static void ReadUpdateInfo(string iniFile)
        {
            CIniFileHandler ini = new CIniFileHandler(iniFile);
            Common.updateInfo = new UpdateInfo(ini.getValue("Device", "VID"), ini.getValue("Device", "PID"),
                ini.getValue("Device", "BLVID"), ini.getValue("Device", "BLPID"),
                ini.getValue("Device", "DeviceName"), ini.getValue("Device", "ProductName"),
                float.Parse(ini.getValue("Device", "FirmwareVersion"), CultureInfo.InvariantCulture),
                bool.Parse(ini.getValue("Device", "ManualBL")));
        }
    }
}
