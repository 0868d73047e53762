/*
 * Supplies the plugin's localized name, description and image. The image's black pixels become
 * transparent, and any exception during this setup is swallowed so the attribute still gets
 * constructed.
 */
#region Usings

using System;
using System.Drawing;
using Siemens.OptiClient.Plugins;

#endregion

namespace Siemens.OptiClient.SQLite
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SQLiteProviderDescription : PluginDescriptionAttribute
    {
        #region Ctors

        public SQLiteProviderDescription()
        {
            try
            {
                Name = Localization.ProviderName;
                Description = Localization.ProviderDescription;
                Bitmap image = Properties.Resources.sqlite;
                image.MakeTransparent(Color.Black);
                Image = image;

            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
