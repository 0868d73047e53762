/*
 * Browser pane whose constructors both take the icon from the resources of WebbrowserDescription.
 * The parameterless constructor uses the base defaults, while the other passes parameters, link
 * and bar and navigation flags on to the base pane. The image named "Image" is loaded, its magenta
 * pixels are made transparent, and the bitmap becomes the pane's Icon.
 */
namespace Siemens.OptiClient.Webbrowser
{
    using Siemens.OptiClient.WebbrowserControls;
    using System.Resources;

    public class WebbrowserBoxControl : Siemens.OptiClient.WebbrowserControls.WebbrowserBoxControl
    {
        public WebbrowserBoxControl()
        {
            // Without the resources or their image the pane keeps no icon.
            try
            {
                ResourceManager manager = new ResourceManager(typeof(WebbrowserDescription));
                System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap) manager.GetObject("Image");
                // MakeTransparent alters the bitmap in place, so magenta areas show the background
                // behind the icon.
                bitmap.MakeTransparent(System.Drawing.Color.Magenta);
                base.Icon = bitmap;
            }
            catch (System.Exception ex)
            {
                // A missing image gives a null bitmap, which fails at MakeTransparent and ends up
                // traced here.
                Trace.WriteLine("No pane icon: " + ex.Message);
            }
        }

        public WebbrowserBoxControl(BrowserParameters param, Link link, bool bShowNavigationbar, bool bShowMenuBar, bool bNavigate) : base(param, link, bShowNavigationbar, bShowMenuBar, bNavigate)
        {
            // Without the resources or their image the pane keeps no icon.
            try
            {
                ResourceManager manager = new ResourceManager(typeof(WebbrowserDescription));
                System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap) manager.GetObject("Image");
                bitmap.MakeTransparent(System.Drawing.Color.Magenta);
                base.Icon = bitmap;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("No pane icon: " + ex.Message);
            }
        }
    }
}
