/*
 * Lists the forward commands of the device service's forwards manager in a single dialog.
 * getInstance builds it on that manager when none exists or the last one is disposed; the
 * constructor lays out the list and buttons, subscribes to the manager's ItemAdded and ItemRemoved
 * and fills the list. The buttons open ForwardAddForm or ForwardChgForm and pass the chosen mode
 * id, destination and trimmed text to AddRequest or ChangeRequest, or pass the selection to
 * DeleteRequest. The list is never edited directly: it is refilled whenever the manager reports an
 * item added or removed, on the UI thread. Dispose detaches from the manager.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Siemens.OptiClient.Plugins;
    using Siemens.Runtime;

    /// <summary>
    /// Lists the forwards of the device service and adds, changes and deletes them through its
    /// forwards manager. One dialog is open at a time; getInstance returns it.
    /// </summary>
    internal class ForwardManagerDialog : Siemens.OptiClient.Forms.Dialog
    {
        private static readonly string l_sText = Lng.GetString("ForwardManagerDialog", "Text", "Anrufumleitungen verwalten");
        private static readonly string l_sButtonAddText = Lng.GetString("ForwardManagerDialog", "buttonAdd.Text", "Hinzufügen...");
        private static readonly string l_sButtonChgText = Lng.GetString("ForwardManagerDialog", "buttonChg.Text", "Ändern...");
        private static readonly string l_sButtonDelText = Lng.GetString("ForwardManagerDialog", "buttonDel.Text", "Entfernen");
        private static readonly string l_sButtonCloseText = Lng.GetString("ForwardManagerDialog", "buttonClose.Text", "Schließen");

        /// <summary>
        /// Holds the last dialog built; getInstance replaces it once disposed.
        /// </summary>
        private static ForwardManagerDialog s_instance;

        private Siemens.OptiClient.DeviceService.Forwards.Manager m_forwardManager;
        private ListBox listboxForwards;

        /// <summary>
        /// The open dialog, else a new one on the forwards manager of the device service.
        /// </summary>
        public static ForwardManagerDialog getInstance()
        {
            // A disposed form cannot be shown again, so a new one is built then.
            if (s_instance == null || s_instance.IsDisposed)
            {
                // With no DeviceService registered, service is null and reading ForwardsManager
                // throws NullReferenceException.
                DeviceService.DeviceService service = PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;
                s_instance = new ForwardManagerDialog(service.ForwardsManager);
            }
            return s_instance;
        }

        /// <summary>
        /// Private, so dialogs are built only through getInstance.
        /// </summary>
        private ForwardManagerDialog(Siemens.OptiClient.DeviceService.Forwards.Manager forwardManager)
        {
            m_forwardManager = forwardManager;
            Text = l_sText;
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
            HelpContextId = 44320;
            ClientSize = new Size(372, 184);

            listboxForwards = new ListBox();
            listboxForwards.Location = new Point(8, 8);
            listboxForwards.Size = new Size(260, 168);
            // Each item shows its command's Text.
            listboxForwards.DisplayMember = "Text";
            // A double-click acts as the Change button; on no selection it does nothing.
            listboxForwards.DoubleClick += new EventHandler(buttonChg_Click);
            Controls.Add(listboxForwards);

            AddButton(l_sButtonAddText, 8, buttonAdd_Click);
            AddButton(l_sButtonChgText, 40, buttonChg_Click);
            AddButton(l_sButtonDelText, 72, buttonDel_Click);
            // As CancelButton, the Close button also answers the Escape key.
            CancelButton = AddButton(l_sButtonCloseText, 152, buttonClose_Click);

            // Both events lead to a full refill of the list.
            m_forwardManager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemChanged);
            m_forwardManager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemChanged);
            FillList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this the manager's events would keep the disposed dialog referenced and
                // call FillList on it.
                m_forwardManager.ItemAdded -= new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemChanged);
                m_forwardManager.ItemRemoved -= new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks buttons in one column at x 276, each 88 by 24; the button is returned so the
        /// caller can make it the CancelButton.
        /// </summary>
        private Siemens.OptiClient.Forms.Button AddButton(string sText, int iTop, EventHandler click)
        {
            Siemens.OptiClient.Forms.Button button = new Siemens.OptiClient.Forms.Button(sText);
            button.Location = new Point(276, iTop);
            button.Size = new Size(88, 24);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Lists the forwards again, keeping the selected one selected.
        /// </summary>
        private void FillList()
        {
            // The selection is kept only if the same command object is listed again; after a
            // change the forward is a new command, so the selection is lost.
            object selected = listboxForwards.SelectedItem;
            listboxForwards.Items.Clear();
            foreach (Siemens.OptiClient.Common.Commands.Command command in m_forwardManager.ItemsSorted)
            {
                listboxForwards.Items.Add(command);
            }
            if (selected != null && listboxForwards.Items.Contains(selected))
            {
                listboxForwards.SelectedItem = selected;
            }
        }

        private void ForwardManager_ItemChanged(object sender, Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs e)
        {
            // The manager may raise its events on another thread; BeginInvoke queues FillList on
            // the UI thread without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(FillList));
                return;
            }
            FillList();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // On any result but OK nothing is requested.
            ForwardAddForm form = new ForwardAddForm(m_forwardManager);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Siemens.OptiClient.DeviceService.Forwards.Mode mode = form.comboboxType.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Mode;
                // mode.Id goes to AddRequest as the mode; with SipForwardsManager it must be a
                // name Enum.Parse finds there. Only the text is trimmed.
                m_forwardManager.AddRequest(mode.Id, form.textboxDestination.Text, form.textboxText.Text.Trim());
            }
        }

        /// <summary>
        /// Opens the change dialog on the selected forward's type, destination and text.
        /// </summary>
        private void buttonChg_Click(object sender, EventArgs e)
        {
            // Without a selected forward there is nothing to change.
            Siemens.OptiClient.DeviceService.Forwards.Forward forward = listboxForwards.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Forward;
            if (forward == null)
            {
                return;
            }
            ForwardChgForm form = new ForwardChgForm(m_forwardManager);
            // Preselects the mode whose Id equals the forward's mode; if none matches, no type is
            // selected.
            foreach (Siemens.OptiClient.DeviceService.Forwards.Mode mode in form.comboboxType.Items)
            {
                if (mode.Id == forward.Mode)
                {
                    form.comboboxType.SelectedItem = mode;
                }
            }
            form.textboxDestination.Text = forward.Destination;
            form.textboxText.Text = forward.UserText;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Siemens.OptiClient.DeviceService.Forwards.Mode mode = form.comboboxType.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Mode;
                // ChangeRequest replaces the forward and keeps its on or off state; the list
                // follows through ItemRemoved and ItemAdded.
                m_forwardManager.ChangeRequest(forward, mode.Id, form.textboxDestination.Text, form.textboxText.Text.Trim());
            }
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.DeviceService.Forwards.Forward forward = listboxForwards.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Forward;
            if (forward != null)
            {
                // Deleted at once; the list drops it when the manager raises ItemRemoved.
                m_forwardManager.DeleteRequest(forward);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
