// Stand-in for the OpenCvSharp4.WpfExtensions package, which the registry here doesn't serve:
// only the ToBitmapSource extension that MainWindow calls.
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OpenCvSharp.WpfExtensions
{
    public static class BitmapSourceConverter
    {
        /// <summary>
        /// Copies an 8-bit Mat of 1, 3 or 4 channels (grey, BGR, BGRA) into a BitmapSource.
        /// </summary>
        public static BitmapSource ToBitmapSource(this Mat src)
        {
            int channels = src.Channels();
            var format = channels == 1 ? PixelFormats.Gray8 : channels == 3 ? PixelFormats.Bgr24 : PixelFormats.Bgra32;
            int stride = (int)src.Step();
            return BitmapSource.Create(src.Width, src.Height, 96, 96, format, null, src.Data, stride * src.Height, stride);
        }
    }
}
