/*
 * Drives the update screen end to end against a scripted device and asserts what the user and the
 * flash would see. Connect sets process-wide environment variables and writes a firmware file
 * before each run, and the tests then open frmDeviceUpdater inside Ui.Run, press Update and pump
 * messages until the finish screen appears or the Update button is enabled again. Outcomes are
 * read from Common.updateInfo, the screen's state handler, its labels and the static
 * FslWinusb.FslWinusb fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DeviceUpdater.Tests
{
    /// <summary>
    /// The update screen against the stand-ins for the device library and the bootloader.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>Connects the stand-in device, with a firmware file of the given lines.</summary>
        static void Connect(string device, string vid, string version, params string[] firmware)
        {
            // Every test reuses this one path, so each Connect overwrites the previous firmware
            // file.
            string file = Path.Combine(Path.GetTempPath(), "updater-test.s19");
            File.WriteAllLines(file, firmware);
            // These variables belong to the process, not the test, so Connect has to run before
            // Update is pressed; passing a null device removes the variable.
            Environment.SetEnvironmentVariable("DEVICEDLL_DEVICE", device);
            Environment.SetEnvironmentVariable("DEVICEDLL_VID", vid);
            Environment.SetEnvironmentVariable("DEVICEDLL_PID", "5678");
            Environment.SetEnvironmentVariable("DEVICEDLL_VERSION", version);
            Environment.SetEnvironmentVariable("DEVICEDLL_FIRMWARE", file);
        }

        static frmDeviceUpdater ShowUpdateScreen()
        {
            frmDeviceUpdater update = new frmDeviceUpdater();
            update.Show();
            // Lets the messages from Show be handled before a test looks for or clicks controls.
            Application.DoEvents();
            return update;
        }

        static void PressUpdate(frmDeviceUpdater update)
        {
            Ui.Find<Button>(update, "ButtonUpdate").PerformClick();
        }

        [Fact]
        public void MouseUpdateWritesTheFirmwareToTheFlashAndFinishes()
        {
            Connect("mouse", "1234", "1.0", "S1073000DEADBEEF90", "S107300401020304B2", "S9033000CC");
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();
                PressUpdate(update);

                Ui.WaitFor(() => Ui.Open<frmDeviceUpdaterFinish>() != null);
                Assert.False(update.Visible);
                Assert.True(Common.updateInfo.IsUpdateFinished());
                Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4, 0xFF }, FslWinusb.FslWinusb.flash.Skip(0x3000).Take(9));
            });
        }

        [Theory]
        [InlineData(0x82, 3, false)]
        [InlineData(0x81, 1, true)]
        [InlineData(0x87, 3, false)]
        public void FailedTransfersAreTriedAgainAndFailTheUpdateWhenTheyLast(byte request, int failures, bool finishes)
        {
            Connect("mouse", "1234", "1.0", "S1075000DEADBEEF00", "S10750040102030400");
            // These are static fields set outside Ui.Run, so they still hold their values when the
            // update thread starts.
            FslWinusb.FslWinusb.bFailingRequest = request;
            // With a single failure the update is expected to recover and finish, and with three
            // it is expected not to.
            FslWinusb.FslWinusb.iFailures = failures;
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();
                PressUpdate(update);

                // A failed update re-enables Update instead of opening the finish screen, so the
                // wait accepts either outcome and the assertion tells them apart.
                Ui.WaitFor(() => Ui.Open<frmDeviceUpdaterFinish>() != null || Ui.Find<Button>(update, "ButtonUpdate").Enabled);
                Assert.Equal(finishes, Common.updateInfo.IsUpdateFinished());
            });
        }

        [Fact]
        public void AudioUpdateReportsProgressAndFinishes()
        {
            Connect("audio", "1234", "1.0", Enumerable.Repeat("S1073000DEADBEEF90", 10).ToArray());
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();
                List<float> progress = new List<float>();
                // The handler is added before Update is pressed, so no progress event is missed.
                update.stateHandler.RaiseProgressEvent += (sender, e) => progress.Add(e.Get());
                PressUpdate(update);

                Ui.WaitFor(() => Ui.Open<frmDeviceUpdaterFinish>() != null);
                Assert.Contains(progress, value => value > 0 && value <= 1);
            });
        }

        [Fact]
        public void UpToDateDeviceGoesToTheFinishScreenWithoutAnUpdate()
        {
            // Update is never pressed here; reaching the finish screen while IsUpdateFinished
            // stays false shows that no update ran.
            Connect("mouse", "1234", "1.1");
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();

                Ui.WaitFor(() => Ui.Open<frmDeviceUpdaterFinish>() != null);
                Assert.False(Common.updateInfo.IsUpdateFinished());
            });
        }

        [Theory]
        [InlineData(null, "1234")]
        [InlineData("mouse", "4321")]
        public void WithoutTheDeviceTheScreenWaits(string device, string vid)
        {
            // The device is missing, or its VID differs from the 1234 that the other tests use.
            Connect(device, vid, "1.0", "S1073000DEADBEEF90");
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();
                PressUpdate(update);
                // A single pump is enough, because the waiting state is expected right after the
                // press.
                Application.DoEvents();

                Assert.Equal(eState.STATE_WAITING_DEVICE, update.stateHandler.GetState());
                Assert.Equal("Connect your device to a USB port and press Update.", Ui.Find<Label>(update, "labelStatus").Text);
                Assert.Null(Common.updateInfo.device);
            });
        }

        [Fact]
        public void EmptyFirmwareFailsTheUpdateAndUpdateCanBePressedAgain()
        {
            Connect("mouse", "1234", "1.0");
            Ui.Run(() =>
            {
                frmDeviceUpdater update = ShowUpdateScreen();
                PressUpdate(update);

                Ui.WaitFor(() => Ui.Find<Button>(update, "ButtonUpdate").Enabled);
                Assert.Equal(eState.STATE_FAILED, update.stateHandler.GetState());
                Assert.StartsWith("The update failed.", Ui.Find<Label>(update, "labelStatus").Text);

                // Rewrites the firmware file and variables on the same open screen, and the second
                // press uses the new file.
                Connect("mouse", "1234", "1.0", "S1073000DEADBEEF90");
                PressUpdate(update);
                Ui.WaitFor(() => Ui.Open<frmDeviceUpdaterFinish>() != null);
            });
        }
    }
}
