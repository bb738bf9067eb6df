/*
 * Declares the calls a device library must provide: entering the bootloader, reading version,
 * serial, device and VID/PID, and fetching firmware lines by count and index.
 */
using System.Timers;
using System.Windows.Forms;
using System.Threading;							// for timer
using System.Runtime.InteropServices;			// include COM callback
using System.Diagnostics;						// Process class for dealing with local processes

namespace DeviceUpdater.DeviceDLL
{
	public interface DLL_Interface
	{
		bool EnterBootloader();
		double GetVersion();
		bool GetDeviceSerial();
		bool GetDevice();
		string GetVID();
		string GetPID();
		uint GetFWNumLines();
		string GetFWLine(uint uLineNumber);
	}
}
