using System;
using System.IO;
using System.Windows.Media.Imaging;
using FluxJpeg.Core;
using FluxJpeg.Core.Encoder;

namespace PoshBoard.Silverlight.Helpers.IO
{
    /// <summary>
    /// Turns a rendered bitmap into the base64 JPEG that SaveScript and SavePage store as a
    /// snapshot and Pages decodes again with FluxJpeg.
    /// </summary>
    public static class byteConverter
    {
        public static string GetBase64Jpg(WriteableBitmap bitmap)
        {
            int width = bitmap.PixelWidth;
            int height = bitmap.PixelHeight;

            // FluxJpeg takes one [x, y] plane per colour channel.
            byte[][,] raster = new byte[3][,];
            for (int channel = 0; channel < 3; channel++)
            {
                raster[channel] = new byte[width, height];
            }

            // Each pixel is an ARGB int: red in bits 16-23, green in 8-15, blue in 0-7.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int pixel = bitmap.Pixels[y * width + x];
                    raster[0][x, y] = (byte)(pixel >> 16);
                    raster[1][x, y] = (byte)(pixel >> 8);
                    raster[2][x, y] = (byte)pixel;
                }
            }

            ColorModel model = new ColorModel { colorspace = ColorSpace.RGB };
            FluxJpeg.Core.Image image = new FluxJpeg.Core.Image(model, raster);

            MemoryStream jpegStream = new MemoryStream();
            JpegEncoder encoder = new JpegEncoder(image, 90, jpegStream);
            encoder.Encode();

            return Convert.ToBase64String(jpegStream.ToArray());
        }
    }
}
