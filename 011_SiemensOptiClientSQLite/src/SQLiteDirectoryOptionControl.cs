/*
 * Keeps an editable list of SQLite directory service entries in an owner-drawn list box and writes
 * that list back to the shared provider parameters. The constructor fills the list from the
 * provider's SQLiteServices. The add, edit, remove, enable and disable handlers work only on the
 * list items, and ApplyChanges then replaces the provider's collection with the list contents. The
 * edit dialog receives the listed parameter object itself, not a copy. GetDirectoryServiceInfos
 * yields info only for entries whose serviceEnabled flag is set.
 */
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SQLite.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Runtime;
using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.SQLite
{
	///<summary>
    /// SQLiteDirectoryOptionControl
	///</summary>
	internal partial class SQLiteDirectoryOptionControl : OptionControl
	{
		/// <summary>
		/// Provider settings passed in by the caller; ApplyChanges overwrites their SQLiteServices
		/// collection with the list contents.
		/// </summary>
		private readonly SQLiteProviderParameters _providerParameters;

		public SQLiteDirectoryOptionControl(SQLiteProviderParameters providerParameters)
		{
			InitializeComponent();
			Text = Localization.OptionControlName;
			_providerParameters = providerParameters;
			// LoadDefaultDB runs before the items are copied, so whatever it changes in the
			// provider parameters shows up in the initial list.
			_providerParameters.LoadDefaultDB();

			// In the designer DesignMode is true, and the list stays empty.
			if (!DesignMode && _providerParameters != null)
			{
				listBoxDirectory.ValueMember = "Name";
				// The list holds the parameter objects themselves rather than strings, so every
				// handler below casts items back to SQLiteDirectoryServiceParameters.
				foreach (SQLiteDirectoryServiceParameters DBParams in _providerParameters.SQLiteServices)
				{
					listBoxDirectory.Items.Add(DBParams);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Each preset handler fills in a name and a database file before it opens the same
			// dialog that Add uses.
			Forms.MenuItem sametimeMenuItem = new Forms.MenuItem(Localization.ServiceName_Sametime, new EventHandler(
				addSametime));
			Forms.MenuItem outlookMenuItem = new Forms.MenuItem(Localization.ServiceName_Outlook, new EventHandler(
				addOutlook));
			buttonAdd.AddMenuItem(sametimeMenuItem);
			buttonAdd.AddMenuItem(outlookMenuItem);
		}

		///<summary>
		/// DisposeMethod
		///</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		///<summary>
		/// <see cref="OptionControl.ApplyChanges"/>
		///</summary> 
		public override void ApplyChanges()
		{
			// The collection is cleared and then rebuilt in list order, so removed entries drop
			// out and added ones appear; the list is sorted, so the stored order follows the
			// list's sorting.
			_providerParameters.SQLiteServices.Clear();
			foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.Items)
			{
				_providerParameters.SQLiteServices.Add(serviceParameters);
			}
			base.ApplyChanges();
		}

		///<summary>
		/// HasConfigNameMethod
		///</summary>
		public bool HasConfigName(string configName)
		{
			foreach (SQLiteDirectoryServiceParameters item in listBoxDirectory.Items)
			{
				// This is ordinal string equality, so names that differ only in case count as
				// different.
				if (configName == item.Name)
				{
					return true;
				}
			}

			return false;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			SQLiteDirectoryServiceParameters configurationParameters = new SQLiteDirectoryServiceParameters();
			SQLiteDirectoryConfigurationDialog dialog = new SQLiteDirectoryConfigurationDialog(configurationParameters,
				this, true);
			// The new object is added only on OK; on cancel it is discarded.
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				listBoxDirectory.Items.Add(configurationParameters);
				// The list allows multiple selection, and setting SelectedItem alone would keep
				// earlier selections, so clearing first leaves only the new entry selected.
				listBoxDirectory.SelectedItems.Clear();
				listBoxDirectory.SelectedItem = configurationParameters;
			}
		}

		private void addSametime(object sender, EventArgs e)
		{
			SQLiteDirectoryServiceParameters configurationParameters = new SQLiteDirectoryServiceParameters();
			configurationParameters.Name = Localization.ServiceName_Sametime;
			string installationDir = null;
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Siemens\\OpenScape"))
			{
				// If the key is missing, installationDir stays null.
				if (key != null)
					installationDir = (string)key.GetValue("optiClientAppPath");
			}
			// For "sametime" the result is Path.DataPath combined with "sametime.db3".
			configurationParameters.DB_File = getPath(installationDir, "sametime");
			SQLiteDirectoryConfigurationDialog dialog = new SQLiteDirectoryConfigurationDialog(configurationParameters,
				this, true);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				listBoxDirectory.Items.Add(configurationParameters);
				listBoxDirectory.SelectedItems.Clear();
				listBoxDirectory.SelectedItem = configurationParameters;
			}
		}

		/// <summary>
		/// Same steps as addSametime, with the Outlook name and "outlook.db3".
		/// </summary>
		private void addOutlook(object sender, EventArgs e)
		{
			SQLiteDirectoryServiceParameters configurationParameters = new SQLiteDirectoryServiceParameters();
			configurationParameters.Name = Localization.ServiceName_Outlook;
			string installationDir = null;
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Siemens\\OpenScape"))
			{
				if (key != null)
					installationDir = (string)key.GetValue("optiClientAppPath");
			}
			configurationParameters.DB_File = getPath(installationDir, "outlook");
			SQLiteDirectoryConfigurationDialog dialog = new SQLiteDirectoryConfigurationDialog(configurationParameters,
				this, true);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				listBoxDirectory.Items.Add(configurationParameters);
				listBoxDirectory.SelectedItems.Clear();
				listBoxDirectory.SelectedItem = configurationParameters;
			}
		}

		/// <summary>
		/// Builds the path from Path.DataPath plus file and the ".db3" extension; for file
		/// "outlook" the result is DataPath joined with "outlook.db3".
		/// </summary>
		public static string getPath(string pathName, string file)
		{
            string pathdir = Path.DataPath;
			string path = "";
			path = System.IO.Path.Combine(pathdir, file + ".db3");

			return path;
		}


		private void listBoxDirecotry_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Remove needs at least one selected entry, while Edit needs exactly one.
			buttonRemove.Enabled = listBoxDirectory.SelectedItems.Count > 0;
			buttonEdit.Enabled = listBoxDirectory.SelectedItems.Count == 1;
			buttonEnable.Enabled = false;
			buttonDisable.Enabled = false;
			// Enable turns on if any selected entry is disabled, and Disable if any is enabled;
			// each loop stops at the first match. For example, with one enabled and one disabled
			// entry selected, both buttons turn on. With nothing selected, both stay off.
			if (listBoxDirectory.SelectedItems.Count > 0)
			{
				foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.SelectedItems)
				{
					buttonDisable.Enabled = serviceParameters.serviceEnabled;
					if (buttonDisable.Enabled)
						break;
				}
				foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.SelectedItems)
				{
					buttonEnable.Enabled = !serviceParameters.serviceEnabled;
					if (buttonEnable.Enabled)
						break;
				}
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			int itemCount = listBoxDirectory.SelectedItems.Count;
			if (itemCount > 0)
			{
				// Button2 is the default, so pressing Enter answers No.
				if (MessageBox.Show(this, Localization.RemoveConfirmationMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// The selection is copied to an array first, because removing from Items
					// changes SelectedItems while it is being enumerated.
					SQLiteDirectoryServiceParameters[] array = new SQLiteDirectoryServiceParameters[itemCount];
					listBoxDirectory.SelectedItems.CopyTo(array, 0);
					foreach (SQLiteDirectoryServiceParameters serviceParameters in array)
					{
						listBoxDirectory.Items.Remove(serviceParameters);
					}
				}
			}
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			ListBox.SelectedObjectCollection objectCollection = listBoxDirectory.SelectedItems;
			if (objectCollection.Count == 1)
			{
				SQLiteDirectoryServiceParameters dbServiceParameters = (SQLiteDirectoryServiceParameters)objectCollection[0];
				SQLiteDirectoryConfigurationDialog dialog = new SQLiteDirectoryConfigurationDialog(dbServiceParameters,
					this, false);
				// The dialog result is not checked here.
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// This is a lazy iterator: the list is read when the result is enumerated, not when the
		/// method is called.
		/// </summary>
		internal IEnumerable<DirectoryServiceInfo> GetDirectoryServiceInfos()
		{
			foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.Items)
			{
				if (serviceParameters.serviceEnabled)
					yield return serviceParameters.GetDirectoryServiceInfo();
			}
		}

		private void listBoxDirecotry_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			// When the list is empty, Index is -1, and only the background and focus rectangle are
			// drawn.
			if (e.Index >= 0)
			{
				SQLiteDirectoryServiceParameters serviceParameters = (SQLiteDirectoryServiceParameters)listBoxDirectory.Items[e.Index];
				// The state icon is inset 1 pixel, and the text starts 20 pixels in so it sits
				// beside the icon.
				e.Graphics.DrawImageUnscaled(serviceParameters.serviceEnabled ? Resources.enabled : Resources.disabled, e.Bounds.Left + 1, e.Bounds.Top + 1);
				bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
				Color textColor = e.ForeColor;
				// Disabled entries get gray text unless selected, so selected rows keep the
				// highlight foreground color.
				if (!serviceParameters.serviceEnabled && !selected)
					textColor = SystemColors.GrayText;
				Rectangle rect = e.Bounds;
				Rectangle rectText = new Rectangle(rect.Left + 20, e.Bounds.Top, e.Bounds.Width - 20, e.Bounds.Height);
				StringFormat sf = StringFormat.GenericDefault;
				sf.LineAlignment |= StringAlignment.Center;
				using (Brush br = new SolidBrush(textColor))
				{
					e.Graphics.DrawString(serviceParameters.Name, e.Font, br, rectText, sf);
				}
			}
			e.DrawFocusRectangle();
		}

		private void listBoxDirecotry_DoubleClick(object sender, EventArgs e)
		{
			// Double-click reuses Edit, which does nothing unless exactly one entry is selected.
			buttonEdit_Click(null, null);
		}

		private void buttonEnable_Click(object sender, EventArgs e)
		{
			foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.SelectedItems)
			{
				serviceParameters.serviceEnabled = true;
			}
			// Changing the flags raises no selection event, so the handler is called directly to
			// refresh the Enable and Disable buttons. Invalidate then repaints the icons and text
			// colors.
			listBoxDirecotry_SelectedIndexChanged(null, null);
			if (listBoxDirectory.SelectedItems.Count > 0)
				listBoxDirectory.Invalidate();
		}

		private void buttonDisable_Click(object sender, EventArgs e)
		{
			foreach (SQLiteDirectoryServiceParameters serviceParameters in listBoxDirectory.SelectedItems)
			{
				serviceParameters.serviceEnabled = false;
			}
			// Mirrors buttonEnable_Click: the buttons are refreshed and the list redrawn after the
			// flags are cleared.
			listBoxDirecotry_SelectedIndexChanged(null, null);
			if (listBoxDirectory.SelectedItems.Count > 0)
				listBoxDirectory.Invalidate();
		}
	}
}
