/*
 * Loads bitmaps embedded as manifest resources of this assembly and caches each one in a static
 * table under the requested file name, so later calls return the same Bitmap object.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Drawing;
using Image = System.Drawing.Image;
using Graphics = System.Drawing.Graphics;
using Icon = System.Drawing.Icon;

namespace Siemens.OptiClient.NotesDirectory
{
    /// <summary>
    /// ImageResource class
    /// </summary>
    public class ImageResource
    {
        private static Hashtable images = new Hashtable();

        /// <summary>
        /// Get image via filename
        /// </summary>
        /// <param name="fileName">filename of image</param>
        /// <returns>Bitmap</returns>
        public static Bitmap GetImage(string fileName)
        {
            if (images.ContainsKey(fileName))
            {
                return (Bitmap)images[fileName];
            }
            else
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                String[] resources = asm.GetManifestResourceNames();

                foreach (String resource in resources)
                {
                    // Resource names carry a namespace prefix, so the match is a case-insensitive
                    // suffix test and the first matching resource wins; "notes.png" matches
                    // "Some.Prefix.notes.png".
                    if (resource.ToUpper().EndsWith(fileName.ToUpper()))
                    {
                        try
                        {
                            Bitmap bmp = Image.FromStream(asm.GetManifestResourceStream(resource)) as Bitmap;
                            // A stream that is not a bitmap, or a failed load, returns null
                            // without caching, so the next call searches again.
                            if (bmp != null)
                                images.Add(fileName, bmp);
                            return bmp;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("ImageResource: " + e.Message);
                            return null;
                        }
                    }
                }

                // Image couldn't be found
                return null;
            }
        }
    }
}
