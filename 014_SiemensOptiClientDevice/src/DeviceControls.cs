/*
 * Adds the device user interface while a device service is present. On Start it looks up the
 * service and subscribes to the availability events of its forwards, actions, states and lines
 * managers. It then calls each handler once so the current state shows at once. The handlers post
 * their work to the application's synchronization context. There the forwards, features and lines
 * bars, the lines box and its menu entry are created on first need, then added or removed as
 * availability changes. Stopp saves whether the lines box was visible into the parameters, removes
 * the controls and disposes the box.
 */
using System;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Device.Features;
using Siemens.OptiClient.Device.Lines;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.Device.Forward;

namespace Siemens.OptiClient.Device
{
    [DeviceDescription]
    [Parameter(typeof(DeviceParameters))]
    public class DeviceControls : ControlsPlugin
    {
        #region Verwaltungsdateien

        /// <summary>
        /// Each control is created lazily by an availability handler and kept for reuse after
        /// removal, so it stays null until its manager first reports available.
        /// </summary>
        private ForwardBarControl m_barcontrolForward;
        private FeaturesBarControl m_barcontrolFeatures;
        private LinesBarControl m_barcontrolLines;
        private LinesBoxControl m_boxcontrolLines;
        private PluginMenuControl m_menucontrolLinesBoxControl;

        private DeviceService.DeviceService m_serviceDevice;

        /// <summary>
        /// The parameters given to the constructor supply each control's settings and receive the
        /// lines box visibility on Stopp.
        /// </summary>
        private DeviceParameters m_param;
        #endregion

        public DeviceControls(DeviceParameters param)
            : base(param)
        {
            m_param = param;
        }

        #region Control starten
        public override void Start()
        {
            if (Diagnostics.Trace.Active) Trace.WriteLine("Searching a provider with a device service");

            // If no provider offers the service, nothing is subscribed and no device control is
            // added; base.Start still runs.
            m_serviceDevice = PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;

            if (m_serviceDevice != null)
            {
                if (m_serviceDevice.ForwardsManager != null)
                {
                    m_serviceDevice.ForwardsManager.AvailableChanged += new EventHandler(ForwardsManager_AvailableChanged);
                    // A direct call on the starting thread with a null sender, so a manager that
                    // is already available gets its controls before any event fires.
                    ForwardsManager_AvailableChanged(null);
                }

                // Each manager present is subscribed; a device may have only one of them.
                if (m_serviceDevice.ActionsManager != null || m_serviceDevice.StatesManager != null)
                {
                    if (m_serviceDevice.ActionsManager != null) m_serviceDevice.ActionsManager.AvailableChanged += new EventHandler(ActionsManager_AvailableChanged);
                    if (m_serviceDevice.StatesManager != null) m_serviceDevice.StatesManager.AvailableChanged += new EventHandler(ActionsManager_AvailableChanged);
                    ActionsManager_AvailableChanged(null);
                }

                if (m_serviceDevice.LinesManager != null)
                {
                    m_serviceDevice.LinesManager.AvailableChanged += new EventHandler(LinesManager_AvailableChanged);
                    LinesManager_AvailableChanged(null);
                }
            }

            base.Start();
        }
        #endregion

        #region Control stoppen
        public override void Stopp()
        {
            #region Stoppe und entferne Objekte
            // The menu entry is created in the same branch as the box control, and this block
            // relies on it existing whenever the box does.
            if (m_boxcontrolLines != null)
            {
                // Status der boxcontrol auf die Parameter speichern
                m_param.LinesBoxcontrol.LineBoxControlVisible = m_menucontrolLinesBoxControl.Stopp();

                MenuControls.Remove(m_menucontrolLinesBoxControl);

                // The box is removed with the shutdown reason before it is disposed.
                BoxControls.Remove(m_boxcontrolLines, PluginControlReason.ApplicationShutdown);
                m_boxcontrolLines.Dispose();
            }

            if (m_barcontrolLines != null) BarControls.Remove(m_barcontrolLines);
            if (m_barcontrolForward != null) BarControls.Remove(m_barcontrolForward);
            if (m_barcontrolFeatures != null) BarControls.Remove(m_barcontrolFeatures);
            #endregion

            base.Stopp();
        }
        #endregion

        #region Command Manager Events
        private void ForwardsManager_AvailableChanged(object sender, EventArgs e)
        {
            // Posts the work to the application's synchronization context, so the control changes
            // run there whatever thread raised the event. The posted callback is the
            // single-argument overload below.
            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(ForwardsManager_AvailableChanged), null);
        }

        private void ForwardsManager_AvailableChanged(object sender)
        {

            // While available, the bar is created once and added on each call; while unavailable,
            // it is removed only if the collection still holds it.
            if (m_serviceDevice.ForwardsManager.Available)
            {
                // Die Weiterschaltung
                if (m_barcontrolForward == null)
                {
                    m_barcontrolForward = new ForwardBarControl(m_param.ForwardsBarcontrol, m_serviceDevice.ForwardsManager);
                }
                BarControls.Add(m_barcontrolForward);
            }
            else
            {
                if (m_barcontrolForward != null && BarControls.Contains(m_barcontrolForward))
                {
                    BarControls.Remove(m_barcontrolForward);
                }
            }
        }

        private void LinesManager_AvailableChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(LinesManager_AvailableChanged), null);
        }

        private void LinesManager_AvailableChanged(object sender)
        {
            if (m_serviceDevice.LinesManager.Available)
            {
                if (m_barcontrolLines == null)
                {
                    // The lines bar receives the whole parameter set, while the box control gets
                    // only its own section.
                    m_barcontrolLines = new LinesBarControl(m_param, m_serviceDevice);
                }
                BarControls.Add(m_barcontrolLines);

                if (m_boxcontrolLines == null)
                {
                    m_boxcontrolLines = new LinesBoxControl(m_param.LinesBoxcontrol, m_serviceDevice);
                }

                // The menu entry is created and started once; it is added back each time the
                // lines become available again.
                if (m_menucontrolLinesBoxControl == null)
                {
                    m_menucontrolLinesBoxControl = new PluginMenuControl();
                    m_menucontrolLinesBoxControl.Text = Siemens.Runtime.Lng.GetString("DeviceControls", "menucontrolLinesBoxControl.Text", "Leitungen");
                    m_menucontrolLinesBoxControl.Image = Resources.GetImage("lines_MainIcon22x22_02.png");
                    // The menu entry is handed the box control, the box collection and the
                    // visibility flag saved by the last Stopp.
                    m_menucontrolLinesBoxControl.Start(m_boxcontrolLines, BoxControls, m_param.LinesBoxcontrol.LineBoxControlVisible);
                }
                if (!MenuControls.Contains(m_menucontrolLinesBoxControl))
                {
                    MenuControls.Add(m_menucontrolLinesBoxControl);
                }
            }
            else
            {
                // Only the bar and the menu entry are withdrawn; the box control itself stays
                // created.
                if (m_barcontrolLines != null && BarControls.Contains(m_barcontrolLines))
                {
                    BarControls.Remove(m_barcontrolLines);
                }
                if (m_menucontrolLinesBoxControl != null && MenuControls.Contains(m_menucontrolLinesBoxControl))
                {
                    MenuControls.Remove(m_menucontrolLinesBoxControl);
                }
            }
        }

        private void ActionsManager_AvailableChanged(object sender, EventArgs e)
        {
            // Shared by the actions and states managers, so a change in either re-evaluates the
            // features bar.
            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(ActionsManager_AvailableChanged), null);
        }

        private void ActionsManager_AvailableChanged(object sender)
        {
            // The features bar is shown while either states or actions are available and removed
            // only when both are unavailable; a missing manager counts as unavailable.
            bool bAvailable = (m_serviceDevice.StatesManager != null && m_serviceDevice.StatesManager.Available)
                || (m_serviceDevice.ActionsManager != null && m_serviceDevice.ActionsManager.Available);
            if (bAvailable)
            {
                if (m_barcontrolFeatures == null)
                {
                    m_barcontrolFeatures = new FeaturesBarControl(m_param.FeaturesBarcontrol, m_serviceDevice);
                }
                if (!BarControls.Contains(m_barcontrolFeatures))
                {
                    BarControls.Add(m_barcontrolFeatures);
                }
            }

            // Removal needs the bar to exist and still be in the collection, so repeated
            // unavailable notifications do not remove it twice.
            if (!bAvailable && m_barcontrolFeatures != null && BarControls.Contains(m_barcontrolFeatures))
            {
                BarControls.Remove(m_barcontrolFeatures);
            }
        }
        #endregion
    }
}
