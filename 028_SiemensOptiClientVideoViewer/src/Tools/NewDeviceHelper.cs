/*
 * Asks the user whether a newly found video camera should be configured. If they agree, it lets
 * them fill in a new schema for it and hands that schema to the video manager. Before asking, it
 * raises the static NewDeviceHandled event, which the info action and the status panel in this
 * program subscribe to so they can hide their new-device notices.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinStatusBar;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoViewer.Tools
{
    public class NewDeviceHelper
    {
        static readonly string l_sNewCamera = Lng.GetString("SchemaBarControl", "msgboxCameraNew", "Es wurde eine neue Videokamera gefunden. Möchten Sie diese nun konfigurieren und anschließend benutzen?");

        internal static event EventHandler NewDeviceHandled;

        public static void SetNewDevice(IWin32Window owner, VideoService.VideoService serviceVideo, string sNewDevice)
        {
            if (Diagnostics.Trace.Active)
            {
                Diagnostics.Trace.WriteLine("SetNewDevice (E)", "SOVVW");
            }

            // The event is raised before the message box and whatever the answer, so subscribers
            // clear their notice even when the user declines or cancels the dialog; the sender is
            // null.
            if (NewDeviceHelper.NewDeviceHandled != null)
            {
                NewDeviceHelper.NewDeviceHandled(null, EventArgs.Empty);
            }

            if (Forms.MessageBox.Show(l_sNewCamera, MessageBoxButtons.YesNo, true) == DialogResult.Yes)
            {
                VideoService.Params.Schema newSchema = new VideoService.Params.Schema();
                // The device name serves both as the schema's display text and as its device.
                newSchema.Text = sNewDevice;
                newSchema.Device = sNewDevice;

                VideoService.Options.SchemaAddForm addSchemaDialog = new VideoService.Options.SchemaAddForm(newSchema);

                if (addSchemaDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    serviceVideo.VideoManager.AddPrioritySchema(newSchema);
                }
            }

            if (Diagnostics.Trace.Active)
            {
                Diagnostics.Trace.WriteLine("SetNewDevice (L)", "SOVVW");
            }

        }
    }
}
