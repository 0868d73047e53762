/*
 * Fills the plugin's name and description from localized strings and loads its image from this
 * class's embedded resources, with magenta made transparent. Any exception is passed to
 * Failure.DoException rather than escaping the constructor, so values assigned before the failure
 * stay set.
 */
using Siemens.Runtime;
using r = System.Resources;
using ds = System.Drawing;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.Hfa
{
	// --------------------------------------------------------------------------
	/// <summary>
	/// Attribute für das Deviceprovider-Plugin
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Class )]
	public class HiPathDescription : PluginDescriptionAttribute
	{
		// ----------------------------------------------------------------------
		/// <summary>
		/// Der Ctor
		/// </summary>
		public HiPathDescription()
		{
			try
			{
				Name        = Lng.GetString( "HfaProvider", "Name",        "HiPath-Provider"                     );
				Description = Lng.GetString( "HfaProvider", "Description", "Verbindung zur HiPath Telefonanlage" );

				// The resource is looked up as "Image". A result that is not a Bitmap fails the
				// cast, and a null result throws at MakeTransparent; the catch below handles both.
				r::ResourceManager resMan = new r::ResourceManager( typeof( HiPathDescription ) );
				ds::Bitmap         bmp    = (ds::Bitmap)resMan.GetObject( "Image" );
				bmp.MakeTransparent( System.Drawing.Color.Magenta );

				Image = bmp;
			}
			catch( System.Exception ex )
			{
				Failure.DoException( ex );
			}
		}

		// ----------------------------------------------------------------------
	}

	// ------------------------------------------------------------------------
}
