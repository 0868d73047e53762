/*
 * Builds a borderless, topmost popup menu that lists the forwards held by a forward manager, below
 * fixed items to add, manage and deactivate forwards. The constructor adds the fixed items first
 * and subscribes to the manager's add and remove events. It then replays each existing forward
 * through the add handler, so initial and later forwards share one path. A hashtable maps each
 * forward, or a string key for a fixed button, to its button. Its count sets the popup height and
 * its buttons' text widths set the width. Each forward button mirrors its forward's state and
 * invokes the forward when clicked.
 */
namespace Siemens.OptiClient.Device.Forward
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Siemens.OptiClient.Device.Params;
	using Siemens.OptiClient.DeviceService.Forwards;
	using Siemens.OptiClient.Forms;

	public class ForwardPopupForm : Siemens.Windows.Forms.Form
	{
		/// <summary>
		/// Hosts every menu item, fixed or per forward. It fills the form, and items are neither
		/// movable nor selectable.
		/// </summary>
		private Siemens.OptiClient.Forms.Controllist controlslistForward;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private Siemens.OptiClient.Device.Params.ForwardsBarcontrolParams m_param;
		private Siemens.OptiClient.DeviceService.Forwards.Manager m_forwardmanager;
		/// <summary>
		/// Keys are Forward objects for forward buttons and fixed strings for the three fixed
		/// buttons, and values are their buttons. The separator label is not stored, so it never
		/// counts toward the height computed in UpdateFormSize.
		/// </summary>
		private System.Collections.Hashtable m_colhtButtons = new System.Collections.Hashtable();

		public ForwardPopupForm(Siemens.OptiClient.Device.Params.ForwardsBarcontrolParams param, Siemens.OptiClient.DeviceService.Forwards.Manager forwardmanager)
		{
			InitializeComponent();
			m_param = param;
			m_forwardmanager = forwardmanager;
			BackColor = OptiClientSchema.MenuItemBackColor;
			// With no manager nothing is added, and the Load handler then sizes the empty form to
			// 28 pixels high.
			if (m_forwardmanager != null)
			{
				// Runs before the replay loop so the fixed items sit above every forward button in
				// the list.
				InitializeForwardsMenu();
				m_forwardmanager.ItemAdded +=new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemAdded);
				m_forwardmanager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemRemoved);
				// Replays the current forwards in the manager's sorted order with a null sender.
				// Forwards added later are appended at the end of the list.
				foreach (Siemens.OptiClient.Common.Commands.Command command in m_forwardmanager.ItemsSorted)
				{
					Siemens.OptiClient.DeviceService.Forwards.Forward forward = (Forward)command;
					ForwardManager_ItemAdded(null, new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs(forward.Id, forward));
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.controlslistForward = new Siemens.OptiClient.Forms.Controllist();
			this.SuspendLayout();
			// 
			// controlslistForward
			// 
			this.controlslistForward.AutoScroll = true;
			this.controlslistForward.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.controlslistForward.BackgroundType = Siemens.OptiClient.Forms.ControlListBackgroundTypes.Object;
			this.controlslistForward.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlslistForward.ItemMoveable = false;
			this.controlslistForward.ItemSelectable = false;
			this.controlslistForward.Location = new System.Drawing.Point(0, 0);
			this.controlslistForward.Name = "controlslistForward";
			this.controlslistForward.SelectedIndex = -1;
			this.controlslistForward.Size = new System.Drawing.Size(176, 28);
			this.controlslistForward.TabIndex = 0;
			this.controlslistForward.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.controlslistForward_HelpRequested);
			// 
			// ForwardPopupForm
			// 
			this.ClientSize = new System.Drawing.Size(176, 28);
			this.Controls.Add(this.controlslistForward);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ForwardPopupForm";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ForwardPopupForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Marshals to the UI thread with a synchronous Invoke, so the thread raising ItemAdded
		/// waits until the button exists. Values that are not Forward objects are ignored.
		/// </summary>
		private void ForwardManager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs e)
		{
			//Update GUI
			if (this.InvokeRequired)
			{
				this.Invoke(new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemAdded), new object[] { sender, e });
				return;
			}
			Siemens.OptiClient.DeviceService.Forwards.Forward forward = e.Value as Siemens.OptiClient.DeviceService.Forwards.Forward;
			if (forward == null)
			{
				return;
			}
			MenuButton menuitem = new MenuButton(forward);
			menuitem.TextAlign = ContentAlignment.MiddleLeft;
			menuitem.ImageAlign = ContentAlignment.MiddleLeft;
			menuitem.BackgroundType = ButtonBackgroundTypes.Color;
			menuitem.BackImage = OptiClientSchema.LoadImage("Forward_24x24");
			// Hashtable.Add throws on a key already present, so a second add event for the same
			// forward fails here, before any button reaches the list.
			m_colhtButtons.Add(forward, menuitem);
			// A failing AddItem is reported with the forward's text, but the button stays in the
			// map. It still counts toward the size and can still be removed later.
			try
			{
				controlslistForward.AddItem(menuitem);
			}
			catch (Exception ex)
			{
				Siemens.Diagnostics.Failure.DoException(ex, forward.ToString());
			}
			UpdateFormSize();
		}

		/// <summary>
		/// Looks the button up by the forward carried in the event. Forwards that are not mapped,
		/// or values that are not Forward objects, are ignored.
		/// </summary>
		private void ForwardManager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventArgs e)
		{
			//Update GUI
			if (this.InvokeRequired)
			{
				this.Invoke(new Siemens.Collections.Generic.DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemRemoved), new object[] { sender, e });
				return;
			}
			Siemens.OptiClient.DeviceService.Forwards.Forward forward = e.Value as Siemens.OptiClient.DeviceService.Forwards.Forward;
			if (forward == null)
			{
				return;
			}
			MenuButton menuitem = m_colhtButtons[forward] as MenuButton;
			if (menuitem == null)
			{
				return;
			}
			controlslistForward.RemoveItem(menuitem);
			m_colhtButtons.Remove(forward);
			UpdateFormSize();
		}

		private static readonly string l_sMenuitemAddText = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "menuitemAdd.Text", "Hinzufügen...");

		private static readonly string l_sMenuitemChgText = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "menuitemChg.Text", "Ändern...");

		private static readonly string l_sMenuitemDelText = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "menuitemDel.Text", "Entfernen");

		/// <summary>
		/// The height is 28 when the map is empty, otherwise 4 plus 24 per mapped button. For
		/// example, three fixed buttons and two forwards give 4 + 5 × 24 = 124. Each button's text
		/// width plus 24 for the image and 4 of margin can only raise the width, so the width never
		/// shrinks when entries are removed.
		/// </summary>
		private void UpdateFormSize()
		{
			if (m_colhtButtons.Count <= 0)
			{
				Height = 28;
			}
			else
			{
				Height = 4 + m_colhtButtons.Count * 24;
			}

			using (Graphics g = CreateGraphics())
			{
				foreach (DictionaryEntry de in m_colhtButtons)
				{
					// MenuButton derives from this type, so forward buttons are measured along
					// with the fixed ones.
					Siemens.OptiClient.Forms.Button button = de.Value as Siemens.OptiClient.Forms.Button;
					if (button != null)
					{
						SizeF sizeText = g.MeasureString(button.Text, controlslistForward.Font);
						Width = Math.Max(Width, (int)sizeText.Width + 24 + 4);
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the size once the form loads. This also covers a form built without a
		/// manager, where nothing else has sized it.
		/// </summary>
		private void ForwardPopupForm_Load(object sender, System.EventArgs e)
		{
			UpdateFormSize();
		}

		private void controlslistForward_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Shows the help context with id 0 and marks the request handled so it does not
			// propagate further.
			Siemens.Runtime.Htmlhelp.ShowContextIdHelp(0);
			hlpevent.Handled = true;		
		}


		/// <summary>
		/// Invokes each forward whose Checked flag is set and leaves unchecked forwards untouched.
		/// It returns early when there is no manager or the manager is empty.
		/// </summary>
		private void ButtonDeactivateAllForwards_Click(object sender, EventArgs e)
		{
			// Alle Forwards deaktivieren
			if (m_forwardmanager == null || m_forwardmanager.Items.Length == 0)
			{
				return;
			}
			foreach (Siemens.OptiClient.Common.Commands.Command command in m_forwardmanager.Items)
			{
				Forward forward = (Forward)command;
				if (forward.Checked)
				{
					forward.Invoke();
				}
			}
		}

		private void ButtonChgForward_Click(object sender, EventArgs e)
		{
			// Uses one shared dialog instance. It is shown modeless when hidden, otherwise only
			// raised to the front.
			ForwardManagerDialog dialog = ForwardManagerDialog.getInstance();
			if (!dialog.Visible)
			{
				dialog.Show();
			}
			else
			{
				dialog.BringToFront();
			}
		}

		private void ButtonAddForward_Click(object sender, EventArgs e)
		{
			if (m_forwardmanager == null)
			{
				return;
			}

			// Opens the add form modally. On OK it reads the selected mode and the text boxes
			// directly and passes the destination as typed and the text trimmed to AddRequest.
			ForwardAddForm frmForwardAdd = new ForwardAddForm(m_forwardmanager);

			if (frmForwardAdd.ShowDialog() == DialogResult.OK)
			{
				Siemens.OptiClient.DeviceService.Forwards.Mode mode = frmForwardAdd.comboboxType.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Mode;
				// Das Forward hinzufügen
				m_forwardmanager.AddRequest(mode.Id, frmForwardAdd.textboxDestination.Text, frmForwardAdd.textboxText.Text.Trim());
			}
		}

		/// <summary>
		/// Localized captions for the fixed items, with English fallbacks.
		/// </summary>
		private static readonly string l_sMainbarMenuItemAdd = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "MainbarMenuItemAddForward.Text", "Add Forward...");
		private static readonly string l_sMainbarMenuItemManage = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "MainbarMenuItemManageForward.Text", "Manage Forwardings...");
		private static readonly string l_sMainbarMenuItemDeactivateAll = Siemens.Runtime.Lng.GetString("ForwardPopupForm", "MainbarMenuItemDeactivateAllForwarding.Text", "Deactivate All Forwards");

		/// <summary>
		/// Adds the fixed items in this order: Add, Manage, a separator, then Deactivate all. Each
		/// button is enabled only when a manager exists, and the constructor calls this only in
		/// that case.
		/// </summary>
		private void InitializeForwardsMenu()
		{
			// Add forwardsitem
            Siemens.OptiClient.Forms.Button buttonAdd = new Siemens.OptiClient.Forms.Button(l_sMainbarMenuItemAdd);
			buttonAdd.TextAlign = ContentAlignment.MiddleLeft;
			buttonAdd.ImageAlign = ContentAlignment.MiddleLeft;
			buttonAdd.BackgroundType = ButtonBackgroundTypes.Color;
			buttonAdd.BackImage = OptiClientSchema.LoadImage("ForwardAdd_24x24_32");
			buttonAdd.Click += new EventHandler(ButtonAddForward_Click);
			buttonAdd.Enabled = !(m_forwardmanager == null);
			// The string key places the fixed button in the map, so it counts toward the popup
			// size alongside the forward buttons.
			m_colhtButtons.Add("buttonAddForward", buttonAdd);
			controlslistForward.AddItem(buttonAdd);

			// Manage forwards item
            Siemens.OptiClient.Forms.Button buttonManage = new Siemens.OptiClient.Forms.Button(l_sMainbarMenuItemManage);
			buttonManage.TextAlign = ContentAlignment.MiddleLeft;
			buttonManage.ImageAlign = ContentAlignment.MiddleLeft;
			buttonManage.BackgroundType = ButtonBackgroundTypes.Color;
			buttonManage.BackImage = OptiClientSchema.LoadImage("Forward.EditPencil");
			buttonManage.Click += new EventHandler(ButtonChgForward_Click);
			buttonManage.Enabled = !(m_forwardmanager == null);
			m_colhtButtons.Add("buttonChgForward", buttonManage);
			controlslistForward.AddItem(buttonManage);


			// Separator line
			Siemens.OptiClient.Forms.Label line = new Siemens.OptiClient.Forms.Label();
			// A one-pixel gray label that acts as a divider. It is added only to the list, not to
			// the map.
			line.Height = 1;
			line.BackColor = Color.DarkGray;
			controlslistForward.AddItem(line);

			// Deactivate all forwards item
            Siemens.OptiClient.Forms.Button buttonDeactivate = new Siemens.OptiClient.Forms.Button(l_sMainbarMenuItemDeactivateAll);
			buttonDeactivate.TextAlign = ContentAlignment.MiddleLeft;
			buttonDeactivate.ImageAlign = ContentAlignment.MiddleLeft;
			buttonDeactivate.BackgroundType = ButtonBackgroundTypes.Color;
			buttonDeactivate.BackImage = OptiClientSchema.LoadImage("Forward_Clear_en_24x24_32");
			buttonDeactivate.Click += new EventHandler(ButtonDeactivateAllForwards_Click);
			buttonDeactivate.Enabled = !(m_forwardmanager == null);
			m_colhtButtons.Add("buttonDeactivateAllForwards", buttonDeactivate);
			controlslistForward.AddItem(buttonDeactivate);

			UpdateFormSize();
		}
	}

	[Siemens.Runtime.LngTextAttribute(false)]
	internal class MenuButton : Siemens.OptiClient.Forms.Button
	{
		private Siemens.OptiClient.DeviceService.Forwards.Forward m_forward;

		/// <summary>
		/// Subscribes to four of the forward's change events and syncs once immediately, so the
		/// button shows the current state before any event fires.
		/// </summary>
		public MenuButton(Siemens.OptiClient.DeviceService.Forwards.Forward forward)
		{
			BackgroundType = ButtonBackgroundTypes.Shape;
			TextAlign = ContentAlignment.MiddleLeft;
			this.Click+=new EventHandler(MenuButton_Click);

			m_forward = forward;

			m_forward.CheckedChanged += new EventHandler(Forward_Changed);
			m_forward.EnabledChanged += new EventHandler(Forward_Changed);
			m_forward.TextChanged += new EventHandler(Forward_Changed);
			m_forward.TooltipTextChanged += new EventHandler(Forward_Changed);

			Forward_Changed(m_forward, new EventArgs());
		}

		public Siemens.OptiClient.DeviceService.Forwards.Forward Forward
		{
			get {return m_forward;}
		}


		/// <summary>
		/// A click runs the forward's own Invoke. The popup does nothing else in response.
		/// </summary>
		private void MenuButton_Click(object sender, EventArgs e)
		{
			m_forward.Invoke();
		}

		/// <summary>
		/// Uses asynchronous BeginInvoke, so the thread raising the forward's event does not wait
		/// for the UI update. It copies the Enabled, Checked, Text and TooltipText values.
		/// </summary>
		private void Forward_Changed(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new EventHandler(Forward_Changed), new object[] {sender, e});
				return;
			}
			Enabled = m_forward.Enabled;
			Checked = m_forward.Checked;
			Text = m_forward.Text;
			ToolTipText = m_forward.TooltipText;
		}
	}
}
