using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Serialization;
using Siemens.Runtime;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The option dialog: one tree of the option pages of the given parameters. OK (and Apply in
	/// runtime mode) validates the enabled pages, applies them and writes their parameters.
	/// </summary>
	public class OptionDialog : Form
	{
		private TreeView m_tree = new TreeView();
		private Panel m_panel = new Panel();
		private Button m_buttonOk = new Button();
		private Button m_buttonCancel = new Button();
		private Button m_buttonApply = new Button();
		private Dictionary<OptionControl, Parameter> m_pages = new Dictionary<OptionControl, Parameter>();

		/// <summary>
		/// Creates the pages of <paramref name="parameters"/>; each learns the switch before it
		/// loads and is enabled as its enabled mode allows (<paramref name="bRuntime"/>: the client
		/// runs).
		/// </summary>
		public OptionDialog(Parameter[] parameters, OptionDialogMode mode, bool bRuntime, OptionSwitch currentSwitch)
		{
			Text = Lng.GetString("OptionDialog", "Text", "Options");
			Size = new Size(760, 560);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			m_tree.Dock = DockStyle.Left;
			m_tree.Width = 220;
			m_tree.HideSelection = false;
			m_tree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
			m_panel.Dock = DockStyle.Fill;
			m_panel.AutoScroll = true;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 36;
			m_buttonApply.Text = Lng.GetString("OptionDialog", "buttonApply.Text", "&Apply");
			m_buttonApply.Visible = mode == OptionDialogMode.Runtime;
			m_buttonApply.Click += delegate { ApplyChanges(); };
			m_buttonCancel.Text = Lng.GetString("OptionDialog", "buttonCancel.Text", "Cancel");
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			// A modeless dialog closes only when asked to.
			m_buttonCancel.Click += delegate { Close(); };
			m_buttonOk.Text = Lng.GetString("OptionDialog", "buttonOk.Text", "OK");
			m_buttonOk.Click += delegate
			{
				if (ApplyChanges())
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			};
			buttons.Controls.AddRange(new Control[] { m_buttonApply, m_buttonCancel, m_buttonOk });
			Controls.Add(m_panel);
			Controls.Add(m_tree);
			Controls.Add(buttons);
			AcceptButton = m_buttonOk;
			CancelButton = m_buttonCancel;

			System.Collections.Generic.List<OptionControl> pages = new System.Collections.Generic.List<OptionControl>();
			foreach (Parameter parameter in parameters)
			{
				foreach (OptionControl page in parameter.CreateOptionControls())
				{
					if (page.VisibleMode == VisibleModes.Hidden)
					{
						page.Dispose();
						continue;
					}
					page.CurrentSwitch = currentSwitch;
					page.Enabled = page.EnabledMode != EnabledModes.Disabled && page.EnabledMode != EnabledModes.Uninstalled
						&& !(bRuntime && page.EnabledMode == EnabledModes.DisableOnRuntime);
					page.Visible = false;
					m_pages[page] = parameter;
					pages.Add(page);
				}
			}
			pages.Sort(delegate(OptionControl a, OptionControl b) { return a.SettingsPosition.Priority.CompareTo(b.SettingsPosition.Priority); });
			foreach (OptionControl page in pages)
			{
				TreeNodeCollection nodes = m_tree.Nodes;
				if (page.SettingsPosition.ParentId != "")
				{
					TreeNode[] parents = m_tree.Nodes.Find(page.SettingsPosition.ParentId, true);
					nodes = parents.Length > 0 ? parents[0].Nodes
						: m_tree.Nodes.Add(page.SettingsPosition.ParentId, Lng.GetString("OptionDialog", page.SettingsPosition.ParentId, page.SettingsPosition.ParentId)).Nodes;
				}
				TreeNode node = nodes.Add(page.SettingsPosition.Id, page.Text == "" ? page.SettingsPosition.Id : page.Text);
				node.Tag = page;
				page.Dock = DockStyle.Fill;
				m_panel.Controls.Add(page);
			}
			m_tree.ExpandAll();
		}

		/// <summary>
		/// Opens the page of that type, or of that type name; the first page if none matches.
		/// </summary>
		public void SelectPage(Type typeOptionControl, string sTypeName)
		{
			TreeNode first = null;
			foreach (TreeNode node in AllNodes(m_tree.Nodes))
			{
				OptionControl page = node.Tag as OptionControl;
				if (page == null)
					continue;
				if (first == null)
					first = node;
				if (page.GetType() == typeOptionControl || page.GetType().FullName == sTypeName || page.GetType().Name == sTypeName)
				{
					m_tree.SelectedNode = node;
					return;
				}
			}
			m_tree.SelectedNode = first;
		}

		/// <summary>
		/// Validates the enabled pages and, when none objects, applies them and writes their
		/// parameters; false (after showing the errors) if a page objected.
		/// </summary>
		public bool ApplyChanges()
		{
			ValidateInformation validateInformation = new ValidateInformation();
			foreach (OptionControl page in m_pages.Keys)
				if (page.Enabled)
					page.ValidateChanges(validateInformation);
			if (validateInformation.Cancel)
			{
				Forms.MessageBox.Show(this, string.Join(Environment.NewLine, validateInformation.GetErrorMessages()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			System.Collections.Generic.List<Parameter> changed = new System.Collections.Generic.List<Parameter>();
			foreach (KeyValuePair<OptionControl, Parameter> page in m_pages)
			{
				if (!page.Key.Enabled)
					continue;
				page.Key.ApplyChanges();
				if (!changed.Contains(page.Value))
					changed.Add(page.Value);
			}
			foreach (Parameter parameter in changed)
				parameter.Write();
			return true;
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			foreach (OptionControl page in m_pages.Keys)
				page.Visible = page == e.Node.Tag;
		}

		private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in AllNodes(node.Nodes))
					yield return child;
			}
		}
	}
}
