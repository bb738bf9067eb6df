using System;
using System.IO;

namespace DeviceUpdater
{
	//
	// Appends the updater's steps and errors, one timestamped line each, to a log file beside the exe.
	//
	class CLogger
	{
		public enum LOGGING_LEVEL
		{
			UPDATE_INFO = 1,
			UPDATE_ERROR = 2,
		}

		private string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceUpdater.log");

		//
		// Singleton
		static CLogger instance = null;
		public static CLogger getInstance()
		{
			if (instance == null)
			{
				instance = new CLogger();
			}
			return instance;
		}

		public void writeLog(string message, LOGGING_LEVEL level)
		{
			// The update runs on its own thread beside the UI, so lines are written one at a time.
			lock (this)
			{
				File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message + Environment.NewLine);
			}
		}
	}
}
