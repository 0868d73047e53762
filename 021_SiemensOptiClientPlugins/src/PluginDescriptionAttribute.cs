using System;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Adapters;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
    /// Describes all generic information about a plugin
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginDescriptionAttribute : Attribute
	{

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="PluginDescriptionAttribute"/> class.
		/// </summary>
		public PluginDescriptionAttribute() : this ("")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="sName">Name of the plugin.</param>
        public PluginDescriptionAttribute(string sName) : this (sName, "")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="sName">Name of the plugin.</param>
		/// <param name="sDescription">Description of the plugin.</param>
        public PluginDescriptionAttribute(string sName, string sDescription) : this(sName, sDescription, "")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="sName">Name of the plugin.</param>
		/// <param name="sDescription">Description of the plugin.</param>
		/// <param name="sFileNameForImage">Filename of the icon to be retrieved from the <see cref="Image"/> accessor.</param>
        public PluginDescriptionAttribute(string sName, string sDescription, string sFileNameForImage) : this(sName, sDescription, sFileNameForImage, 0, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="sName">Name of the plugin.</param>
		/// <param name="sDescription">Comment/Information about the plugin.</param>
		/// <param name="sFileNameForImage">Filename of the icon to be retrieved from the <see cref="Image"/> accessor.</param>
		/// <param name="iPluginHelpContextId">The ID reference within the CHM help-file, that is to be opened when the use selects the Help option for this plugin.</param>
		/// <param name="iOptionsHelpContextId">The ID reference within the CHM help-file, that is to be opened when the use selects the Options option for this plugin.</param>
		public PluginDescriptionAttribute(string sName, string sDescription, string sFileNameForImage, int iPluginHelpContextId, int iOptionsHelpContextId)
		{
			// The shorter constructors chain here with empty strings and zero help context ids.
			// The image is not loaded here; Image loads it on first read.
			m_sName = sName;
			m_sDescription = sDescription;

			m_iPluginHelpContextId = iPluginHelpContextId;
			m_iOptionsHelpContextId = iOptionsHelpContextId;

			m_sFileNameForImage = sFileNameForImage;
            m_image = null;
		}
		#endregion

		#region Properties

        /// <summary>
        /// Gets the default priority of the plugin
        /// </summary>
        public virtual int Priority { get { return 0; } }

		/// <summary>
		/// Public setters let attribute usage set these as named arguments, e.g.
		/// [PluginDescription(Name = "x")].
		/// </summary>
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		public string Description
		{
			get { return m_sDescription; }
			set { m_sDescription = value; }
		}

		/// <summary>
		/// Gets the image for this plugin.
		/// </summary>
		public System.Drawing.Image Image
		{
			get
			{
				// A null result is not cached, so while the file is missing or unreadable every
				// read of Image tries the disk again. Assigning null through the setter makes the
				// next read reload from the file.
				if (m_image == null)
					m_image = GetImage();
				return m_image;
			}
            set { m_image = value; }
		}

		/// <summary>
		/// Gets the plugin help context id.
		/// </summary>
		/// <value>The plugin help context id.</value>
		public int PluginHelpContextId
		{
			get { return m_iPluginHelpContextId; }
			set { m_iPluginHelpContextId = value; }
		}

		/// <summary>
		/// Gets the options help context id.
		/// </summary>
		/// <value>The options help context id.</value>
		public int OptionsHelpContextId
		{
			get { return m_iOptionsHelpContextId; }
			set { m_iOptionsHelpContextId = value; }
		}
		#endregion

		#region protected methods

        /// <summary>
        /// Returns the image from the image-filename. 
        /// </summary>
        protected virtual System.Drawing.Image GetImage()
        {
            // A relative file name resolves against the current working directory. Load failures
            // are swallowed and reported as null. Image.FromFile keeps the file locked while the
            // image is alive.
            if (!string.IsNullOrEmpty(m_sFileNameForImage) && System.IO.File.Exists(m_sFileNameForImage))
            {
                try { return System.Drawing.Image.FromFile(m_sFileNameForImage); }
                catch { }
            }

            return null;
        }
		#endregion

        #region Public Methods
        /// <summary>
        /// Re-loads the plugin image as per the <see cref="GetImage"/>.
        /// </summary>
        /// <returns>The updated image (should it not be null during re-load), else it returns the currently cached image.</returns>
        public virtual System.Drawing.Image ReloadImage()
        {
            // A failed reload keeps the cached image instead of clearing it. A successful reload
            // replaces the cache without disposing the previous image.
            System.Drawing.Image image = GetImage();
            if (image == null)
                return m_image;
            else
            {
                m_image = image;
                return image;
            }
        }
        #endregion
        #region Private members

        private string m_sName;
		private string m_sDescription;
		private int m_iPluginHelpContextId;
		private int m_iOptionsHelpContextId;
		private System.Drawing.Image m_image;
		private string m_sFileNameForImage;

		#endregion

    }
}
