/*
 * Loads bitmaps embedded in the executing assembly by matching a file name against the end of
 * resource names, ignoring case, and caches decoded images in a static table so repeat requests
 * skip the resource scan.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;

namespace Siemens.OptiClient.SoftPhone
{
    public class Resources
    {
        static Hashtable images = new Hashtable();

        public static Bitmap GetImage(string fileName)
        {
            if (images.ContainsKey(fileName))
                return (Bitmap)images[fileName];

            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = currentAssembly.GetManifestResourceNames();
            foreach (string resource in resourceNames)
            {
                // The first resource whose name ends with the requested name wins, so "a.png" also
                // matches "Data.a.png".
                if (resource.ToUpper().EndsWith(fileName.ToUpper()))
                {
                    try
                    {
                        Bitmap img = Image.FromStream(currentAssembly.GetManifestResourceStream(resource)) as Bitmap;
                        // Nulls are not cached, so a non-bitmap resource is decoded again on every
                        // call.
                        if (img != null)
                            images.Add(fileName, img);
                        return img;
                    }
                    catch
                    {
                        // Any load failure returns null instead of throwing.
                        return null;
                    }
                }
            }

            return null;
        }
    }
}
