/*
 * Edits three appSettings entries of an application's .config XML file, with the keys ConfigPath,
 * DataPath and ScriptPath. The constructor finds the file, loads it into one XmlDocument, makes
 * sure the configuration and appSettings elements exist, and keeps the matching add nodes in
 * fields while filling the checkboxes and text boxes. Each checkbox handler turns its browse
 * button on or off, and each browse button fills its text box from a folder dialog. OK then adds,
 * updates or removes each entry through those cached nodes, saves the document back to the same
 * file and closes the form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using Microsoft.VisualBasic;

namespace Siemens.OptiClient.Config
{
public class PathForm : System.Windows.Forms.Form
{

	/// <summary>
	/// Holds the whole config document; the node fields below point into it, so edits made through
	/// them are what Save writes.
	/// </summary>
	private System.Xml.XmlDocument m_domConfig = new System.Xml.XmlDocument();
	/// <summary>
	/// The same path is used both to load and to save.
	/// </summary>
	private string m_sFile;
	private XmlNode m_nodRoot;
	private XmlNode m_nodAppSettings;
	/// <summary>
	/// Stays null when no ConfigPath entry exists; buttonOk_Click uses null to choose between
	/// creating a new add element and updating this one.
	/// </summary>
	private XmlNode m_nodConfig;
	private XmlNode m_nodData;
	private XmlNode m_nodScript;

	public PathForm(string sExeName)
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();

		// Locate Config File
		Assembly asmbly = Assembly.GetEntryAssembly();
		// GetEntryAssembly can return null, for example when the process was not started from a
		// managed executable, so the executing assembly is used instead.
		if (asmbly == null)
		{
			asmbly = Assembly.GetExecutingAssembly();
		}
		if (sExeName == null)
		{
			// The full path of the assembly file gets ".config" appended, so Tool.exe becomes
			// Tool.exe.config.
			m_sFile = (new FileInfo(asmbly.Location).FullName + ".config");
		}
		else
		{
			// The given name is used as it is, so the caller must pass the executable's file name
			// including its extension.
			m_sFile = (sExeName + ".config");
		}

		// Load Config File
		m_domConfig.XmlResolver = null;
		// With XmlResolver cleared, no external entities or DTDs are fetched. If the load fails,
		// the document stays empty and the steps below build the required elements; OK is then
		// disabled for an existing file, so it is not overwritten.
		try
		{
			m_domConfig.Load(m_sFile);
		}
		catch (Exception ex)
		{
			// If the file is missing, OK stays enabled and Save later creates the file.
			buttonOk.Enabled = !File.Exists(m_sFile);
		}

		// Find AppSettings Section, Create If Needed
		m_nodRoot = m_domConfig.SelectSingleNode("configuration");
		if (m_nodRoot == null)
		{
			m_nodRoot = m_domConfig.AppendChild(m_domConfig.CreateElement("configuration"));
		}
		m_nodAppSettings = m_nodRoot.SelectSingleNode("appSettings");
		if (m_nodAppSettings == null)
		{
			m_nodAppSettings = m_nodRoot.AppendChild(m_domConfig.CreateElement("appSettings"));
		}

		// Update Display
		for (int i2 = 0;i2 <= (m_nodAppSettings.ChildNodes.Count - 1);i2++)
		{
			XmlNode nodChild = m_nodAppSettings.ChildNodes[i2];
			// Only add children are examined. If a key appears twice, the later node replaces the
			// earlier one in the field, and the earlier one is left unchanged on save.
			if (nodChild.Name == "add")
			{
				XmlAttributeCollection nodAttrs = nodChild.Attributes;
				if (nodAttrs.GetNamedItem("key") != null && nodAttrs.GetNamedItem("key").Value == "ConfigPath")
				{
					m_nodConfig = nodChild;
					// Setting Checked raises CheckedChanged, which enables the browse button and
					// changes the text box colour.
					checkboxConfig.Checked = true;
					textboxConfig.Text = m_nodConfig.Attributes.GetNamedItem("value").Value;
				}
				if (nodAttrs.GetNamedItem("key") != null && nodAttrs.GetNamedItem("key").Value == "DataPath")
				{
					m_nodData = nodChild;
					checkboxData.Checked = true;
					textboxData.Text = m_nodData.Attributes.GetNamedItem("value").Value;
				}
				if (nodAttrs.GetNamedItem("key") != null && nodAttrs.GetNamedItem("key").Value == "ScriptPath")
				{
					m_nodScript = nodChild;
					checkboxScript.Checked = true;
					textboxScript.Text = m_nodScript.Attributes.GetNamedItem("value").Value;
				}
			}
		}
	}


	#region "Windows Form Designer generated code"

	internal Button buttonOk;
	internal Button buttonCancel;
	internal CheckBox checkboxConfig;
	internal Button buttonConfig;
	internal Button buttonData;
	internal CheckBox checkboxData;
	internal Label labelConfig;
	internal Label labelData;
	internal Panel panelData;
	internal TextBox textboxData;
	internal Panel panelConfig;
	internal TextBox textboxConfig;
	internal Panel Panel1;
	internal TextBox textboxScript;
	internal Label labelScript;
	internal CheckBox checkboxScript;
	internal Button buttonScript;
	/// <summary>
	/// Layout built by the designer. Only the checkboxes, OK and Cancel start enabled, and the text
	/// boxes and their panels are never enabled, so paths change only through the browse buttons.
	/// </summary>
	[DebuggerStepThrough()]private void InitializeComponent()
	{
		this.buttonConfig = new Button();
		this.buttonData = new Button();
		this.buttonOk = new Button();
		this.buttonCancel = new Button();
		this.checkboxConfig = new CheckBox();
		this.checkboxData = new CheckBox();
		this.labelConfig = new Label();
		this.labelData = new Label();
		this.panelData = new Panel();
		this.textboxData = new TextBox();
		this.panelConfig = new Panel();
		this.textboxConfig = new TextBox();
		this.Panel1 = new Panel();
		this.textboxScript = new TextBox();
		this.labelScript = new Label();
		this.checkboxScript = new CheckBox();
		this.buttonScript = new Button();
		this.panelData.SuspendLayout();
		this.panelConfig.SuspendLayout();
		this.Panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonConfig
		// 
		this.buttonConfig.Enabled = false;
		this.buttonConfig.Location = new System.Drawing.Point(480, 32);
		this.buttonConfig.Name = "buttonConfig";
		this.buttonConfig.Size = new System.Drawing.Size(24, 20);
		this.buttonConfig.TabIndex = 2;
		this.buttonConfig.Text = "...";
		this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);
		// 
		// buttonData
		// 
		this.buttonData.Enabled = false;
		this.buttonData.Location = new System.Drawing.Point(480, 96);
		this.buttonData.Name = "buttonData";
		this.buttonData.Size = new System.Drawing.Size(24, 20);
		this.buttonData.TabIndex = 5;
		this.buttonData.Text = "...";
		this.buttonData.Click += new System.EventHandler(this.buttonData_Click);
		// 
		// buttonOk
		// 
		this.buttonOk.Location = new System.Drawing.Point(328, 192);
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.Size = new System.Drawing.Size(80, 24);
		this.buttonOk.TabIndex = 9;
		this.buttonOk.Text = "OK";
		this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
		// 
		// buttonCancel
		// 
		this.buttonCancel.Location = new System.Drawing.Point(424, 192);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(80, 24);
		this.buttonCancel.TabIndex = 10;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
		// 
		// checkboxConfig
		// 
		this.checkboxConfig.Location = new System.Drawing.Point(8, 8);
		this.checkboxConfig.Name = "checkboxConfig";
		this.checkboxConfig.Size = new System.Drawing.Size(496, 20);
		this.checkboxConfig.TabIndex = 0;
		this.checkboxConfig.Text = "Change default config folder";
		this.checkboxConfig.CheckedChanged += new System.EventHandler(this.checkboxConfig_CheckedChanged);
		// 
		// checkboxData
		// 
		this.checkboxData.Location = new System.Drawing.Point(8, 72);
		this.checkboxData.Name = "checkboxData";
		this.checkboxData.Size = new System.Drawing.Size(496, 20);
		this.checkboxData.TabIndex = 3;
		this.checkboxData.Text = "Change default data folder";
		this.checkboxData.CheckedChanged += new System.EventHandler(this.checkboxData_CheckedChanged);
		// 
		// labelConfig
		// 
		this.labelConfig.Enabled = false;
		this.labelConfig.Location = new System.Drawing.Point(8, 32);
		this.labelConfig.Name = "labelConfig";
		this.labelConfig.Size = new System.Drawing.Size(72, 20);
		this.labelConfig.TabIndex = 1;
		this.labelConfig.Text = "Config folder:";
		this.labelConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// labelData
		// 
		this.labelData.Enabled = false;
		this.labelData.Location = new System.Drawing.Point(8, 96);
		this.labelData.Name = "labelData";
		this.labelData.Size = new System.Drawing.Size(72, 20);
		this.labelData.TabIndex = 4;
		this.labelData.Text = "Data folder:";
		this.labelData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// panelData
		// 
		this.panelData.Controls.Add(this.textboxData);
		this.panelData.Enabled = false;
		this.panelData.Location = new System.Drawing.Point(80, 96);
		this.panelData.Name = "panelData";
		this.panelData.Size = new System.Drawing.Size(400, 20);
		this.panelData.TabIndex = 6;
		// 
		// textboxData
		// 
		this.textboxData.BackColor = System.Drawing.SystemColors.Control;
		this.textboxData.Enabled = false;
		this.textboxData.Location = new System.Drawing.Point(0, 0);
		this.textboxData.Name = "textboxData";
		this.textboxData.Size = new System.Drawing.Size(400, 20);
		this.textboxData.TabIndex = 0;
		// 
		// panelConfig
		// 
		this.panelConfig.Controls.Add(this.textboxConfig);
		this.panelConfig.Enabled = false;
		this.panelConfig.Location = new System.Drawing.Point(80, 32);
		this.panelConfig.Name = "panelConfig";
		this.panelConfig.Size = new System.Drawing.Size(400, 20);
		this.panelConfig.TabIndex = 2;
		// 
		// textboxConfig
		// 
		this.textboxConfig.BackColor = System.Drawing.SystemColors.Control;
		this.textboxConfig.Enabled = false;
		this.textboxConfig.Location = new System.Drawing.Point(0, 0);
		this.textboxConfig.Name = "textboxConfig";
		this.textboxConfig.Size = new System.Drawing.Size(400, 20);
		this.textboxConfig.TabIndex = 0;
		// 
		// Panel1
		// 
		this.Panel1.Controls.Add(this.textboxScript);
		this.Panel1.Enabled = false;
		this.Panel1.Location = new System.Drawing.Point(80, 160);
		this.Panel1.Name = "Panel1";
		this.Panel1.Size = new System.Drawing.Size(400, 20);
		this.Panel1.TabIndex = 12;
		// 
		// textboxScript
		// 
		this.textboxScript.BackColor = System.Drawing.SystemColors.Control;
		this.textboxScript.Enabled = false;
		this.textboxScript.Location = new System.Drawing.Point(0, 0);
		this.textboxScript.Name = "textboxScript";
		this.textboxScript.Size = new System.Drawing.Size(400, 20);
		this.textboxScript.TabIndex = 0;
		// 
		// labelScript
		// 
		this.labelScript.Enabled = false;
		this.labelScript.Location = new System.Drawing.Point(8, 160);
		this.labelScript.Name = "labelScript";
		this.labelScript.Size = new System.Drawing.Size(72, 20);
		this.labelScript.TabIndex = 7;
		this.labelScript.Text = "Script folder:";
		this.labelScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// checkboxScript
		// 
		this.checkboxScript.Location = new System.Drawing.Point(8, 136);
		this.checkboxScript.Name = "checkboxScript";
		this.checkboxScript.Size = new System.Drawing.Size(496, 20);
		this.checkboxScript.TabIndex = 6;
		this.checkboxScript.Text = "Change default script folder";
		this.checkboxScript.CheckedChanged += new System.EventHandler(this.checkboxScript_CheckedChanged);
		// 
		// buttonScript
		// 
		this.buttonScript.Enabled = false;
		this.buttonScript.Location = new System.Drawing.Point(480, 160);
		this.buttonScript.Name = "buttonScript";
		this.buttonScript.Size = new System.Drawing.Size(24, 20);
		this.buttonScript.TabIndex = 8;
		this.buttonScript.Text = "...";
		this.buttonScript.Click += new System.EventHandler(this.buttonScript_Click);

		// 
		// PathForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(512, 224);
		this.Controls.Add(this.Panel1);
		this.Controls.Add(this.labelScript);
		this.Controls.Add(this.checkboxScript);
		this.Controls.Add(this.buttonScript);
		this.Controls.Add(this.panelConfig);
		this.Controls.Add(this.panelData);
		this.Controls.Add(this.labelData);
		this.Controls.Add(this.labelConfig);
		this.Controls.Add(this.checkboxData);
		this.Controls.Add(this.checkboxConfig);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOk);
		this.Controls.Add(this.buttonData);
		this.Controls.Add(this.buttonConfig);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "PathForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Settings-Folders-Tool";
		this.panelData.ResumeLayout(false);
		this.panelData.PerformLayout();
		this.panelConfig.ResumeLayout(false);
		this.panelConfig.PerformLayout();
		this.Panel1.ResumeLayout(false);
		this.Panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion

	/// <summary>
	/// Handles each key in the same way: the trimmed text counts only while its box is checked. A
	/// non-empty path creates or overwrites the entry, while an empty or unchecked path removes any
	/// existing entry. For example, unchecking Data when a DataPath entry exists deletes it. Other
	/// appSettings entries are not touched.
	/// </summary>
	private void buttonOk_Click(object sender, System.EventArgs e)
	{
		// Update Config
		string sPath = "";
		if (checkboxConfig.Checked == true)
		{
			sPath = textboxConfig.Text.Trim();
		}
		if (sPath.Length > 0)
		{
			if (m_nodConfig == null)
			{
				// The new element is appended at the end of appSettings, with key written before
				// value.
				m_nodConfig = m_nodAppSettings.AppendChild(m_domConfig.CreateElement("add"));
				XmlAttribute nodAttr;
				nodAttr = m_domConfig.CreateAttribute("key");
				nodAttr.Value = "ConfigPath";
				m_nodConfig.Attributes.Append(nodAttr);
				nodAttr = m_domConfig.CreateAttribute("value");
				nodAttr.Value = sPath;
				m_nodConfig.Attributes.Append(nodAttr);
			}
			else
			{
				m_nodConfig.Attributes.GetNamedItem("value").Value = sPath;
			}
		}
		else
		{
			if (m_nodConfig != null)
			{
				m_nodAppSettings.RemoveChild(m_nodConfig);
			}
		}

		// Update Data
		sPath = "";
		if (checkboxData.Checked == true)
		{
			sPath = textboxData.Text.Trim();
		}
		if (sPath.Length > 0)
		{
			if (m_nodData == null)
			{
				m_nodData = m_nodAppSettings.AppendChild(m_domConfig.CreateElement("add"));
				XmlAttribute nodAttr;
				nodAttr = m_domConfig.CreateAttribute("key");
				nodAttr.Value = "DataPath";
				m_nodData.Attributes.Append(nodAttr);
				nodAttr = m_domConfig.CreateAttribute("value");
				nodAttr.Value = sPath;
				m_nodData.Attributes.Append(nodAttr);
			}
			else
			{
				m_nodData.Attributes.GetNamedItem("value").Value = sPath;
			}
		}
		else
		{
			if (m_nodData != null)
			{
				m_nodAppSettings.RemoveChild(m_nodData);
			}
		}

		// Update Script
		sPath = "";
		if (checkboxScript.Checked == true)
		{
			sPath = textboxScript.Text.Trim();
		}
		if (sPath.Length > 0)
		{
			if (m_nodScript == null)
			{
				m_nodScript = m_nodAppSettings.AppendChild(m_domConfig.CreateElement("add"));
				XmlAttribute nodAttr;
				nodAttr = m_domConfig.CreateAttribute("key");
				nodAttr.Value = "ScriptPath";
				m_nodScript.Attributes.Append(nodAttr);
				nodAttr = m_domConfig.CreateAttribute("value");
				nodAttr.Value = sPath;
				m_nodScript.Attributes.Append(nodAttr);
			}
			else
			{
				m_nodScript.Attributes.GetNamedItem("value").Value = sPath;
			}
		}
		else
		{
			if (m_nodScript != null)
			{
				m_nodAppSettings.RemoveChild(m_nodScript);
			}
		}

		// If Save throws, the exception leaves this handler and Close is never reached.
		m_domConfig.Save(m_sFile);

		Close();
	}

	private void buttonCancel_Click(object sender, System.EventArgs e)
	{
		// Closes without saving; changes made to the in-memory document are dropped.
		Close();
	}

	private void buttonConfig_Click(object sender, System.EventArgs e)
	{
		// The dialog opens at the current text; only an OK result copies the chosen folder back,
		// and cancelling leaves the text unchanged.
		FolderBrowserDialog dlg = new FolderBrowserDialog();
		dlg.RootFolder = Environment.SpecialFolder.Desktop;
		dlg.Description = "Config folder";
		dlg.SelectedPath = textboxConfig.Text;
		if (dlg.ShowDialog() == DialogResult.OK)
		{
			textboxConfig.Text = dlg.SelectedPath;
		}
	}

	private void buttonData_Click(object sender, System.EventArgs e)
	{
		FolderBrowserDialog dlg = new FolderBrowserDialog();
		dlg.RootFolder = Environment.SpecialFolder.Desktop;
		dlg.Description = "Data folder";
		dlg.SelectedPath = textboxData.Text;
		if (dlg.ShowDialog() == DialogResult.OK)
		{
			textboxData.Text = dlg.SelectedPath;
		}
	}

	private void buttonScript_Click(object sender, System.EventArgs e)
	{
		FolderBrowserDialog dlg = new FolderBrowserDialog();
		dlg.RootFolder = Environment.SpecialFolder.Desktop;
		dlg.Description = "Script folder";
		dlg.SelectedPath = textboxScript.Text;
		if (dlg.ShowDialog() == DialogResult.OK)
		{
			textboxScript.Text = dlg.SelectedPath;
		}
	}

	/// <summary>
	/// Only the label, the browse button and the text box colour follow the checkbox. The checked
	/// state is read again in buttonOk_Click, where it decides whether the entry is kept.
	/// </summary>
	private void checkboxConfig_CheckedChanged(object sender, System.EventArgs e)
	{
		labelConfig.Enabled = checkboxConfig.Checked;
		textboxConfig.BackColor = checkboxConfig.Checked ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control;
		buttonConfig.Enabled = checkboxConfig.Checked;
	}

	private void checkboxData_CheckedChanged(object sender, System.EventArgs e)
	{
		labelData.Enabled = checkboxData.Checked;
		textboxData.BackColor = checkboxData.Checked ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control;
		buttonData.Enabled = checkboxData.Checked;
	}

	private void checkboxScript_CheckedChanged(object sender, System.EventArgs e)
	{
		labelScript.Enabled = checkboxScript.Checked;
		textboxScript.BackColor = checkboxScript.Checked ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control;
		buttonScript.Enabled = checkboxScript.Checked;
	}
}
}
