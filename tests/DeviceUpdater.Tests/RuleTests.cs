using System.Drawing;
using Xunit;

namespace DeviceUpdater.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData(eEvent.EVENT_ERASE_FLASH_START, eState.STATE_FAILED)]
        [InlineData(eEvent.EVENT_BOOTLOADER_ARRIVAL, eState.STATE_WAITING_DEVICE)]
        public void RemovalFailsTheUpdateOnlyWhileItWrites(eEvent step, eState afterRemoval)
        {
            StateHandler stateHandler = new StateHandler();
            stateHandler.RaiseUpdaterEvent += (sender, e) => { };

            stateHandler.DoEvent(step);
            stateHandler.DoEvent(eEvent.EVENT_DEVICE_REMOVE);

            Assert.Equal(afterRemoval, stateHandler.GetState());
        }

        [Fact]
        public void RegionLeavesOutThePixelsNearTheKeyColour()
        {
            Bitmap bitmap = new Bitmap(3, 1);
            bitmap.SetPixel(0, 0, Color.Black);
            bitmap.SetPixel(1, 0, Color.FromArgb(200, 50, 50));
            bitmap.SetPixel(2, 0, Color.FromArgb(255, 0, 150));

            Region region = CustomShapedFormRegion.BitmapToRegion.getRegionFast(bitmap, Color.FromArgb(255, 0, 0), 100);

            Assert.True(region.IsVisible(0, 0));
            Assert.False(region.IsVisible(1, 0));
            Assert.True(region.IsVisible(2, 0));
        }

        [Theory]
        [InlineData(0.456f, 45)]
        [InlineData(1.2f, 100)]
        [InlineData(-0.1f, 0)]
        public void ProgressBarScalesAndClamps(float fraction, int value)
        {
            SmoothProgressBar.SmoothProgressBar progressBar = new SmoothProgressBar.SmoothProgressBar();
            Common.ResetProgressBar(ref progressBar);

            Common.SetProgressBar(ref progressBar, fraction);

            Assert.Equal(value, progressBar.Value);
        }
    }
}
