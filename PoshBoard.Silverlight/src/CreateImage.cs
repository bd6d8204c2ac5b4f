using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using FluxJpeg.Core;
using FluxJpeg.Core.Decoder;
using FluxJpeg.Core.Encoder;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// Represents a class that takes in a Base64enncoded unicode character string and a BitmapImage object,
    /// decodes and incorportes the image data into the BitmapImage before returning a Image object.
    /// </summary>
    public class CreateImage
    {
        /// <summary>
        /// Method that creates an image from a base64 string representation of an image
        /// </summary>
        public Image Base64JpgToImage(string base64Jpg, BitmapImage image)
        {
            // This throws FormatException when the string is not valid Base64. The decode below
            // needs JPEG data.
            byte[] imageBytes = Convert.FromBase64String(base64Jpg);
            MemoryStream msInput = new MemoryStream(imageBytes);
            msInput.Seek(0, SeekOrigin.Begin); // what seems to help sometimes
            JpegDecoder jd = new JpegDecoder(msInput);

            FluxJpeg.Core.DecodedJpeg jpg = jd.Decode();

            MemoryStream msOutput = new MemoryStream();
            // The image is decoded and re-encoded at quality 100 before SetSource, so BitmapImage
            // gets a JPEG produced by FJ.Core.
            JpegEncoder je = new JpegEncoder(jpg, 100, msOutput);
            je.Encode();
            // The stream is rewound so SetSource reads from the first byte.
            msOutput.Seek(0, SeekOrigin.Begin);

            image.SetSource(msOutput);
            // Create an image element that will display the JpegImage
            Image img = new Image { Width = 400, Height = 225 };

            // The size is fixed at 400 by 225, whatever the image's own size.
            img.Source = image;
            return img;
        }
    }
}
