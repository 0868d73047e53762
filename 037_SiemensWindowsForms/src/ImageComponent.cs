#region Using directives

using System.ComponentModel;

#endregion

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für ImageComponent.
	/// </summary>
	public class ImageComponent : System.ComponentModel.Component
	{
		/// <summary>
		/// Creates the designer container. Nothing in this class adds to it or disposes it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#region Designer generated code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung
		/// </summary>
		/// <remarks>
		/// Fügen Sie den IContainer zu den Container hinzu.
		/// Der Container ist Teil des .Net Frameworks. Somit werden Daten erstellt, wenn Component.Dispose
		/// aufgerufen wird.
		/// </remarks>
		public ImageComponent(System.ComponentModel.IContainer container)
			: this ()
		{
			// Registering with the container ties this component's disposal to the container's
			// disposal, so the designer can clean it up with its form.
			container.Add(this);
		}
		#endregion

		/// <summary>
		/// Erforderliche Designervariable
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The image is held by reference only; this component neither copies nor disposes it.
		/// </summary>
		private System.Drawing.Image image = null;

		//==============================================================================
	    // Public Konstruktion
		//==============================================================================
		public ImageComponent()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Getter and setter do nothing beyond storing and returning the reference, and raise no
		/// change notification.
		/// </summary>
		public System.Drawing.Image Image
		{
			get	{ return image; }
			set	{ image = value; }
		}
	}
}
