/*
 * Tests the video service's own-picture (confirmation) modes, how schemes choose the active
 * camera, and the scheme option pages. NotingVideoService overrides the three provider hooks so
 * that, instead of showing video, each appends a line to Calls; tests compare that exact sequence
 * of show, stream and hide requests. Each test builds a Video parameter with Param, in which
 * scheme "X" uses device "X cam", then sets the present cameras with VideoManager.SetDevices to
 * enable or switch schemes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.VideoService.Options;
using Siemens.OptiClient.VideoService.Params;
using Xunit;
using ConfirmationModes = Siemens.OptiClient.VideoService.VideoService.ConfirmationModes;

namespace Siemens.OptiClient.VideoService.Tests
{
    /// <summary>
    /// A video service whose provider notes what it was asked to show.
    /// </summary>
    public class NotingVideoService : VideoService
    {
        public readonly List<string> Calls = new List<string>();

        public NotingVideoService(Video param) : base(null, param, true) { }

        /// <summary>
        /// Records "show &lt;device&gt;", followed by " mirrored" when mirroring is requested.
        /// </summary>
        protected override void OnShowPreview(Panel panel, string sDevice, bool bMirrored) { Calls.Add("show " + sDevice + (bMirrored ? " mirrored" : "")); }
        protected override void OnHidePreview() { Calls.Add("hide"); }
        protected override void OnStreaming(bool bStreaming) { Calls.Add("streaming " + bStreaming); }
    }

    public class VideoServiceTests
    {
        /// <summary>
        /// For example, Param("Desk", "Room") yields Desk on "Desk cam" and Room on "Room cam", in
        /// that order.
        /// </summary>
        private static Video Param(params string[] arrSchemes)
        {
            Video param = new Video();
            foreach (string sScheme in arrSchemes)
                param.Schemes.Add(new Schema { Text = sScheme, Device = sScheme + " cam" });
            return param;
        }

        [Fact]
        public void ConfirmationModesOpenStreamAndCloseTheOwnPictureWithTheirCommandsAndEvents()
        {
            Video param = Param("Desk");
            param.VideoConfiguration.Mirrored = true;
            NotingVideoService service = new NotingVideoService(param);
            List<string> events = new List<string>();
            List<Panel> panels = new List<Panel>();
            // The panels are kept so a later open can be compared with the first.
            service.ConfirmationStarted += (panel, sText) => { panels.Add(panel); events.Add("started " + sText + " " + (panel != null)); };
            service.ConfirmationStopped += () => events.Add("stopped");
            service.ConfirmationStreamReceived += () => events.Add("received");
            service.ConfirmationStreamDiscarded += () => events.Add("discarded");
            service.ConfirmationModeChanged += (s, e) => events.Add("mode " + service.ConfirmationMode);
            Common.Commands.Command preview = service.CommandManager.GetCommand("Preview");
            Common.Commands.Command streaming = service.CommandManager.GetCommand("Streaming");

            // Without a camera of a scheme there is nothing to show.
            Assert.False(preview.Enabled);
            // With "Desk cam" present, Preview becomes available, while Streaming still needs an
            // open preview.
            service.VideoManager.SetDevices(new[] { "Desk cam" });
            Assert.True(preview.Enabled);
            Assert.False(streaming.Enabled);

            // Opening the preview raises Started with the scheme text and a panel, then the mode
            // change. Because the configuration says mirrored, the provider is asked to show the
            // camera mirrored.
            preview.Invoke();
            Assert.Equal(new[] { "started Desk True", "mode PREVIEW" }, events);
            Assert.Equal(new[] { "show Desk cam mirrored" }, service.Calls);
            Assert.True(preview.Checked);
            Assert.True(streaming.Enabled);

            events.Clear();
            // From preview, Streaming raises Received and then the mode change. The window cannot
            // be closed while streaming.
            streaming.Invoke();
            Assert.Equal(ConfirmationModes.STREAMING, service.ConfirmationMode);
            Assert.Equal(new[] { "received", "mode STREAMING" }, events);
            Assert.True(streaming.Checked);
            Assert.False(service.CloseEnabled);

            events.Clear();
            // Going straight from STREAMING to NONE undoes both steps in reverse: the stream is
            // discarded, then the preview stopped. The provider receives streaming False before
            // hide.
            service.ChangeConfirmationMode(ConfirmationModes.NONE);
            Assert.Equal(new[] { "discarded", "stopped", "mode NONE" }, events);
            Assert.Equal(new[] { "show Desk cam mirrored", "streaming True", "streaming False", "hide" }, service.Calls);
            Assert.False(preview.Checked);
            Assert.False(streaming.Enabled);
            Assert.True(service.CloseEnabled);

            // The window shows its one panel again (it puts back what it held).
            preview.Invoke();
            Assert.Same(panels[0], panels[1]);
        }

        [Fact]
        public void OwnPictureOpensAsConfiguredOnceTheViewerIsThereAndKeepPreviousFollowsTheWindow()
        {
            Video param = Param("Desk");
            // A configured status of true opens the preview automatically, but only once
            // VideoWindowAvailable is set.
            param.VideoConfiguration.ConfirmationWindowStatus = true;
            NotingVideoService service = new NotingVideoService(param);
            service.VideoManager.SetDevices(new[] { "Desk cam" });
            Assert.Equal(ConfirmationModes.NONE, service.ConfirmationMode);

            service.VideoWindowAvailable = true;
            Assert.Equal(ConfirmationModes.PREVIEW, service.ConfirmationMode);

            // As set, the status stays; kept as previous, it follows the window.
            service.ChangeConfirmationMode(ConfirmationModes.NONE);
            // Without UsePreviousConfirmationWindowStatus, closing leaves the configured status
            // true. With it set, the close at the end is recorded as false.
            Assert.True(param.VideoConfiguration.ConfirmationWindowStatus);
            param.VideoConfiguration.UsePreviousConfirmationWindowStatus = true;
            service.ChangeConfirmationMode(ConfirmationModes.PREVIEW);
            service.ChangeConfirmationMode(ConfirmationModes.NONE);
            Assert.False(param.VideoConfiguration.ConfirmationWindowStatus);
        }

        [Fact]
        public void FirstSchemeWithAPresentCameraIsActiveAndCamerasNoSchemeNamesAreNew()
        {
            Video param = Param("Desk", "Room");
            NotingVideoService service = new NotingVideoService(param);
            List<string> added = new List<string>();
            service.VideoManager.DeviceAdded += sDevice => added.Add(sDevice);

            // Desk cam is absent, so Room becomes active. USB cam matches no scheme, so
            // DeviceAdded reports it.
            service.VideoManager.SetDevices(new[] { "Room cam", "USB cam" });
            Assert.Equal("Room", service.VideoManager.ActiveSchema.Text);
            Assert.Equal(new[] { "USB cam" }, added);
            Assert.Equal(VideoService.VideoOrigins.ENABLED, service.SupportedVideoOrigin);

            // Desk comes first in the scheme list and now has its camera, so it takes over.
            // DeviceAdded stays at one entry: Desk cam belongs to a scheme, and USB cam is not
            // reported twice.
            service.VideoManager.SetDevices(new[] { "Desk cam", "Room cam", "USB cam" });
            Assert.Equal("Desk", service.VideoManager.ActiveSchema.Text);
            Assert.Single(added);

            service.VideoManager.AddPrioritySchema(new Schema { Text = "USB", Device = "USB cam" });
            // A priority schema wins over the list order.
            Assert.Equal("USB", service.VideoManager.ActiveSchema.Text);
        }

        [Fact]
        public void SchemePagesStoreTheListOrderOnApply()
        {
            Video param = Param("A", "B", "C");
            SimplifiedVideoSchemasOptionControl page = new SimplifiedVideoSchemasOptionControl(param, true, 0);
            ListBox list = (ListBox)page.Controls.Find("listboxSchemas", true)[0];
            // Selecting C (index 2) and pressing Up moves it above B; ApplyChanges stores the
            // order A, C, B.
            list.SelectedIndex = 2;
            ((Forms.Button)page.Controls.Find("buttonUp", true)[0]).PerformClick();
            page.ApplyChanges();
            Assert.Equal(new[] { "A", "C", "B" }, param.Schemes.Items.Select(s => s.Text));

#pragma warning disable 618
            SchemasOptionControl oldPage = new SchemasOptionControl(param, true, 0);
#pragma warning restore 618
            // Applied without any edits, the older page keeps the stored order.
            oldPage.ApplyChanges();
            Assert.Equal(new[] { "A", "C", "B" }, param.Schemes.Items.Select(s => s.Text));
        }
    }
}
