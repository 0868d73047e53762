/*
 * Sets the plugin's name, description and a 24x24 icon, whose magenta pixels become transparent,
 * from text given by Lng.GetString and from an image resource.
 */
using System;
using System.Text;
using System.Drawing;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;

namespace Siemens.OptiClient.NotesDirectory
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NotesDirectoryDescription : PluginDescriptionAttribute
    {
        public NotesDirectoryDescription()        
        {
            // Any failure is swallowed, so properties assigned before the failing step keep their
            // values and later ones stay unset.
            try
			{
				Name = Lng.GetString("Provider.NotesDirectory", "Name", "Lotus Notes-Provider");
				
				Description = Lng.GetString("Provider.NotesDirectory", "Description", "Provides connection to any Lotus Notes Database.");
				Bitmap bmp = ImageResource.GetImage("notes_24x24.png");
				bmp.MakeTransparent(Color.Magenta);
				Image = bmp;
			}
			catch (Exception){}
        }
    }
}
