using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;
using Path = System.IO.Path;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// Shows the Notes folders of ServerName as a tree. A folder's databases are read the first
	/// time it is expanded. DatabaseName returns the file path from the selected node's Tag.
	/// </summary>
	internal class DatabaseBrowseDialog : Dialog
	{
		private Button _buttonCancel;
		private Button _buttonOk;
		private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
		private string _serverName;
		private string _databaseName;
		private Label _label;
		private Treeview _treeView;
		private static string MessageCouldNotGetDatabases = Lng.GetString("DatabaseBrowseDialog", "error.CannotGetDatabases", "Couldn't determine available databases for following reason:#{0}");
		/// <summary>
		/// A random GUID used as placeholder child text, so it cannot equal a real folder or
		/// database name. The placeholder makes a folder expandable before its contents are loaded.
		/// </summary>
		private static string _dummy = Guid.NewGuid().ToString();
		private Hashtable _pathToNode = new Hashtable();

		public DatabaseBrowseDialog()
		{
			InitializeComponent();
			Text = Lng.GetString("DatabaseBrowseDialog", "DatabaseBrowseDialog.caption", "Database");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this._buttonCancel = new Button();
			this._buttonOk = new Button();
			this._label = new Label();
			this._treeView = new Treeview();
			this.SuspendLayout();
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._buttonCancel.DialogResult = DialogResult.Cancel;
			this._buttonCancel.DragSize = new Size(4, 4);
			this._buttonCancel.Location = new Point(299, 341);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new Size(80, 24);
			this._buttonCancel.TabIndex = 3;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.Click += new EventHandler(this._buttonCancel_Click);
			// 
			// _buttonOk
			// 
			this._buttonOk.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._buttonOk.DragSize = new Size(4, 4);
			this._buttonOk.Enabled = false;
			this._buttonOk.Location = new Point(213, 341);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new Size(80, 24);
			this._buttonOk.TabIndex = 2;
			this._buttonOk.Text = "OK";
			this._buttonOk.Click += new EventHandler(this._buttonOk_Click);
			// 
			// _label
			// 
			this._label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this._label.Location = new Point(2, 2);
			this._label.Name = "_label";
			this._label.Size = new Size(362, 35);
			this._label.TabIndex = 0;
			this._label.Text = "Select the desired database";
			// 
			// _treeView
			// 
			this._treeView.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right))));
			this._treeView.FullRowSelect = true;
			this._treeView.HideSelection = false;
			this._treeView.Location = new Point(5, 40);
			this._treeView.Name = "_treeView";
			this._treeView.Size = new Size(374, 325);
			this._treeView.TabIndex = 1;
			this._treeView.BeforeExpand += new TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
			this._treeView.DoubleClick += new EventHandler(this.treeView1_DoubleClick);
			this._treeView.BeforeCollapse += new TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
			this._treeView.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// DatabaseBrowseDialog
			// 
			this.AcceptButton = this._buttonOk;
			this.CancelButton = this._buttonCancel;
			this.Controls.Add(this._label);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._buttonOk);
			this.Controls.Add(this._treeView);
			this.HelpContextId = 79730;
			this.Name = "DatabaseBrowseDialog";
			this.Size = new Size(384, 370);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Called when the window is open and the server name is set
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			ImageList imageList = new ImageList(components);
			imageList.ColorDepth = ColorDepth.Depth24Bit;
			imageList.TransparentColor = Color.Magenta;
			imageList.ImageSize = new Size(16, 16);
			// The insertion order sets the image indexes used below: 0 closed folder, 1 open
			// folder, 2 database. Index 2 is also what marks a node as selectable.
			imageList.Images.Add(ImageResource.GetImage("folder_closed.bmp"));
			imageList.Images.Add(ImageResource.GetImage("folder_open.bmp"));
			imageList.Images.Add(ImageResource.GetImage("notes.png"));
			_treeView.ImageList = imageList;

			try
			{
				// insert database-paths
				// notes always needs a preceding '\' for path
				string[] dbFilePaths = ConfigSession.Instance.GetDatabasePaths(_serverName);
				// Each path also creates all of its parent folders. Empty entries are skipped.
				foreach(string path in dbFilePaths)
				{
					if(path.Length > 0) AddPathNode(path);
				}
				// An empty path lists the databases that sit at top level.
				AddDatabaseNodes(_treeView.Nodes, string.Empty);

				// manage preselection
				if (!string.IsNullOrEmpty(_databaseName))
					SelectDatabase(_databaseName);
			}
			catch(Exception ex)
			{
				// If loading fails, the user sees the error and the dialog closes as cancelled.
				ExceptionReporter.ShowException(this, string.Format(MessageCouldNotGetDatabases, ex.Message));
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Walks thru path expands and then selects the given path.
		/// It does nothing if the given database name could not be found within this Treeview.
		/// </summary>
		/// <param name="databaseName"></param>
		private void SelectDatabase(string databaseName)
		{
			// extract directory and expand all upward (towards the root node '\')
			string directoryPath = Path.GetDirectoryName(databaseName);

			// A name without a folder part, such as "names.nsf", gives an empty directory, and the
			// match is then searched among the top-level nodes.
			TreeNodeCollection nodes;
			if (directoryPath.Length > 0)
			{
				// find the node the directory of the database-name and select it as the only child of the root-node
				TreeNode node = (TreeNode) _pathToNode[directoryPath];
				if(node == null) return;//nothing to expand in this case

				nodes = node.Nodes;

				// expand the path upwards
				while (node != null)
				{
					// jump in the rootnode (at that level parent is equal null)
					node.Expand();					
					// Expanding a folder runs BeforeExpand, which loads its databases, so the loop
					// below can find the database node.
					node = node.Parent;
				}
			}
			else
			{
				// further treement not required when directory is the root-node
				nodes = _treeView.Nodes;
			}

			// so we have to search the root attributes
			// indicating all db (also in subfolders) that belong to the same server.
			foreach (TreeNode rootNode in nodes)
			{
				// Folder nodes carry a folder path in Tag and database nodes the full file path.
				// Only a database node can therefore equal the full name.
				if ((string) rootNode.Tag == databaseName)
				{
					_treeView.SelectedNode = rootNode;
				}
			}
		}

		/// <summary>
		/// Name of the database that should be browsed (existing filepath starting with '\')
		/// </summary>
		public string DatabaseName
		{
			get {return _databaseName;}
			set {_databaseName = value;}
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
		/// Adds a node for a given path an every sub-path and returns the element for it
		/// </summary>
		/// <param name="path">name of the notes database (example: "apps\eowa\om40_api.nsf") </param>
		/// <returns>TreeNode for the given path</returns>
		private TreeNode AddPathNode(string path)
		{
			// Existing folders are reused, so a shared parent appears only once.
			TreeNode node = _pathToNode[path] as TreeNode;
			if (node != null)
				return node;

			TreeNodeCollection nodes;
			string name;

			// notes always needs a preceding '\' for path
			int index = path.LastIndexOf(Path.DirectorySeparatorChar);
			// For "apps\eowa", "apps" is created first and "eowa" is added under it with Tag
			// "apps\eowa". A separator at index 0 does not split.
			if (index > 0)
			{
				// extract path from start to char before '\'
				nodes = AddPathNode(path.Substring(0, index)).Nodes;

				// extract path from char after '\' to the end
				name = path.Substring(index+1);
			}
			else
			{
				// add in root-node-list
				nodes = _treeView.Nodes;

				// same as in path
				name = path;
			}

			// add or use already existing directory
			node = nodes.Add(name);
			// BeforeExpand passes this full folder path to GetDatabases.
			node.Tag = path;

			// put dummy in node to allow manual opening
			node.Nodes.Add(_dummy);

			// add the node also to be able to get it by name
			_pathToNode.Add(path, node);

			return node;
		}

		/// <summary>
		/// Add database nodes to given TreeNodeCollection with given path.
		/// Path should end with a delemiter, for instance '\'.
		/// </summary>
		/// <param name="nodeCollection"></param>
		/// <param name="path"></param>
		private void AddDatabaseNodes(TreeNodeCollection nodeCollection, string path)
		{
			try
			{
				// Get collection of database names with titles.
				NameValueCollection databases = ConfigSession.Instance.GetDatabases(_serverName, path);

				// Sort alphabetically by database paths.
				ArrayList databasesPathes = new ArrayList(databases.Keys);
				// Sorted by file path, not by title.
				databasesPathes.Sort();

				// Add database nodes.
				foreach (string databasePath in databasesPathes)
				{
					// The node text reads "Title (file.nsf)".
					TreeNode node = nodeCollection.Add(string.Format("{0} ({1})", databases[databasePath], Path.GetFileName(databasePath)));

					// put the whole filepath as reference in the node
					node.Tag = databasePath;

					// all these entries are files, so set the file icon
					node.ImageIndex = 2;
					node.SelectedImageIndex = 2;
				}
			}
			catch(Exception e)
			{
				// The error is shown but not rethrown, so one failing folder leaves the rest of
				// the tree usable.
				ExceptionReporter.ShowException(this, string.Format(MessageCouldNotGetDatabases, e.Message));
			}
		}

		private void _buttonOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void _buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Stays true when no placeholder child is found. Only a folder that still holds the
			// placeholder is loaded, so each folder is read once.
			bool dummyRemoved = true;

			// remove dummy if active
			foreach (TreeNode node in e.Node.Nodes)
			{
				if (node.Text == _dummy)
				{
					dummyRemoved = false;
					e.Node.Nodes.Remove(node);
					break;
				}
			}

			// add contents of folder
			// when there is no more children in here, no background searching is done
			if (!dummyRemoved)
			{
				using(new WaitCursor(_treeView))
					AddDatabaseNodes(e.Node.Nodes, (string) e.Node.Tag);
			}

			// The open-folder icon is set only when the folder has children.
			if (e.Node.Nodes.Count > 0)
			{
				// set directory open
				e.Node.ImageIndex = 1;
				e.Node.SelectedImageIndex = 1;
			}
		}

		private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			e.Node.ImageIndex = 0;
			e.Node.SelectedImageIndex = 0;
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			_databaseName = (string) _treeView.SelectedNode.Tag;
			// Folders can be selected, but only database nodes (image 2) enable OK. _databaseName
			// is updated for either kind.
			this._buttonOk.Enabled = (e.Node != null && e.Node.ImageIndex == 2);
		}

		private void treeView1_DoubleClick(object sender, EventArgs e)
		{
			// A double-click accepts only under the same condition as OK.
			if( this._buttonOk.Enabled)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
