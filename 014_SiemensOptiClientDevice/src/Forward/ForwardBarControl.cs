/*
 * Builds a two-button bar control for call forwards. The left button shows whether any forward is
 * active, and clicking it invokes each active one; the right button toggles a popup form listing
 * the forwards. On its first Load the control subscribes to the manager's item and enabled events
 * and to each existing forward's CheckedChanged, so added or removed forwards keep the
 * subscriptions and the left button current. Forward_Changed recomputes the state from the whole
 * sorted list rather than from the sender. The popup helper is only created in OnLoad, so the
 * drop-down click depends on Load having run.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.DeviceService.Forwards;
    using Siemens.Runtime;
    using Siemens.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class ForwardBarControl : Siemens.OptiClient.Plugins.Controls.BarControl
    {
        /// <summary>
        /// Tooltips for the left button: the first is shown while at least one forward counts as
        /// active, and the second while none does.
        /// </summary>
        private static readonly string l_sButtonDeactivateTooltipText = Siemens.Runtime.Lng.GetString("ForwardBarControl", "buttonDeactivate.TooltipText", "Deaktiviert alle Anrufumleitungen.");
        private static readonly string l_sButtonDisabledTooltipText = Siemens.Runtime.Lng.GetString("ForwardBarControl", "buttonDisabled.TooltipText", "Zur Zeit sind keine Anrufumleitungen aktiv");
        private Siemens.OptiClient.Device.Params.ForwardsBarcontrolParams m_param;
        private Siemens.Windows.Forms.ShowPopupWindow m_showPopupWindow;
        private Siemens.OptiClient.Device.Forward.ForwardPopupForm m_popupformForward;
        private IContainer components;
        private Buttonex buttonForward;
        private Siemens.OptiClient.Forms.Button buttonDropDown;
        private System.Threading.SynchronizationContext m_context = new System.Threading.SynchronizationContext();
        private Siemens.OptiClient.DeviceService.Forwards.Manager m_forwardmanager;
        /// <summary>
        /// Guards the Load handler so the subscriptions are added only once, even if Load fires
        /// again.
        /// </summary>
        private bool _bLoad;

        public ForwardBarControl(Siemens.OptiClient.Device.Params.ForwardsBarcontrolParams param, Siemens.OptiClient.DeviceService.Forwards.Manager forwardmanager)
        {
            this.m_param = param;
            this.m_forwardmanager = forwardmanager;
            this.InitializeComponent();
            this.buttonDropDown.BackImage = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("ForwardSettings_down_24x24_32");
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.SetStyle(ControlStyles.Selectable, false);
            base.BackColor = Color.Transparent;
            // The popup form is created once here and reused for every drop-down. Dispose disposes
            // it.
            this.m_popupformForward = new Siemens.OptiClient.Device.Forward.ForwardPopupForm(this.m_param, this.m_forwardmanager);
            // Starts in the inactive look; Forward_Changed corrects this on Load.
            this.buttonForward.ToolTipText = l_sButtonDisabledTooltipText;
            this.buttonForward.BackImage = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("Forward_24x24");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_popupformForward.Dispose();
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void buttonDestinations_Click(object sender, EventArgs e)
        {
            this.m_showPopupWindow.HideOption = Siemens.Windows.Forms.ShowPopupWindow.HideOptions.PressSameKey | Siemens.Windows.Forms.ShowPopupWindow.HideOptions.ReleaseSameKey;
            // A click while the popup is shown closes it. Otherwise the popup opens anchored at
            // the button's left and bottom edges, converted to screen coordinates.
            if (this.m_showPopupWindow.IsShown)
            {
                this.m_showPopupWindow.Hide();
            }
            else
            {
                this.m_showPopupWindow.Show(this.buttonDropDown, base.PointToScreen(this.buttonDropDown.Location), this.m_popupformForward, base.PointToScreen(new Point(this.buttonDropDown.Left, this.buttonDropDown.Bottom)));
            }
        }

        private void buttonForward_Click(object sender, EventArgs e)
        {
            // Without a manager there is nothing to invoke, so the click does nothing.
            if (this.m_forwardmanager == null)
            {
                return;
            }
            foreach (Siemens.OptiClient.Common.Commands.Command command in this.m_forwardmanager.ItemsSorted)
            {
                Siemens.OptiClient.DeviceService.Forwards.Forward forward = (Siemens.OptiClient.DeviceService.Forwards.Forward)command;
                // A forward counts as active when it is checked and its mode is not "unavail" in
                // any casing; Forward_Changed uses the same test. Example: a checked forward with
                // mode "UNAVAIL" is skipped, and a checked one with any other mode is invoked.
                if (forward.Checked && (forward.Mode.ToLowerInvariant() != "unavail"))
                {
                    forward.Invoke();
                }
            }
        }

        private void ForwardBarControl_Load(object sender, EventArgs e)
        {
            if (!this._bLoad)
            {
                this._bLoad = true;
                this.m_context = new System.Windows.Forms.WindowsFormsSynchronizationContext();
                this.m_forwardmanager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(this.ForwardManager_ItemAdded);
                this.m_forwardmanager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(this.ForwardManager_ItemRemoved);
                this.m_forwardmanager.EnabledChanged += new EventHandler(this.ForwardManager_EnabledChanged);
                // Calls the handler directly so the drop-down's enabled state is set before any
                // change event arrives. The handler ignores its null arguments.
                this.ForwardManager_EnabledChanged(null, null);
                // Only the forwards present now are subscribed here; forwards added later are
                // picked up by ForwardManager_ItemAdded.
                foreach (Siemens.OptiClient.Common.Commands.Command command in this.m_forwardmanager.ItemsSorted)
                {
                    Siemens.OptiClient.DeviceService.Forwards.Forward forward = (Siemens.OptiClient.DeviceService.Forwards.Forward)command;
                    forward.CheckedChanged += new EventHandler(this.Forward_Changed);
                }
                // Sets the left button's initial state once all subscriptions are in place.
                this.Forward_Changed(null, EventArgs.Empty);
            }
        }

        private void ForwardManager_EnabledChanged(object sender, EventArgs e)
        {
            this.buttonDropDown.Enabled = this.m_forwardmanager.Enabled;
        }

        private void ForwardManager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs e)
        {
            // Subscribes the new forward and then refreshes, since an added checked forward can
            // make the button active.
            e.Value.CheckedChanged += new EventHandler(this.Forward_Changed);
            this.Forward_Changed(e.Value, EventArgs.Empty);
        }

        private void ForwardManager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs e)
        {
            // Unsubscribes first so the removed forward no longer drives updates, then recomputes
            // the state from the manager's current list.
            e.Value.CheckedChanged -= new EventHandler(this.Forward_Changed);
            this.Forward_Changed(e.Value, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The popup helper needs the containing form, which is looked up here at load time.
            this.m_showPopupWindow = new Siemens.Windows.Forms.ShowPopupWindow(base.FindForm());
            base.OnLoad(e);
        }

        private void Forward_Changed(object sender, EventArgs e)
        {
            Siemens.OptiClient.DeviceService.Forwards.Forward forward;
            // Re-posts itself to the UI thread when called from another thread, then returns.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.Forward_Changed), sender, e);
            }
            else
            {
                // Resets to inactive and then scans the list. The first active forward sets the
                // checked state and the deactivate tooltip and ends the loop. With no forwards, or
                // none active, the button stays unchecked with the disabled tooltip.
                this.buttonForward.Checked = false;
                this.buttonForward.ToolTipText = l_sButtonDisabledTooltipText;
                foreach (Siemens.OptiClient.Common.Commands.Command command in this.m_forwardmanager.ItemsSorted)
                {
                    forward = (Siemens.OptiClient.DeviceService.Forwards.Forward)command;
                    if (forward.Checked && (forward.Mode.ToLowerInvariant() != "unavail"))
                    {
                        this.buttonForward.Checked = true;
                        this.buttonForward.ToolTipText = l_sButtonDeactivateTooltipText;
                        break;
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForwardBarControl));
            this.buttonDropDown = new Siemens.OptiClient.Forms.Button();
            this.buttonForward = new Buttonex();
            this.SuspendLayout();
            // 
            // buttonDropDown
            // 
            this.buttonDropDown.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonDropDown.BackImage")));
            this.buttonDropDown.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDropDown.Location = new System.Drawing.Point(26, 2);
            this.buttonDropDown.Name = "buttonDropDown";
            this.buttonDropDown.Size = new System.Drawing.Size(26, 26);
            this.buttonDropDown.TabIndex = 1;
            this.buttonDropDown.TabStop = false;
            this.buttonDropDown.ToolTipText = "Öffnet die eingerichteten Anrufumleitungen";
            this.buttonDropDown.Click += new System.EventHandler(this.buttonDestinations_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonForward.BackImage")));
            this.buttonForward.DragSize = new System.Drawing.Size(4, 4);
            this.buttonForward.Location = new System.Drawing.Point(0, 2);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(26, 26);
            this.buttonForward.TabIndex = 0;
            this.buttonForward.TabStop = false;
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // ForwardBarControl
            // 
            this.Controls.Add(this.buttonForward);
            this.Controls.Add(this.buttonDropDown);
            this.HelpContextId = 44320;
            this.KeyInputBehavior = Siemens.OptiClient.Plugins.Controls.KeyInputBehavior.KeyDown;
            this.MainBarOrder = -95;
            this.Name = "ForwardBarControl";
            this.Size = new System.Drawing.Size(52, 28);
            this.Load += new System.EventHandler(this.ForwardBarControl_Load);
            this.ResumeLayout(false);

        }
    }
}
