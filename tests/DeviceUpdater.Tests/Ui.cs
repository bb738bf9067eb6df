using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Forms and static state (Common.updateInfo, CLocalization, the stand-ins) are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceUpdater.Tests
{
    /// <summary>
    /// Runs a test's screens on a thread of their own, which pumps their messages, and closes them
    /// after it.
    /// </summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    Program.ReadUpdateInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceUpdater.ini"));
                    body();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                error.Throw();
        }

        /// <summary>Pumps messages until the condition holds, for up to 20 seconds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 2000 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
        }
    }
}
