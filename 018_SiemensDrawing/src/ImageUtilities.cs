using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Siemens.Diagnostics;

namespace Siemens.Drawing {

/// <summary>
/// <para>ImageUtilities</para>
/// <para>Collection of C# modul functions for image tasks.</para>
/// </summary>
public sealed class ImageUtilities {

/// <summary>
/// <para>CreateThumbnailImage</para>
/// <para>Create thumbnail from image</para>
/// <para>The image is drawn centered on a transparent thumbnail of the given size.</para>
/// <para>"Image thumbnailImage = imageLarge.GetThumbnailImage(imageLarge.Width*50/imageLarge.Height, 50, null, IntPtr.Zero);"</para>
/// </summary>
/// <param name="imageLarge"></param>
/// <param name="sizeThumbnail"></param>
/// <returns>Thumbnail image</returns>
public static Image CreateThumbnailImage(Image imageLarge, Size sizeThumbnail) {
            
    int iHeightDifference = imageLarge.Height - sizeThumbnail.Height;
    int iWidthDifference = imageLarge.Width - sizeThumbnail.Width;

    // Thumbnail Size gets smaller than the original
    // Calculate the new size ratio for thumbnail
    int iNewWitdh, iNewHeight;
    // The axis with the larger size ratio to the thumbnail is scaled to fit, and the other axis keeps
    // the aspect ratio. For example, 200x100 into 50x50 has a width ratio of 4 against 2, so the
    // result is 50 x (100*50/200) = 50x25. When neither side is larger, the image is drawn at its
    // own size and never enlarged. Integer division truncates.
    if (iHeightDifference > 0 && (long)imageLarge.Height * sizeThumbnail.Width >= (long)imageLarge.Width * sizeThumbnail.Height) {
        iNewWitdh = imageLarge.Width * sizeThumbnail.Height / imageLarge.Height;
        iNewHeight = sizeThumbnail.Height;
    }
    else if (iWidthDifference > 0) {
        iNewHeight = imageLarge.Height * sizeThumbnail.Width / imageLarge.Width;
        iNewWitdh = sizeThumbnail.Width;
    }
    else {
        iNewWitdh = imageLarge.Width;
        iNewHeight = imageLarge.Height;
    }
            
    // The 32bpp ARGB format makes Clear(Transparent) leave the unused border see-through.
    Bitmap bitmapThumbnail = new Bitmap(sizeThumbnail.Width, sizeThumbnail.Height, PixelFormat.Format32bppArgb);
    Graphics graphicsThumbnail = Graphics.FromImage(bitmapThumbnail);
    graphicsThumbnail.Clear(Color.Transparent);
    // Centring uses integer halves. For example, 50x25 in 50x50 is drawn at (0, 25-12) = (0, 13).
    graphicsThumbnail.DrawImage(imageLarge, sizeThumbnail.Width/2-iNewWitdh/2, sizeThumbnail.Height/2-iNewHeight/2, iNewWitdh, iNewHeight);
    graphicsThumbnail.Dispose();
            
    return bitmapThumbnail;
}


/// <summary>
/// <para>CloneWithFilledBackground</para>
/// <para>Clones the transparent image and creates a filled background</para>
/// </summary>
/// <param name="image"></param>
/// <param name="colorBackground">Backgroundcolor of the image</param>
/// <returns>Copy of the image</returns>
public static Image CloneWithFilledBackground(Image image, Color colorBackground) {
    // The copy keeps the source pixel format. GDI+ cannot create a Graphics for indexed formats,
    // so such images throw here.
    Bitmap imageTransparent = new Bitmap(image.Width, image.Height, image.PixelFormat);
    Graphics graphicsTransparent = Graphics.FromImage(imageTransparent);
    // The background is cleared before drawing, so transparent pixels of the source show the
    // background colour.
    graphicsTransparent.Clear(colorBackground);
    graphicsTransparent.DrawImage(image, 0, 0, image.Width, image.Height);
    graphicsTransparent.Dispose();
    return imageTransparent;
}


/// <summary>
/// <para>ImageToByteArray</para>
/// <para>Convert Image to byte[] </para>
/// </summary>
/// <param name="image"></param>
/// <returns>ByteArray</returns>
public static byte[] ImageToByteArray(Image image) {
    // JPEG is the default, and it has no alpha channel, so transparency is not kept.
    return ImageToByteArray(image, ImageFormat.Jpeg);
}


public static byte[] ImageToByteArray(Image image, ImageFormat imageformat) {
    if (image == null)
        return null;
    System.IO.MemoryStream memorystream = new System.IO.MemoryStream();
    image.Save(memorystream, imageformat);
    memorystream.Flush();
    return memorystream.ToArray();
}


/// <summary>
/// <para>ByteArrayToBitmap</para>
/// <para>Convert byte[] to Bitmap</para>
/// </summary>
/// <param name="abyteImage">byte[] data for image</param>
/// <returns>Bitmap</returns>
public static Bitmap ByteArrayToBitmap(byte[] abyteImage) {
    if (abyteImage == null || abyteImage.Length == 0) {
        return null;
    }
    MemoryStream memorystream = new MemoryStream(abyteImage);
    // GDI+ needs the stream to stay open for the whole life of the Bitmap, so the stream is not
    // disposed here.
    Bitmap bitmap = new Bitmap(memorystream);
    return bitmap;
}


/// <summary>
/// <para>SaveImage(Image image, string sImagePath, string sImageName)</para>
/// <para>Saves an Image as .Png file. No overloading with the sImageFormat because of confusion to store the correct file extension.</para>
/// </summary>
/// <param name="image"></param>
/// <param name="sImagePath"></param>
/// <param name="sImageName"></param>
/// <returns>True if image could be saved. False otherwise.</returns>
public static bool SaveImage(Image image, string sImagePath, string sImageName) {
    return SaveImage(image, ImageFormat.Png, sImagePath, sImageName);
}


/// <summary>
/// <para>SaveImage(Image image, ImageFormat imageFormat, string sImagePath, string sImageName)</para>
/// </summary>
/// <param name="image"></param>
/// <param name="imageFormat"></param>
/// <param name="sImagePath"></param>
/// <param name="sImageName"></param>
/// <returns>True if image could be saved. False otherwise.</returns>
public static bool SaveImage(Image image, ImageFormat imageFormat, string sImagePath, string sImageName) {
    if (image != null) {
        // The extension is ImageFormat.ToString() in lower case. For example, Png gives "name.png".
        string sImageFileName = Path.Combine(sImagePath, sImageName + "." +  imageFormat.ToString().ToLowerInvariant());
        try {
            byte[] abyteImage = ImageToByteArray(image, imageFormat);
            // File.Create overwrites an existing file of the same name.
            using (FileStream filestreamImage = File.Create(sImageFileName)) {
                filestreamImage.Write(abyteImage, 0, abyteImage.Length);
                return true;
            }
        } 
        catch (Exception exception) {
            // Any failure, whether encoding, path or access, is traced under the "SDRAW" category
            // and reported as false.
            Trace.WriteLine(exception.Message, "SDRAW");
            return false;
        }
    } 
    else {
        return false;
    }
}


/// <summary>
/// <para>LoadImage</para>
/// </summary>
/// <param name="sImagePath">Path of the image file to be loaded.</param>
/// <param name="sImageName">Name of the file.</param>
/// <returns>Image disconnected from the given image file on its path. Null, if path does not exist, 0 Bytes File or no File could be loaded using the given parameters.</returns>
public static Image LoadImage(string sImagePath, string sImageName) {
    Image image = null;
    if ( sImageName != null && sImageName != "" && sImagePath != null && sImagePath != "") {
        string sPath = Path.Combine(sImagePath, sImageName);
        // Try to determine the type of Image

        if (File.Exists(sPath + ".png")) {
            sPath += ".png";
        }
        else if (File.Exists(sPath + ".jpg")) {
            sPath += ".jpg";
        }
        else if (File.Exists(sPath + ".jpeg")) {
            sPath += ".jpeg";
        }
        else if (File.Exists(sPath + ".bmp")) {
            sPath += ".bmp";
        }
        else if (File.Exists(sPath + ".gif")) {
            sPath += ".gif";
        }
        else if (File.Exists(sPath + ".wmf")) {
            sPath += ".wmf";
        }
        else {
            // An empty path marks that no known extension was found, so nothing is loaded and null
            // is returned.
            sPath = "";
        }

        if (sPath != null && sPath != "" && File.Exists(sPath) ) {

            FileInfo fileinfo = new FileInfo(sPath);
            long lFileSize = fileinfo.Length;

            // load image only if the file is bigger than size 0
            if (lFileSize > 0) {		
                // Image.FromFile keeps the file locked until it is disposed. The clone is
                // independent, so the file and its folder can be deleted afterwards.
                using (Image imagePictureBox = Image.FromFile(sPath)) {
                    // cloning the image disconnects it from the streamreader => allow delete of folder
                    image = imagePictureBox.Clone() as Image;
                }			
            }
        }
    }
    return image;	
}


/// <summary>
/// <para>FixedSize</para>
/// <para>Used to resize existing symbol pictures</para>
/// </summary>
/// <param name="image"></param>
/// <param name="Width"></param>
/// <param name="Height"></param>
/// <returns>A new image.</returns>
public static Image FixedSize(Image image, int Width, int Height) {
    int sourceWidth = image.Width;
    int sourceHeight = image.Height;
    int sourceX = 0;
    int sourceY = 0;
    int destX = 0;
    int destY = 0;

    float nPercent = 0;
    float nPercentW = 0;
    float nPercentH = 0;

    nPercentW = ((float)Width/(float)sourceWidth);
    nPercentH = ((float)Height/(float)sourceHeight);
    // The smaller scale factor is used, so the whole image fits, and the other axis is padded
    // equally on both sides. For example, 200x100 into 100x100 gives scales W 0.5 and H 1. The
    // result uses 0.5, with destY = (100-50)/2 = 25 and a 100x50 drawn area.
    if(nPercentH < nPercentW) {
        nPercent = nPercentH;
        destX = (int)((Width -
              (sourceWidth * nPercent))/2);
    }
    else {
        nPercent = nPercentW;
        destY = (int)((Height -
              (sourceHeight * nPercent))/2);
    }

    int destWidth = (int)(sourceWidth * nPercent);
    int destHeight = (int)(sourceHeight * nPercent);
        
    Bitmap bitmapResized = new Bitmap(Width, Height, image.PixelFormat);
    // The source DPI is copied so the drawing uses the same resolution as the source.
    bitmapResized.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        
    Graphics graphicsResized = Graphics.FromImage(bitmapResized);
    // The padding bars around the scaled image are black.
    graphicsResized.Clear(Color.Black);
    // Bicubic interpolation is used for smoother edges when the image is scaled down.
    graphicsResized.InterpolationMode = InterpolationMode.HighQualityBicubic;
        
    graphicsResized.DrawImage(image,
        // Destination
        new Rectangle(destX, destY, destWidth, destHeight),
        // Source
        new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
        GraphicsUnit.Pixel
    );
    graphicsResized.Dispose();

    return bitmapResized;
}

}
} //EOF
