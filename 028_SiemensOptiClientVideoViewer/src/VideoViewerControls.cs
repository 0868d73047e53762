/*
 * Plugin that hosts the video windows. When Start finds the video service, it creates one floating
 * control for the own camera confirmation picture and one for each of the two remote pictures. It
 * then adds the bar controls and marks a video window as available on the service. Each service
 * event for start, stop, text change or stream state returns early if its floating control was
 * never created. Otherwise it posts a callback through the application's synchronization context,
 * passing panel and text in a VideoEventArgs. The callbacks add a floating control to FreeControls
 * on its first start and clear and remove it on stop. They also keep the service's picture size
 * equal to the control's size minus a 16-pixel margin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Forms;

using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Runtime;

using Siemens.OptiClient.VideoService;
using Siemens.OptiClient.Common.Commands;
using Panel = System.Windows.Forms.Panel;
using Command = Siemens.OptiClient.Common.Commands.Command;
using String = System.String;

namespace Siemens.OptiClient.VideoViewer
{
    [VideoViewerDescription()]
    [Parameter(typeof(VideoViewerParameter))]
    public class VideoViewerControls : ControlsPlugin
    {
        #region Globale Variablen

        private VideoViewerParameter m_param = null;
        private Siemens.OptiClient.VideoService.VideoService m_serviceVideo = null;

        private ConfirmationFreeControl m_freecontrolConfirmation = null;

        private Remote1FreeControl m_freecontrolRemote1 = null;

        private Remote2FreeControl m_freecontrolRemote2 = null;

        private SchemaBarControl m_barcontrolSchema = null;
        private VideoCommandBarControl _videoCommandBar;

        #endregion

        #region Konstruktor

        public VideoViewerControls(VideoViewerParameter param) : base(param) 
        {
            m_param = param;
        }

        #endregion

        #region Start

        /// <summary>
        /// Without a video service the plugin starts with no controls and no subscriptions. The
        /// early returns in the event handlers therefore all rely on the fields being null.
        /// </summary>
        public override void Start()
        {
            // VideoService holen
            m_serviceVideo = PluginManager.GetService(typeof(Siemens.OptiClient.VideoService.VideoService)) as Siemens.OptiClient.VideoService.VideoService;
            if (m_serviceVideo == null)
            {
                base.Start();
                return;
            }

            m_freecontrolConfirmation = new ConfirmationFreeControl();
            // Only the confirmation window gets a Removed handler, because closing it has to
            // switch the preview off and update the parameter.
            m_freecontrolConfirmation.Removed += FreecontrolConfirmation_Removed;
            m_freecontrolRemote1 = new Remote1FreeControl();
            m_freecontrolRemote2 = new Remote2FreeControl();

            m_serviceVideo.ConfirmationStarted += VideoService_ConfirmationStarted;
            m_serviceVideo.ConfirmationStopped += VideoService_ConfirmationStopped;
            m_serviceVideo.ConfirmationStreamReceived += VideoService_ConfirmationStreamReceived;
            m_serviceVideo.ConfirmationStreamDiscarded += VideoService_ConfirmationStreamDiscarded;
            m_serviceVideo.Remote1Started += VideoService_Remote1Started;
            m_serviceVideo.Remote1Stopped += VideoService_Remote1Stopped;
            m_serviceVideo.Remote2Started += VideoService_Remote2Started;
            m_serviceVideo.Remote2Stopped += VideoService_Remote2Stopped;

            m_serviceVideo.Remote1Changed += VideoService_Remote1Changed;
            m_serviceVideo.Remote2Changed += VideoService_Remote2Changed;
            
            // Ein VideoDevice ist verfügbar?
            if (m_serviceVideo.VideoManager != null)
            {
                // Wenn ein VideoDevice angeschlossen ist, Schema-Button hinzufügen
                m_barcontrolSchema = new SchemaBarControl(m_param, m_serviceVideo);
                // The schema button is added only when a video manager exists, since it reacts
                // only to that manager's DeviceAdded events.
                BarControls.Add(m_barcontrolSchema);
            }

            // The command bar is added whenever a service was found, with or without a video
            // manager.
            _videoCommandBar = new VideoCommandBarControl();
            BarControls.Add(_videoCommandBar);

            m_serviceVideo.VideoWindowAvailable = true;

            base.Start();
        }

#endregion

#region Callback Streaming-Questionnaire

        private delegate void StartedDelegate(Panel panel, string sText);
        private delegate void StoppedDelegate();

        private void VideoService_ConfirmationStarted(Panel panel, string sText)
        {
            if (m_freecontrolConfirmation == null)
            {
                return;
            }

                // The panel and text are wrapped in VideoEventArgs because the posted callback
                // takes a single object.
                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_ConfirmationStartedCallback, new VideoEventArgs(panel, sText));
        }

        private void VideoService_ConfirmationStartedCallback(object args)
        {
            Panel panel = null;
            String text = "";

            // Any other payload leaves panel null and the text empty.
            if (args is VideoEventArgs)
            {
                panel = (args as VideoEventArgs).Panel;
                text = (args as VideoEventArgs).Text;
            }


            // On the first start only, this hooks size tracking, pushes an initial size, attaches
            // the panel and shows the window. A repeated start while the window is shown only
            // updates Text.
            if (!FreeControls.Contains(m_freecontrolConfirmation))
            {
                m_freecontrolConfirmation.SizeChanged += FreeControlConfirmation_SizeChanged;

                // Example: a 320 x 256 control gives the service 304 x 240.
                m_serviceVideo.ConfirmationSize = new System.Drawing.Size
                (
                    m_freecontrolConfirmation.Width - 16,
                    m_freecontrolConfirmation.Height - 16
                );

                m_freecontrolConfirmation.CloseButton = true;
                m_freecontrolConfirmation.AddPanelVideo(panel);

                // The panel is attached before the window is added to FreeControls.
                FreeControls.Add(m_freecontrolConfirmation, PluginControlReason.UserRequest);
            }

            m_freecontrolConfirmation.Text = text;

            // The current size is pushed on every start, including repeats where the SizeChanged
            // handler was already hooked.
            FreeControlConfirmation_SizeChanged(null, EventArgs.Empty);
        }

        private void VideoService_ConfirmationStopped()
        {
            if (m_freecontrolConfirmation == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_ConfirmationStoppedCallback, new object[] {  });
        }

        private void VideoService_ConfirmationStoppedCallback(object args)
        {
            // A stop without a prior start, or a second stop, finds nothing in FreeControls and
            // does nothing.
            if (FreeControls.Contains(m_freecontrolConfirmation))
            {
                m_freecontrolConfirmation.CloseButton = true;

                // The handler is added only when the window is not yet shown and removed only when
                // it is. This keeps exactly one size handler attached while the window is
                // displayed.
                m_freecontrolConfirmation.SizeChanged -= FreeControlConfirmation_SizeChanged;

                // The control is cleared before removal so it no longer holds the video panel.
                m_freecontrolConfirmation.Clear();
                FreeControls.Remove(m_freecontrolConfirmation, PluginControlReason.UserRequest);
            }
        }

        #endregion

        #region Callback Remote1-Questionnaire

        private void VideoService_Remote1Started(Panel panel, string sText)
        {
            if (m_freecontrolRemote1 == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote1StartedCallback, new VideoEventArgs(panel, sText));
        }

        private void VideoService_Remote1StartedCallback(object args)
        {
            Panel panel = null;
            String text = "";

            if (args is VideoEventArgs)
            {
                panel = (args as VideoEventArgs).Panel;
                text = (args as VideoEventArgs).Text;
            }


            // Same flow as the confirmation start, except the window is added to FreeControls
            // before the panel is attached and no close button is set.
            if (!FreeControls.Contains(m_freecontrolRemote1))
            {
                m_freecontrolRemote1.SizeChanged += FreeControlRemote1_SizeChanged;

                m_serviceVideo.Remote1Size = new System.Drawing.Size
                (
                    m_freecontrolRemote1.Width - 16,
                    m_freecontrolRemote1.Height - 16
                );

                FreeControls.Add(m_freecontrolRemote1, PluginControlReason.UserRequest);
                    m_freecontrolRemote1.AddControl(panel);
            }

            m_freecontrolRemote1.Text = text;

            FreeControlRemote1_SizeChanged(null, EventArgs.Empty);
        }

        private void VideoService_Remote1Stopped()
        {
            if (m_freecontrolRemote1 == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote1StoppedCallback, new object[] {});
        }

        private void VideoService_Remote1StoppedCallback(object args)
        {
            if (FreeControls.Contains(m_freecontrolRemote1))
            {
                m_freecontrolRemote1.SizeChanged -= FreeControlRemote1_SizeChanged;

                m_freecontrolRemote1.Clear();
                FreeControls.Remove(m_freecontrolRemote1, PluginControlReason.UserRequest);
            }
        }

        private void VideoService_Remote1Changed(string sText)
        {
            if (m_freecontrolRemote1 == null)
            {
                return;
            }

                // Only the text changes, so the panel slot is null.
                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote1ChangedCallback, new VideoEventArgs(null, sText));
        }

        private void VideoService_Remote1ChangedCallback(object args)
        {
            String text = "";

            if (args is VideoEventArgs)
            {
                text = (args as VideoEventArgs).Text;
            }

            // Text for a window that is not shown is dropped, not kept for a later start.
            if (FreeControls.Contains(m_freecontrolRemote1))
            {
                m_freecontrolRemote1.Text = text;
            }
        }

        #endregion

        #region Callback Remote2-Questionnaire

        private void VideoService_Remote2Started(Panel panel, string sText)
        {
            if (m_freecontrolRemote2 == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote2StartedCallback, new VideoEventArgs(panel, sText));
        }

        private void VideoService_Remote2StartedCallback(object args)
        {
            Panel panel = null;
            String text = "";

            if (args is VideoEventArgs)
            {
                panel = (args as VideoEventArgs).Panel;
                text = (args as VideoEventArgs).Text;
            }

            // Mirrors the Remote1 start, using the second remote window and Remote2Size.
            if (!FreeControls.Contains(m_freecontrolRemote2))
            {
                m_freecontrolRemote2.SizeChanged += FreeControlRemote2_SizeChanged;

                m_serviceVideo.Remote2Size = new System.Drawing.Size
                (
                    m_freecontrolRemote2.Width - 16,
                    m_freecontrolRemote2.Height - 16
                );

                FreeControls.Add(m_freecontrolRemote2, PluginControlReason.UserRequest);
                    m_freecontrolRemote2.AddControl(panel);
            }

            m_freecontrolRemote2.Text = text;

            FreeControlRemote2_SizeChanged(null, EventArgs.Empty);
        }

        private void VideoService_Remote2Stopped()
        {
            if (m_freecontrolRemote2 == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote2StoppedCallback, new object[] { });
        }

        private void VideoService_Remote2StoppedCallback(object args)
        {
            // Mirrors the Remote1 stop, keeping the same one-handler rule for
            // FreeControlRemote2_SizeChanged.
            if (FreeControls.Contains(m_freecontrolRemote2))
            {
                m_freecontrolRemote2.SizeChanged -= FreeControlRemote2_SizeChanged;

                m_freecontrolRemote2.Clear();
                FreeControls.Remove(m_freecontrolRemote2, PluginControlReason.UserRequest);
            }
        }

        private void VideoService_Remote2Changed(string sText)
        {
            if (m_freecontrolRemote2 == null)
            {
                return;
            }

                // Only the text changes, so the panel slot is null, as in the Remote1 change
                // handler.
                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_Remote2ChangedCallback, new VideoEventArgs(null, sText));
        }

        private void VideoService_Remote2ChangedCallback(object args)
        {
            String text = "";

            if (args is VideoEventArgs)
            {
                text = (args as VideoEventArgs).Text;
            }
            
            // As with Remote1, text for a window that is not shown is dropped.
            if (FreeControls.Contains(m_freecontrolRemote2))
            {
                m_freecontrolRemote2.Text = text;
            }
        }

        #endregion

        #region Callback Streaming

        private void VideoService_ConfirmationStreamReceived()
        {
            if (m_freecontrolConfirmation == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_ConfirmationStreamReceivedCallback, new object[] {});
        }

        private void VideoService_ConfirmationStreamReceivedCallback(object args)
        {
            // Unlike the start and stop callbacks, this does not check FreeControls, so the online
            // state is set even while the window is not shown.
            m_freecontrolConfirmation.SetOnline(true);
        }

        private void VideoService_ConfirmationStreamDiscarded()
        {
            if (m_freecontrolConfirmation == null)
            {
                return;
            }

                Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_ConfirmationStreamDiscardedCallback, new object[] {  });
        }

        private void VideoService_ConfirmationStreamDiscardedCallback(object args)
        {
            // Like the received callback, this sets the offline state without checking whether the
            // window is shown.
            m_freecontrolConfirmation.SetOnline(false);
        }

        #endregion

        private void FreecontrolConfirmation_Removed(object sender, PluginControlReason ePluginControlReason)
        {
            if (m_serviceVideo == null)
            {
                return;
            }

            // If the service has no Preview command, the method returns and m_param is left
            // unchanged.
            Command commandPreview = m_serviceVideo.CommandManager.GetCommand("Preview");

            if (commandPreview == null)
            {
                return;
            }

            // Three cases. First, the app is running and preview is checked: the mode is set to
            // NONE and Enabled is stored false. Second, during shutdown with preview checked: the
            // mode is left alone and Enabled is stored true. Third, preview is unchecked: Enabled
            // is stored false.
            if (Siemens.OptiClient.Runtime.Application.ShutingDown == false && commandPreview.Checked == true)
            {
                m_serviceVideo.ChangeConfirmationMode(Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.NONE);
                m_param.Enabled = false;
            }
            else
            {
                m_param.Enabled = commandPreview.Checked;
            }
        }

        private void FreeControlConfirmation_SizeChanged(object sender, EventArgs e)
        {
            // No lower bound is applied, so a control under 16 pixels in either dimension yields a
            // negative value.
            m_serviceVideo.ConfirmationSize = new Size
            (
                m_freecontrolConfirmation.Width - 16,
                m_freecontrolConfirmation.Height - 16
            );
        }

        private void FreeControlRemote1_SizeChanged(object sender, EventArgs e)
        {
            // Same 16-pixel margin as the confirmation window, applied to Remote1Size.
            m_serviceVideo.Remote1Size = new Size
            (
                m_freecontrolRemote1.Width - 16,
                m_freecontrolRemote1.Height - 16
            );
        }

        private void FreeControlRemote2_SizeChanged(object sender, EventArgs e)
        {
            // Same 16-pixel margin, applied to Remote2Size.
            m_serviceVideo.Remote2Size = new Size
            (
                m_freecontrolRemote2.Width - 16,
                m_freecontrolRemote2.Height - 16
            );
        }
    }
}
