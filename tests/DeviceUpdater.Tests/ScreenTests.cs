using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DeviceUpdater.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void WelcomeScreenShowsTheProductFromTheIniInTheEmbeddedFont()
        {
            Ui.Run(() =>
            {
                frmDeviceUpdaterStep1 welcome = new frmDeviceUpdaterStep1(Common.updateInfo.GetProductName());
                welcome.Show();

                Assert.Equal("Banshee Firmware Update", welcome.labelHeader.Text);
                Assert.Equal(welcome.labelHeader.Text, welcome.Text);
                Assert.Equal("DejaVu Sans", Ui.Find<Label>(welcome, "labelBansheeFirmwareUpdater").Font.Name);
            });
        }

        [Theory]
        [InlineData(@"SOFTWARE\Ixtelin", "French", "fr-FR")]
        [InlineData(@"SOFTWARE\Wow6432Node\Ixtelin", "French", "fr-FR")]
        [InlineData(@"SOFTWARE\Ixtelin", "Japanese", "")]
        public void RegistryLanguageGivesTheCulture(string company, string language, string culture)
        {
            Ui.Run(() =>
            {
                // As at the program's start, before any language was read.
                typeof(CLocalization).TypeInitializer.Invoke(null, null);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(company + @"\Banshee\FirmwareUpdater"))
                    key.SetValue("Language", language);
                try
                {
                    new frmDeviceUpdaterStep1("Banshee");
                    Assert.Equal(culture, Thread.CurrentThread.CurrentUICulture.Name);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(company);
                }
                new frmDeviceUpdaterStep1("Banshee");
                Assert.Equal("", Thread.CurrentThread.CurrentUICulture.Name);
            });
        }

        [Fact]
        public void DraggingALabelMovesTheScreenAndCloseEndsTheProgram()
        {
            Ui.Run(() =>
            {
                frmDeviceUpdaterStep1 welcome = new frmDeviceUpdaterStep1("Banshee");
                welcome.Show();
                welcome.Left = 100;
                welcome.Top = 100;

                MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                MethodInfo onMouseMove = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
                onMouseDown.Invoke(welcome.labelHeader, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0) });
                onMouseMove.Invoke(welcome.labelHeader, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 14, 3, 0) });
                onMouseMove.Invoke(welcome.labelHeader, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 50, 0) });
                Assert.Equal(104, welcome.Left);
                Assert.Equal(98, welcome.Top);

                Ui.Find<Button>(welcome, "ButtonClose").PerformClick();
                Assert.True(welcome.IsDisposed);
            });
        }

        [Fact]
        public void NextOpensTheUpdateScreenAtTheSamePlace()
        {
            Environment.SetEnvironmentVariable("DEVICEDLL_DEVICE", null);
            Ui.Run(() =>
            {
                frmDeviceUpdaterStep1 welcome = new frmDeviceUpdaterStep1("Banshee");
                welcome.Show();
                welcome.Left = 120;
                welcome.Top = 80;

                Ui.Find<Button>(welcome, "Button1").PerformClick();

                frmDeviceUpdater update = Ui.Open<frmDeviceUpdater>();
                Assert.False(welcome.Visible);
                Assert.Equal(120, update.Left);
                Assert.Equal(80, update.Top);
            });
        }

        [Fact]
        public void FinishScreenShowsTheProductAndItsButtonEndsTheProgram()
        {
            Ui.Run(() =>
            {
                frmDeviceUpdaterFinish finish = new frmDeviceUpdaterFinish("Banshee");
                finish.Show();
                Assert.Equal("Banshee Firmware Update Complete", finish.Text);

                Ui.Find<Button>(finish, "Button1").PerformClick();
                Assert.True(finish.IsDisposed);
            });
        }

        [Fact]
        public void HandlerErrorsGoToTheLog()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceUpdater.log");
            StateHandler stateHandler = new StateHandler();
            stateHandler.RaiseUpdaterEvent += (sender, e) => { throw new InvalidOperationException("handler failed"); };

            stateHandler.DoEvent(eEvent.EVENT_UPDATE_START);

            Assert.Contains("UPDATE_ERROR handler failed", File.ReadAllText(log));
        }
    }
}
