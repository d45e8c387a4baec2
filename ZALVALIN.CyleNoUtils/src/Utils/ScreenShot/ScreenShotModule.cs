using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZALVALIN.CyleNoUtils.Utils.ScreenShot
{
    public static class ScreenShotModule
    {
        /// <summary>
        /// Captures only the primary screen and returns it as PNG bytes. Other monitors are not
        /// included.
        /// </summary>
        public static byte[] TakeScreenShot()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;

            using (var bitmap = new Bitmap(
                bounds.Width,
                Screen.PrimaryScreen.Bounds.Height,
                PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // Copies from the primary screen's own origin into (0,0) of the bitmap, so the bitmap
                // must match the screen size exactly.
                graphics.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);

                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        public static void TakeAndSaveScreenShot(string path, string fileName)
        {

            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            using (var bitmap = new Bitmap(
                bounds.Width,
                Screen.PrimaryScreen.Bounds.Height,
                PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);

                // The file name is joined to path with the platform separator. Path should not already
                // end with a separator, or the name gets a doubled separator.
                bitmap.Save(path + Path.DirectorySeparatorChar + fileName, ImageFormat.Png);
            }
        }


        public static void SaveScreenShot(byte[] screenShotBytes, string path, string fileName)
        {
            ImageConverter converter = new ImageConverter();
            // ImageConverter decodes any format GDI+ reads, not just PNG. The result is always
            // re-saved as PNG.
            using (Image snapshot = (Image)converter.ConvertFrom(screenShotBytes))
            using (Bitmap bm_dest = new Bitmap(snapshot))
            {
                bm_dest.Save(path + Path.DirectorySeparatorChar + fileName,
                            ImageFormat.Png);
            }
        }

        public static string ImageToBase64(Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, format);
                byte[] imageBytes = ms.ToArray();

                // Convert byte[] to Base64 String
                return Convert.ToBase64String(imageBytes);
            }
        }

        public static Image Base64ToImage(string base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            // This stream wraps imageBytes directly, so the Write below overwrites the same bytes
            // with themselves and leaves the position at the end.
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            // Image.FromStream needs the stream kept open for the image's lifetime, which is why
            // ms is not disposed here.
            return Image.FromStream(ms, true);
        }
    }
}
