/*
 * Shows the registered component items and service infos as a scrolling list of controls, filtered
 * by component-state and service-state flags. The constructor stores the filters, sets the title,
 * subscribes to four static ComponentInfoManager events and starts a one-shot timer; its tick does
 * the first fill and adds the service controls. Every manager event posts a refresh to the
 * application sync context, where matching ComponentItemControls are added and non-matching ones
 * removed. The dialog closes itself when an automatically shown report has no errors left or when
 * every list control has become invisible, and it unsubscribes from the manager while closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;

using Form = System.Windows.Forms.Form;

namespace Siemens.OptiClient.Common.ComponentInfo
{
    public class ComponentInfoDialog : Dialog
    {
        private ComponentItemsControl componentItems;
        private System.ComponentModel.IContainer components;
        private Siemens.OptiClient.Forms.Button buttonClose;
        private Siemens.OptiClient.Forms.Controllist controllistComponentInfos;

        private ComponentStates m_eComponentStatesFilter = ComponentStates.Ok | ComponentStates.Warning | ComponentStates.Error;
        private ServiceInfoState m_eServiceInfoComponentStatesFilter = ServiceInfoState.Ok | ServiceInfoState.Warning | ServiceInfoState.Error;

        /// <summary>
        /// When true, every refresh first checks ComponentInfoManager.Errors and closes the dialog
        /// as soon as that array is empty.
        /// </summary>
        private bool m_bIsAutomaticShown = false;

        private System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer();

        #region Constructors und Destructors
        
        public ComponentInfoDialog(ComponentStates eComponentStatesFilter, ServiceInfoState eServiceInfoState, bool bIsAutomaticShown)
        {
            m_eComponentStatesFilter = eComponentStatesFilter;
            m_eServiceInfoComponentStatesFilter = eServiceInfoState;
            m_bIsAutomaticShown = bIsAutomaticShown;
            InitializeComponent();
            // The title depends only on the Ok bit of the filter: a filter that includes Ok items
            // gets the status report text, and any other filter gets the error report text.
            if ((m_eComponentStatesFilter & ComponentStates.Ok) == ComponentStates.Ok)
            {
                this.Text = Lng.GetString(this.Name, "Info.Text", "Aktueller Statusbericht");
            }
            else
            {
                this.Text = Lng.GetString(this.Name, "Error.Text", "Aktueller Fehlerbericht");
            }
            // All four events go to one handler, and each raise causes a full refresh of the list;
            // ComponentInfoDialog_Closing removes them again.
            ComponentInfoManager.ComponentItemCountChanged += new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.ComponentItemStateChanged += new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.InfoItemCountChanged += new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.InfoItemChanged += new EventHandler(ComponentInfoManager_ComponentItemChanged);

            // The first fill runs about 100 ms later from a message-loop tick, after the
            // constructor has returned, not inside the constructor.
            m_tmr.Tick += new EventHandler(tmr_Tick);
            m_tmr.Interval = 100;
            m_tmr.Start();
        }

        private void tmr_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes the tick fire only once. The refresh then takes the same posted
            // path as the manager events, and the service controls are read only here, once per
            // dialog.
            m_tmr.Stop();
            ComponentInfoManager_ComponentItemChanged(null, new System.EventArgs());
            InitializeServiceInfo();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (componentItems != null)
                {
                    componentItems.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.buttonClose = new Siemens.OptiClient.Forms.Button();
            this.controllistComponentInfos = new Siemens.OptiClient.Forms.Controllist();
            this.SuspendLayout();
            this.buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonClose.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Normal;
            this.buttonClose.DragSize = new System.Drawing.Size(4, 4);
            this.buttonClose.Location = new System.Drawing.Point(344, 224);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 24);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Schließen";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.controllistComponentInfos.AutoScroll = true;
            this.controllistComponentInfos.AutoScrollMargin = new System.Drawing.Size(4, 4);
            this.controllistComponentInfos.ItemMoveable = false;
            this.controllistComponentInfos.ItemSelectable = false;
            this.controllistComponentInfos.Location = new System.Drawing.Point(8, 8);
            this.controllistComponentInfos.Name = "controllistComponentInfos";
            this.controllistComponentInfos.SelectedIndex = -1;
            this.controllistComponentInfos.Size = new System.Drawing.Size(416, 204);
            this.controllistComponentInfos.TabIndex = 2;
            this.controllistComponentInfos.ItemAdded += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.ControllistComponentInfos_ItemAdded);
            this.controllistComponentInfos.ItemRemoved += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.ControllistComponentInfos_ItemRemoved);
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.controllistComponentInfos);
            this.Controls.Add(this.buttonClose);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "ComponentInfoDialog";
            this.Size = new System.Drawing.Size(432, 256);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ComponentInfoDialog_Closing);
            this.ResumeLayout(false);
        }

        #region Eventhandler ...

        /// <summary>
        /// Every list item gets a VisibleChanged hook so that hiding items can close the dialog;
        /// ItemRemoved takes the hook off again.
        /// </summary>
        private void ControllistComponentInfos_ItemAdded(object sender, ControllistItemEventArgs e)
        {
            if (e.ControlItem != null)
            {
                e.ControlItem.VisibleChanged += new EventHandler(Control_VisibleChanged);
            }
        }

        private void ControllistComponentInfos_ItemRemoved(object sender, ControllistItemEventArgs e)
        {
            if (e.ControlItem != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in ItemAdded.
                e.ControlItem.VisibleChanged -= new EventHandler(Control_VisibleChanged);
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn sich eine Eigenschaft eines Controls 
        /// innerhalb der controllistComponentInfos eine Veränderung erfährt, in diesem Fall Visible
        /// </summary>
        /// <param name="sender">Das Control, dessen Eigenschaft sich verändert.</param>
        private void Control_VisibleChanged(object sender, System.EventArgs e)
        {
            // The count covers component and service controls alike; once the last visible one
            // hides, it is 0 and the dialog closes.
            if (GetComponentInfosControlsVisibleCount() <= 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Ermittelt die Anzahl der sichtbaren Controls in der Controllist.
        /// </summary>
        /// <returns>Die Anzahl wie viele Controls sichtbar sind.</returns>
        private int GetComponentInfosControlsVisibleCount()
        {
            int iVisibleCount = 0;
            foreach (Control ctrl in controllistComponentInfos.ControlItems)
            {
                if (ctrl.Visible)
                {
                    iVisibleCount++;
                }
            }
            return iVisibleCount;
        }

        private void InitializeServiceInfo()
        {
            Siemens.Platform.Services.ServiceManager servicemanager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(Siemens.Platform.Services.ServiceManager)) as Siemens.Platform.Services.ServiceManager;
            if (servicemanager == null)
            {
                return;
            }
            foreach (Service service in servicemanager.GetServices(typeof(IServiceInfo)))
            {
                IServiceInfo serviceinfo = service as IServiceInfo;
                if (serviceinfo != null)
                {
                    AddServiceInfo(serviceinfo.ServiceInfo);
                }
            }   
        }

        private void AddServiceInfo(ServiceInfo serviceInfo)
        {
            // Service controls are filtered by the ServiceInfoState flags, not by the
            // ComponentStates flags.
            controllistComponentInfos.AddItem(new ServiceInfoControl(serviceInfo, m_eServiceInfoComponentStatesFilter));            
        }
        
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void ComponentInfoManager_ComponentItemChanged(object sender, EventArgs e)
        {
            // Manager events may be raised on any thread. Post queues the refresh on the
            // application sync context without waiting, so the list is only changed there. Several
            // events in a row queue several full refreshes.
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(new SendOrPostCallback(ComponentInfoManager_ComponentItemChangedCallback), null);
        }

        private void ComponentInfoManager_ComponentItemChangedCallback(object args)
        {
            // An automatically shown report closes itself once no component reports an error,
            // before any list change is made.
            if (m_bIsAutomaticShown && ComponentInfoManager.Errors.Length == 0)
            {
                Close();
                return;
            }
            
            // Relocation of list controls is switched off for the batch of adds and removes below
            // and switched back on afterwards.
            controllistComponentInfos.AllowRelocateControls = false;

            foreach (ComponentItem componentitem in ComponentInfoManager.ComponentItems)
            {
                // An item matches when all bits of its state lie inside the filter. Example: with
                // filter Warning|Error, state Warning masks to Warning, which is equal, so it is
                // shown; state Ok masks to 0, which is not equal, so its control is removed. A
                // state with no bits set always matches.
                if ((componentitem.State & m_eComponentStatesFilter) == componentitem.State)
                {
                    // With false, RemoveIfIsIn only checks for presence, so a control is added
                    // only for an item that has none yet.
                    if (!RemoveIfIsIn(componentitem, false))
                    {
                        controllistComponentInfos.AddItem(new ComponentItemControl(componentitem, m_eComponentStatesFilter));
                    }
                }
                else
                {
                    RemoveIfIsIn(componentitem, true);
                }
            }
            controllistComponentInfos.AllowRelocateControls = true;
        }

        /// <summary>
        /// Returns whether the list already holds a ComponentItemControl for this exact item, and
        /// removes that control when bDoRemove is set.
        /// </summary>
        private bool RemoveIfIsIn(ComponentItem componentitem, bool bDoRemove)
        {
            // Only ComponentItemControls are compared, using == on the ComponentItem; service
            // controls fail the cast and are skipped. The loop returns at the first match, so at
            // most one control is removed per call.
            foreach (Control ctl in controllistComponentInfos.ControlItems)
            {
                ComponentItemControl componentitemControl = ctl as ComponentItemControl;
                if (componentitemControl != null && componentitem == componentitemControl.ComponentItem)
                {
                    if (bDoRemove)
                    {
                        controllistComponentInfos.RemoveItem(ctl);
                    }
                    return true;
                }
            }
            return false;
        }

        private void ComponentInfoDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Undoes the four subscriptions made in the constructor, so the static manager no
            // longer calls into this closing dialog.
            ComponentInfoManager.ComponentItemCountChanged -= new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.ComponentItemStateChanged -= new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.InfoItemCountChanged -= new EventHandler(ComponentInfoManager_ComponentItemChanged);
            ComponentInfoManager.InfoItemChanged -= new EventHandler(ComponentInfoManager_ComponentItemChanged);
        }

        #endregion
    }
}
