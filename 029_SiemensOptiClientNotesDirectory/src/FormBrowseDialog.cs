/*
 * Lets the user pick a form from a Notes database shown as a tree. OnLoad disables the tree and OK
 * button and queues GetAllForms on the thread pool; that worker reads the form names through the
 * shared ConfigSession and then invokes ShowForms on the UI thread. ShowForms builds nodes through
 * AddFormNode, where separator-delimited names become nested folders, and preselects FormName.
 * Selecting a node strips any " | title" suffix, stores FormName and FormAlias, and enables OK
 * only for names found in the loaded dictionary. ServerName and DatabaseName have to be set before
 * the dialog loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Dalvoro.LotusNotes.Directory;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;
using Path = System.IO.Path;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.NotesDirectory
{
	public class FormBrowseDialog : Dialog
	{
		private Label label;
		private Treeview treeview;
		private Button button_ok;
		private Button button_Cancel;
		private IContainer components = new System.ComponentModel.Container();
		private string _serverName;
		private string _databaseName;
		private string _formName;
		private string _formAlias;
		private static string MessageCanNotGetFormNames = Lng.GetString("FormBrowseDialog", "error.CanNotGetFormNames", "Couldn't determine available forms for following reason:#{0}");
		/// <summary>
		/// Keys are form names and values are the text shown after " | " and returned as FormAlias;
		/// it stays null when loading fails, which makes ShowForms cancel the dialog.
		/// </summary>
		private Dictionary<string, string> _forms; // the form-filenames with their title
		private Hashtable _pathToNode = new Hashtable();

		public FormBrowseDialog()
		{
			InitializeComponent();
			Text = Lng.GetString("FormBrowseDialog", "FormBrowseDialog.caption", "Form Name");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// load images for the treeview
			ImageList imageList = new ImageList(components);
			imageList.ColorDepth = ColorDepth.Depth24Bit;
			imageList.TransparentColor = Color.Magenta;
			imageList.ImageSize = new Size(16, 16);
			imageList.Images.Add(ImageResource.GetImage("view_folder.bmp"));
			treeview.ImageList = imageList;

			// disable ui until view is loaded
			this.treeview.Enabled = false;
			// Tree and OK stay disabled until ShowForms runs, so nothing can be selected from a
			// half-built tree.
			this.button_ok.Enabled = false;
			this.Cursor = Cursors.WaitCursor;

			// load only the useful stuff in a background thread
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetAllForms));
		}

		private void GetAllForms(object o)
		{
			try
			{
				Session session = ConfigSession.Instance.GetSession();
				if(session != null)
				{
					using(Database database = Database.GetDatabase(_databaseName, _serverName))
					{
						_forms = database.GetAllFormNames();
					}
				}
			}
			catch (Exception e)
			{
                ExceptionReporter.ShowException(this, string.Format(MessageCanNotGetFormNames, e.Message));
			}

			try
			{
				// Invoke throws InvalidOperationException once the dialog's handle is gone; the
				// exception is swallowed only in that case, when the dialog was closed while
				// loading, and rethrown otherwise.
				this.Invoke(new MethodInvoker(ShowForms));
			}
			catch (InvalidOperationException)
			{
				// the dialog was closed while the forms were loading
				if (!IsDisposed && IsHandleCreated)
					throw;
			}
		}

		private void ShowForms()
		{
			if(this.InvokeRequired)
			{
				 this.Invoke(new MethodInvoker(ShowForms));
				 return;
			}

			// A null dictionary means the forms could not be read, so the dialog closes with
			// Cancel instead of showing an empty tree.
			if (_forms == null)
			{
				DialogResult = DialogResult.Cancel;
				Close();

				// just as fallback
				return;
			}

            ArrayList formNames = new ArrayList(_forms.Keys);
			formNames.Sort();

            treeview.Enabled = true;
            foreach (string path in formNames)
            {
                string name;
                string text = path;
                // Example: key "Memo" with value "Mail" becomes node text "Memo | Mail"; an empty
                // value leaves just "Memo".
                if (_forms.TryGetValue(path, out name) && name.Length > 0)
                {
                    text += " | " + name;
                }
                AddFormNode(text);
			}
			
			// select preset entry
			if (_formName != null && _formName.Length > 0)
			{
				SelectForm(_formName);
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Recursively creates one node per separator-delimited prefix and caches each in
		/// _pathToNode, so shared folders are added once; "Sub\Memo | Mail" first yields folder
		/// "Sub" (tag "Sub") and then child "Memo | Mail".
		/// </summary>
		private TreeNode AddFormNode(string path)
		{
			TreeNode node = _pathToNode[path] as TreeNode;
			if (node != null)
				return node;

			TreeNodeCollection nodes;
			string name;

			int index = path.LastIndexOf(Path.DirectorySeparatorChar);
			if (index > 0)
			{
				nodes = AddFormNode(path.Substring(0, index)).Nodes;
				name = path.Substring(index+1);
			}
			else
			{
				nodes = treeview.Nodes;
				name = path;
			}

			node = nodes.Add(name);
			node.Tag = path;
			// Preselects when the display text, without " | title", equals the preset form name.
			if(path == _formName || path.StartsWith(_formName + " | "))
				treeview.SelectedNode = node;
			_pathToNode.Add(path, node);

			return node;
		}

		/// <summary>
		/// Selects an existing form item given by its name (subfolder and filename are the same in notes)
		/// </summary>
		/// <param name="formName"></param>
		private void SelectForm(string formName)
		{
			// Only the parent folder is looked up; a name without a separator has an empty
			// directory and no node, so top-level forms are preselected by AddFormNode instead.
			TreeNode node = (TreeNode) _pathToNode[Path.GetDirectoryName(formName)];
			if(node == null) return;

			// expand the whole path
			for(TreeNode n = node; n != null; n = n.Parent)
			{
				n.Expand();
			}

			// select the filename under this path
			foreach(TreeNode childNode in node.Nodes)
			{
				string childName = (string) childNode.Tag;
				if (childName.Contains(" | "))
				{
					childName = childName.Substring(0, childName.IndexOf(" | "));
				}
				if (childName == formName)
				{
					treeview.SelectedNode = childNode;
				}
			}
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void treeview_AfterSelect(object sender, TreeViewEventArgs e)
		{
			string formName = (string) treeview.SelectedNode.Tag;

			if (formName.Contains(" | "))
			{
				formName = formName.Substring(0, formName.IndexOf(" | "));
			}

			_formName = formName;
            try { 
			    // The indexer throws KeyNotFoundException for folder nodes that are not forms
			    // themselves, which leaves OK disabled.
			    _formAlias = (string)_forms[_formName];
			    button_ok.Enabled = true;
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                button_ok.Enabled = false;
            }
		}

		private void treeview_DoubleClick(object sender, EventArgs e)
		{
			if(this.button_ok.Enabled)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Name of the server that should be browsed
		/// </summary>
		public string ServerName
		{
			get {return _serverName;}
			set {_serverName = value;}
		}

		/// <summary>
		/// Database name to scan for available form names
		/// </summary>
		public string DatabaseName
		{
			get {return _databaseName;}
			set {_databaseName = value;}
		}

		/// <summary>
		/// Name of the preselected or selected form (parentfolder/filename)
		/// </summary>
		public string FormName
		{
			get {return _formName;}
			set {_formName = value;}
		}

		/// <summary>
		/// Returns the alias of the selected form
		/// </summary>
		public string FormAlias
		{
			get {return _formAlias;}
			set {_formAlias = value;}
		}

		/// <summary>
		/// Disposing components also releases the ImageList created in OnLoad, since it was added
		/// to that container.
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
		/// OK gets no DialogResult here; button_ok_Click sets it.
		/// </summary>
		private void InitializeComponent()
		{
			this.label = new Label();
			this.treeview = new Treeview();
			this.button_ok = new Button();
			this.button_Cancel = new Button();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.label.Location = new Point(2, 2);
			this.label.Name = "label";
			this.label.Size = new Size(366, 35);
			this.label.TabIndex = 0;
			this.label.Text = "Select the desired form";
			// 
			// treeview
			// 
			this.treeview.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.treeview.FullRowSelect = true;
			this.treeview.HideSelection = false;
			this.treeview.Location = new Point(5, 40);
			this.treeview.Name = "treeview";
			this.treeview.Size = new Size(374, 325);
			this.treeview.TabIndex = 1;
			this.treeview.DoubleClick += new EventHandler(this.treeview_DoubleClick);
			this.treeview.AfterSelect += new TreeViewEventHandler(this.treeview_AfterSelect);
			// 
			// button_ok
			// 
			this.button_ok.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.button_ok.DragSize = new Size(4, 4);
			this.button_ok.Location = new Point(213, 341);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new Size(80, 24);
			this.button_ok.TabIndex = 2;
			this.button_ok.Text = "OK";
			this.button_ok.Click += new EventHandler(this.button_ok_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.button_Cancel.DragSize = new Size(4, 4);
			this.button_Cancel.Location = new Point(299, 341);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new Size(80, 24);
			this.button_Cancel.TabIndex = 3;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
			// 
			// FormBrowseDialog
			// 
			this.AcceptButton = this.button_ok;
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.CancelButton = this.button_Cancel;
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.treeview);
			this.Controls.Add(this.label);
			this.HelpContextId = 79720;
			this.Name = "FormBrowseDialog";
			this.Size = new Size(384, 370);
			this.ResumeLayout(false);
		}
	}
}
