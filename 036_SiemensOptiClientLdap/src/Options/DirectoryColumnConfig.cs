/*
 * Dialog that maps each attribute of one LDAP directory to a display column name. The constructor
 * takes the directory's Columns dictionary and fills the list box with one ColumnPropertyDirectory
 * per key. Selecting an item shows its column name, and Accept stores the trimmed text in that
 * item only. OK then copies every item's column name back into the dictionary by attribute name
 * and closes, while Cancel closes without copying. Standard resets the directory's columns to
 * default values and reloads the list.
 */
namespace Siemens.OptiClient.Ldap.Options
{
	using System;
	using System.Windows.Forms;
	using Forms = Siemens.OptiClient.Forms;
	using Siemens.OptiClient.Serialization;
	using Siemens.OptiClient.Ldap.Param;
	using Siemens.Runtime;

	public partial class DirectoryColumnConfig : Siemens.OptiClient.Forms.Dialog
	{
		/// <summary>
		/// Pairs a fixed key with an editable value; ToString returns the key, so a list control
		/// holding it shows the key.
		/// </summary>
		private class ColumnItem
		{
			private string m_sKey;
			private string m_sValue;

			public ColumnItem(string sKey, string sValue)
			{
				m_sKey = sKey;
				m_sValue = sValue;
			}

			public string Key
			{
				get { return m_sKey; }
			}

			public string Value
			{
				get { return m_sValue; }
				set { m_sValue = value; }
			}

			public override string ToString()
			{
				return m_sKey;
			}
		}

		private static readonly string
		  l_sText = Lng.GetString("DirectoryColumnConfig", "Text", "Spaltenkonfiguration");

		private static readonly string
		  l_sMsgboxStandardConfirmation = Lng.GetString("DirectoryColumnConfig", "StandardConfirmation.Text", "Die Spaltenkonfiguration wird auf Standardwerte zurückgesetzt.");

		private Dictionary<string> m_directoryolumnProperties;
		private Param.Directory m_param;

		#region Properties

		public Dictionary<string> ColumnProperties
		{
			get { return m_directoryolumnProperties; }
			set { m_directoryolumnProperties = value; }
		}

		#endregion

		public DirectoryColumnConfig(Param.Directory param)
		{
			m_param = param;
			InitializeComponent();
			Text = l_sText;
			// buttonOk_Click writes into the object held here, and buttonStandard_Click replaces
			// it after the reset.
			m_directoryolumnProperties = m_param.Columns;
			ReadColumns();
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

		/// <summary>
		///   Listet die Spalten im Listbox auf.
		/// </summary>
		private void ReadColumns()
		{
			listboxColumn.Items.Clear();
			// Items follow the dictionary's key order; any earlier selection is lost because the
			// list is cleared first.
			foreach (string sAttributeName in m_directoryolumnProperties.Keys)
			{
				listboxColumn.Items.Add(new ColumnPropertyDirectory(sAttributeName, m_directoryolumnProperties[sAttributeName]));
			}
			listboxColumn.DisplayMember = "AttributeName";
			listboxColumn.ValueMember = "ColumnName";
		}

		private void buttonAccept_Click(object sender, EventArgs e)
		{
			ColumnPropertyDirectory SelectedColumn =
			  (ColumnPropertyDirectory)listboxColumn.SelectedItem;
			// Changes only the list item; the dictionary is not touched until OK copies all items
			// back.
			SelectedColumn.ColumnName = textboxColumnName.Text.Trim();
		}

		private void listboxColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listboxColumn.SelectedIndex > -1)
			{
				ColumnPropertyDirectory SelectedColumn =
				  (ColumnPropertyDirectory)listboxColumn.SelectedItem;

				textboxColumnName.Text = SelectedColumn.ColumnName;

				buttonAccept.Enabled = true;
			}
			else
			{
				textboxColumnName.Text = "";
				buttonAccept.Enabled = false;
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			for (int i = 0; i <= listboxColumn.Items.Count - 1; i++)
			{
				// Example: an item with AttributeName "mail" and ColumnName "E-Mail" sets the
				// entry under key "mail" to "E-Mail".
				m_directoryolumnProperties[((ColumnPropertyDirectory)listboxColumn.Items[i]).AttributeName] = ((ColumnPropertyDirectory)listboxColumn.Items[i]).ColumnName;
			}
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void buttonStandard_Click(object sender, EventArgs e)
		{
			// Cancel is the default button, so pressing Enter does not reset the columns.
			if (Siemens.OptiClient.Forms.MessageBox.Show(
			  l_sMsgboxStandardConfirmation,
			  MessageBoxButtons.OKCancel,
			  MessageBoxIcon.Warning,
			  MessageBoxDefaultButton.Button2)
			  == DialogResult.OK)
			{
				m_param.SetColumnsForLdap(true);
				// Read again after the reset, because SetColumnsForLdap may change what Columns
				// returns.
				m_directoryolumnProperties = m_param.Columns;
				ReadColumns();
				// ReadColumns cleared the list and its selection, so the editor is emptied and
				// Accept disabled to match.
				textboxColumnName.Text = "";
				buttonAccept.Enabled = false;
			}
		}
	}
}
