using System;
using System.Windows.Forms;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils.ScreenShot;

namespace Tests.Utils
{
    public class ScreenShotModuleTests
    {
        [Fact]
        public void ScreenshotIsPngOfThePrimaryScreen()
        {
            var png = ScreenShotModule.TakeScreenShot();

            // A PNG file always starts with these four bytes.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { png[0], png[1], png[2], png[3] });
            using (var image = ScreenShotModule.Base64ToImage(Convert.ToBase64String(png)))
            {
                // Going through Base64 and back must keep the full size of the primary screen.
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, image.Size);
            }
        }
    }
}
