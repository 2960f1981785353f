// Stand-in for the OpenCvSharp4.Extensions package, which the registry here doesn't serve:
// only the BitmapConverter members that MainWindow calls, copying the pixels row by row.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>
        /// A 24- or 32-bit bitmap becomes an 8-bit Mat of 3 or 4 channels.
        /// </summary>
        public static Mat ToMat(Bitmap src)
        {
            int channels = Image.GetPixelFormatSize(src.PixelFormat) / 8;
            var dst = new Mat(src.Height, src.Width, MatType.CV_8UC(channels));
            var data = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, src.PixelFormat);
            CopyRows(data.Scan0, data.Stride, dst.Data, (int)dst.Step(), src.Width * channels, src.Height);
            src.UnlockBits(data);
            return dst;
        }

        /// <summary>
        /// An 8-bit Mat of 1, 3 or 4 channels becomes a grey, 24-bit or 32-bit bitmap.
        /// </summary>
        public static Bitmap ToBitmap(Mat src)
        {
            int channels = src.Channels();
            var format = channels == 1 ? PixelFormat.Format8bppIndexed : channels == 3 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
            var dst = new Bitmap(src.Width, src.Height, format);
            if (channels == 1)
            {
                var palette = dst.Palette;
                for (int i = 0; i < 256; i++) palette.Entries[i] = Color.FromArgb(i, i, i);
                dst.Palette = palette;
            }
            var data = dst.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.WriteOnly, format);
            CopyRows(src.Data, (int)src.Step(), data.Scan0, data.Stride, src.Width * channels, src.Height);
            dst.UnlockBits(data);
            return dst;
        }

        private static void CopyRows(IntPtr src, int srcStride, IntPtr dst, int dstStride, int rowBytes, int rows)
        {
            var row = new byte[rowBytes];
            for (int y = 0; y < rows; y++)
            {
                Marshal.Copy(src + y * srcStride, row, 0, rowBytes);
                Marshal.Copy(row, 0, dst + y * dstStride, rowBytes);
            }
        }
    }
}
