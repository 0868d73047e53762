using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Siemens.Diagnostics;

namespace Siemens.Drawing
{
    /// <summary>
    /// Static helpers only. Every returned Image or Bitmap is new and is owned by the caller, who
    /// must dispose it.
    /// </summary>
    public sealed class ImageUtilities
    {
        /// <summary>
        /// Scales the image down to fit inside the thumbnail and centres it on a transparent 32bpp
        /// canvas of exactly the thumbnail size. Images smaller than the thumbnail are not
        /// enlarged.
        /// </summary>
        public static Image CreateThumbnailImage(Image imageLarge, Size sizeThumbnail)
        {
            // to obey the ratio thumbnail-image (border-width versus border-height)
            // we must calculate new destination width and height on the one hand,
            // and considering the thumbnail-size on the other hand
            int diffHexp = imageLarge.Height - sizeThumbnail.Height;
            int diffWexp = imageLarge.Width - sizeThumbnail.Width;
            int destX;
            int destY;
            // The side with the larger ratio to the thumbnail decides the scale. For 800x400 into
            // 100x100, width ratio 8 is greater than height ratio 4, so the size becomes 100x50, drawn at y=25.
            if (diffHexp > 0 && (long)imageLarge.Height * sizeThumbnail.Width >= (long)imageLarge.Width * sizeThumbnail.Height) // height in original is larger the expected thumbnail
            {
                // Multiply before dividing so the integer result keeps its precision. For example,
                // 400*100/800 gives 50.
                destX = imageLarge.Width * sizeThumbnail.Height / imageLarge.Height;
                destY = sizeThumbnail.Height;
            }
            else
                if (diffWexp > 0)
                {
                    destY = imageLarge.Height * sizeThumbnail.Width / imageLarge.Width;
                    destX = sizeThumbnail.Width;
                }
                else
                {
                    // No side is larger than the thumbnail, so the image is drawn at its own size
                    // and centred.
                    destX = imageLarge.Width;
                    destY = imageLarge.Height;
                }

            Bitmap imageSmall = new Bitmap(sizeThumbnail.Width, sizeThumbnail.Height, PixelFormat.Format32bppArgb);
            Graphics graph = Graphics.FromImage(imageSmall);
            graph.Clear(Color.Transparent);
            graph.DrawImage(imageLarge, sizeThumbnail.Width / 2 - destX / 2, sizeThumbnail.Height / 2 - destY / 2, destX, destY);
            graph.Dispose();
            return imageSmall;
        }
        /// <summary>
        /// Returns a cloned image with a clear colored background
        /// </summary>
        /// <param name="image">Image to copy from </param>
        /// <param name="colorBackground">background color</param>
        /// <returns></returns>
        public static Image CloneWithFilledBackground(Image image, Color colorBackground)
        {
            // Using the source's pixel format means indexed formats make Graphics.FromImage throw.
            // A format with alpha keeps transparency only where the background colour itself is
            // transparent.
            Bitmap backGroundImage = new Bitmap(image.Width, image.Height, image.PixelFormat);
            Graphics graph = Graphics.FromImage(backGroundImage);
            graph.Clear(colorBackground);
            // The size is given, so the copy is drawn pixel for pixel whatever the DPI of both
            // images.
            graph.DrawImage(image, 0, 0, image.Width, image.Height);
            graph.Dispose();

            return backGroundImage;

        }
        public static Byte[] ImageToByteArray(Image image)
        {
            return ImageToByteArray(image, ImageFormat.Jpeg);
        }
        /// <summary>
        /// Returns null for a null image. The default overload writes JPEG, which drops any alpha
        /// channel.
        /// </summary>
        public static Byte[] ImageToByteArray(Image image, ImageFormat imageformat)
        {
            if (image == null)
                return null;
            MemoryStream memoryStreamImage = new MemoryStream();
            image.Save(memoryStreamImage, imageformat);
            memoryStreamImage.Flush();
            Byte[] rgbyteImage = memoryStreamImage.ToArray();
            return rgbyteImage;
        }
        /// <summary>
        /// The stream is left open on purpose. GDI+ needs the source stream for the whole lifetime
        /// of the bitmap, so disposing it would break later access to the image.
        /// </summary>
        public static Bitmap ByteArrayToBitmap(Byte[] abyteImage)
        {
            if (abyteImage == null || abyteImage.Length == 0)
                return null;
            MemoryStream memoryStreamImage = new MemoryStream(abyteImage);
            Bitmap image = new Bitmap(memoryStreamImage);
            return image;
        }
        /// <summary>
        /// Speichert ein Bild im PNG-Format im bergebenen Pfad
        /// </summary>
        /// <param name="image">zu speicherndes Bild</param>
        /// <param name="sImagePath">der Speicherpfad (Path)</param>
        /// <param name="sImageName">der Bildname (Name)</param>
        public static bool SaveImage(Image image, string sImagePath, string sImageName)
        {
            return SaveImage(image, ImageFormat.Png, sImagePath, sImageName);
        }
        public static bool SaveImage(Image image, ImageFormat imageFormat, string sImagePath, string sImageName)
        {
            if (image != null)
            {
                // ImageFormat.ToString gives names like "Png" or "Jpeg", so the file gets the
                // extension ".png" or ".jpeg", which LoadImage looks for.
                string sPath = Path.Combine(sImagePath, sImageName + "." + imageFormat.ToString().ToLowerInvariant());
                try
                {
                    Byte[] rgbyteImage = ImageToByteArray(image, imageFormat);

                    using (FileStream fileStream = System.IO.File.Create(sPath))
                    {
                        fileStream.Write(rgbyteImage, 0, rgbyteImage.Length);
                        // File.Create overwrites an existing file. Any I/O or encoding error is
                        // logged and reported as false.
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message, "SDRAW");
                    return false;
                }
            }
            return false;
        }
        public static Image LoadImage(string sImagePath, string sImageName)
        {
            Image image = null; // default: nothing

            if (sImageName != null && sImageName != "" && sImagePath != null && sImagePath != "")
            {
                string sFile = Path.Combine(sImagePath, sImageName);

                
                // When several files with the same base name exist, the first match wins in this
                // order: png, jpg, jpeg, bmp, gif, wmf.
                if (File.Exists(sFile + ".png"))
                    sFile += ".png";
                else if (File.Exists(sFile + ".jpg"))
                    sFile += ".jpg";
                else if (File.Exists(sFile + ".jpeg"))
                    sFile += ".jpeg";
                else if (File.Exists(sFile + ".bmp"))
                    sFile += ".bmp";
                else if (File.Exists(sFile + ".gif"))
                    sFile += ".gif";
                else if (File.Exists(sFile + ".wmf"))
                    sFile += ".wmf";
                else
                    sFile = "";

                if (!string.IsNullOrEmpty(sFile) && System.IO.File.Exists(sFile))
                {
                    // Image.FromFile keeps the file locked. The clone is taken inside the using
                    // block so the file is released, while the caller still gets a usable image.
                    using (Image imageOriginal = System.Drawing.Image.FromFile(sFile))
                    {
                        //bitmap noch einmal neu erzeugen
                        image = imageOriginal.Clone() as System.Drawing.Image;
                    }
                }
            }
            return image;
        }
        /// <summary>
        /// Letterboxes the image into exactly Width x Height with black bars, keeping the aspect
        /// ratio. For 400x200 into 100x100, the ratio is 0.25, giving 100x50 at y=25.
        /// </summary>
        public static Image FixedSize(Image image, int Width, int Height)
        {
            int sourceWidth = image.Width;
            int sourceHeight = image.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;
            float ratio = 0;
            float ratioX = 0;
            float ratioY = 0;

            ratioX = (float)Width / (float)sourceWidth;
            ratioY = (float)Height / (float)sourceHeight;
            // The smaller ratio fits both sides, and the offset centres the image along the other
            // axis.
            if (ratioY < ratioX)
            {
                ratio = ratioY; destX =(int)((Width - sourceWidth * ratio) / 2);
            }
            else
            {
                ratio = ratioX; destY = (int)((Height - sourceHeight * ratio) / 2);
            }


            int destWidth = (int)(sourceWidth * ratio);
            int destHeight = (int)(sourceHeight * ratio);
            // Uses the source's pixel format, so indexed source images make Graphics.FromImage
            // throw.
            Bitmap bitmap = new Bitmap(Width, Height, image.PixelFormat);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            Graphics graph = Graphics.FromImage(bitmap);
            graph.Clear(Color.Black);
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graph.DrawImage(image, new Rectangle(destX, destY, destWidth, destHeight), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), System.Drawing.GraphicsUnit.Pixel);
            graph.Dispose();

            return bitmap;
        }
    }
}
