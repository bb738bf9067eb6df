/*
 * Holds shared helpers and globals: a VID/PID pair with value equality, routines that close and
 * later restart the vendor's tray application, and clamping helpers for a smooth progress bar.
 * KnockOutSysTray must run before ReviveSysTray, because only it records the tray executable's
 * path in sysTrayPath, and the revive step does nothing while that path is empty. fExiting and
 * updateInfo are static fields any part of the program can read or set.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace DeviceUpdater
{
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.IO;
    using SmoothProgressBar;

	//
	// Global vars
	//
	public class Common
	{
        [StructLayout(LayoutKind.Sequential)]
		public struct VidPid
        {

            private string strVID;
            private string strPID;
            public VidPid(string strVID, string strPID)
            {
                this.strVID = strVID;
                this.strPID = strPID;
            }
            public string GetVID()
            {
                return strVID;
            }
            public string GetPID()
            {
                return strPID;
            }
            public static bool operator ==(VidPid vidPid1, VidPid vidPid2)
            {
                return (vidPid1.strVID == vidPid2.strVID) && (vidPid1.strPID == vidPid2.strPID);
            }
            public static bool operator !=(VidPid vidPid1, VidPid vidPid2)
            {
                return !(vidPid1 == vidPid2);
            }
            public override bool Equals(Object obj)
            {
                return (obj is VidPid) && (this == (VidPid)obj);
            }
            /// <summary>
            /// Every value hashes to 0, which agrees with == because equal pairs always share a
            /// hash.
            /// </summary>
            public override int GetHashCode()
            {
                return 0;
            }
        }

		/*** Sys Tray ***/
		private const int WM_USER				= 0x0400;
		/// <summary>
		/// Message number in the application-defined range above WM_USER, sent to the tray window
		/// before waiting for that window to disappear.
		/// </summary>
		private const int WM_SYSTRAY_NOTIFY		= WM_USER + 2;
		private static string sysTrayPath = "";

		[DllImport("USER32.Dll")]
		public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

		[DllImport("USER32.Dll", SetLastError = true)]
		public static extern int SendNotifyMessage(
			IntPtr hWnd,            // handle to destination window
			int iMsg,               // message
			int wParam,             // first message parameter
			IntPtr lParam           // second message parameter
		);	

		[DllImport("psapi.dll", CharSet = CharSet.Auto)]
		public static extern int GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, System.Text.StringBuilder strPath, int iPathLen);

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr ShellExecute(IntPtr hWnd, string strOperation, string strFile, string strParams, string strDirectory, int nShowCmd);

		public static void KnockOutSysTray()
		{
			//Find the SysTray so we can close it
			IntPtr trayHandle = FindWindow("Ixtelin_Tray", "Ixtelin Tray");

			Process[] trayProcess = Process.GetProcessesByName("IxtelinTray");

			if (trayProcess.Length > 0)
			{

                System.Text.StringBuilder _strPath = new System.Text.StringBuilder (256);
                // Only the first matching process's executable path is kept, read into a
                // 256-character buffer, so that ReviveSysTray can relaunch it later.
                GetModuleFileNameEx(trayProcess[0].Handle, IntPtr.Zero, _strPath, _strPath.Capacity);
				sysTrayPath = _strPath.ToString();
			}

			//If we found it then close it nicely
			if (trayHandle != IntPtr.Zero)
			{
				SendNotifyMessage(trayHandle, WM_SYSTRAY_NOTIFY, 0, IntPtr.Zero);

				//Try to close the SysTray nicely
				int iCount = 0;
				// iCount runs from 0 through 10, so the window is checked up to eleven times with
				// 500 ms pauses, roughly 5.5 seconds at most.
				while (iCount++ <= 10)
				{
					trayHandle = FindWindow("Ixtelin_Tray", "Ixtelin Tray");
					if (IntPtr.Zero == trayHandle)
					{
						break;  // We managed to close it nicely
					}
					else
					{
						System.Threading.Thread.Sleep(500);
					}
				}

				// Any tray process still running after the wait is killed; this happens only when
				// the window was found at the start.
				Process[] processes = System.Diagnostics.Process.GetProcessesByName("IxtelinTray");
				foreach (Process p in processes)
				{
					//Kill Tray; one that has exited on its own meanwhile is let be
					try
					{
						p.Kill();
					}
					catch (InvalidOperationException)
					{
					}
					catch (System.ComponentModel.Win32Exception)
					{
					}
				}
			}
		}

		public static void ReviveSysTray()
		{
			IntPtr trayHandle = FindWindow("Ixtelin_Tray", "Ixtelin Tray");
			if ((IntPtr.Zero == trayHandle) && (sysTrayPath.Length > 0))
			{
				// Get the directory only (incase the string above contains arguments as well)
				string workingDir = Path.GetDirectoryName(sysTrayPath);

				//Start the process from its starting path
				ShellExecute(IntPtr.Zero, "open", sysTrayPath, "0", workingDir, 0);

				//Wait a second before displaying message to allow the SysTray to restart
				System.Threading.Thread.Sleep(1000);
			}
		}

		/*** Progress Bar ***/
		public static void ResetProgressBar(ref SmoothProgressBar rProgressBar)
		{
			rProgressBar.Maximum = 100;
			rProgressBar.Minimum = 0;
			rProgressBar.Value = rProgressBar.Minimum;
		}

		// percent between 0.0-1.0
		public static void SetProgressBar(ref SmoothProgressBar rProgressBar, float newPercent)
		{
			// newPercent is a fraction that is scaled to 0..100 and truncated, then clamped to the
			// bar's range: 0.456 gives 45, 1.2 gives 100, and -0.1 gives 0.
			float percentage = newPercent * 100;
			rProgressBar.Value = ((int)percentage > rProgressBar.Maximum) ? rProgressBar.Maximum : (((int)percentage < rProgressBar.Minimum) ? rProgressBar.Minimum : (int)percentage);
		}

		public static bool fExiting = false;

		public static UpdateInfo updateInfo = null;
	}
}
