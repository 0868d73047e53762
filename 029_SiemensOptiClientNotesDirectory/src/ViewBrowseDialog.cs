/*
 * Shows the views of a Notes database as a folder tree and returns the chosen view's name and
 * alias. On load, the tree and OK button are disabled and GetAllViews is queued on the thread
 * pool. It reads the view dictionary of the database named by DatabaseName on ServerName, then
 * calls ShowViews, which moves back to the UI thread. ShowViews builds the tree through
 * AddViewNode, whose _pathToNode map gives each folder path one shared node, and preselects
 * ViewName when it is set. Choosing a node with a known key fills ViewName and ViewAlias and
 * enables OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dalvoro.LotusNotes.Directory;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using DragSize=System.Drawing.Size;
using Label=Siemens.OptiClient.Forms.Label;
using Button=Siemens.OptiClient.Forms.Button;
using Path=System.IO.Path;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// Browses all views.
	/// </summary>
	internal class ViewBrowseDialog : Dialog
	{
		/// <summary>
		/// The {0} placeholder takes the exception message when loading the view names fails.
		/// </summary>
		private static readonly string MessageCanNotGetViewNames = Lng.GetString("ViewBrowseDialog", "error.CanNotGetViewNames", "Couldn't determine available views for following reason:#{0}");

		#region Controls
		private Label _label;
		private Button _buttonCancel;
		private Button _buttonOk;
		private Treeview _treeView;
		#endregion

		#region Variables
		/// <summary>
		/// Maps a full view path, separators included, to its tree node. AddViewNode fills it and
		/// SelectView reads it.
		/// </summary>
		private readonly Hashtable _pathToNode = new Hashtable();
		private readonly IContainer components = new Container();
		private string _serverName;
		private string _databaseName;
		private string _viewName;
		private string _viewAlias;
		/// <summary>
		/// Key to a pair of view path (Key, used to build the tree) and alias (Value). It stays
		/// null if there is no session or loading fails, and ShowViews treats null as cancel.
		/// </summary>
		private Dictionary<string, KeyValuePair<string, string>> _views;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of ViewBrowseDialog.
		/// </summary>
		public ViewBrowseDialog()
		{
			InitializeComponent();
			Text = Lng.GetString("ViewBrowseDialog", "ViewBrowseDialog.caption", "View Name");
		}
		#endregion

		#region Clear up resources at the end of life time
		/// <summary>
		/// Clears up the resources.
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
		#endregion

		#region Initialize
		private void InitializeComponent()
		{
			_label = new Label();
			_buttonCancel = new Button();
			_buttonOk = new Button();
			_treeView = new Treeview();
			SuspendLayout();
			// 
			// _label
			// 
			_label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_label.Location = new Point(2, 2);
			_label.Name = "_label";
			_label.Size = new Size(360, 35);
			_label.TabIndex = 0;
			_label.Text = "Select the desired view";
			// 
			// _buttonCancel
			// 
			_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_buttonCancel.DialogResult = DialogResult.Cancel;
			_buttonCancel.DragSize = new DragSize(4, 4);
			_buttonCancel.Location = new Point(291, 337);
			_buttonCancel.Name = "_buttonCancel";
			_buttonCancel.Size = new Size(80, 24);
			_buttonCancel.TabIndex = 3;
			_buttonCancel.Text = "Cancel";
			_buttonCancel.Click += new EventHandler(_buttonCancel_Click);
			// 
			// _buttonOk
			// 
			_buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_buttonOk.DialogResult = DialogResult.OK;
			_buttonOk.DragSize = new DragSize(4, 4);
			_buttonOk.Enabled = false;
			_buttonOk.Location = new Point(205, 337);
			_buttonOk.Name = "_buttonOk";
			_buttonOk.Size = new Size(80, 24);
			_buttonOk.TabIndex = 2;
			_buttonOk.Text = "OK";
			_buttonOk.Click += new EventHandler(_buttonOk_Click);
			// 
			// _treeView
			// 
			_treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_treeView.FullRowSelect = true;
			_treeView.HideSelection = false;
			_treeView.Location = new Point(5, 40);
			_treeView.Name = "_treeView";
			_treeView.Size = new Size(366, 321);
			_treeView.TabIndex = 1;
			_treeView.DoubleClick += new EventHandler(treeView1_DoubleClick);
			_treeView.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
			// 
			// ViewBrowseDialog
			// 
			AcceptButton = _buttonOk;
			CancelButton = _buttonCancel;
			Controls.Add(_label);
			Controls.Add(_buttonCancel);
			Controls.Add(_buttonOk);
			Controls.Add(_treeView);
			HelpContextId = 79700;
			Name = "ViewBrowseDialog";
			Size = new Size(376, 366);
			ResumeLayout(false);
		}
		#endregion


		#region Validation Properties
		/// <summary>
		/// Gets or sets the Server Name of the Server you want to open the view.
		/// </summary>
		public string ServerName
		{
			get
			{
				return _serverName;
			}
			set
			{
				_serverName = value;
			}
		}

		/// <summary>
		/// Gets or sets the Database Name.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return _databaseName;
			}
			set
			{
				_databaseName = value;
			}
		}

		/// <summary>
		/// Gets or sets the ViewName.
		/// </summary>
		public string ViewName
		{
			get
			{
				return _viewName;
			}
			set
			{
				_viewName = value;
			}
		}

		/// <summary>
		/// Gets or sets the ViewAlias.
		/// </summary>
		public string ViewAlias
		{
			get
			{
				return _viewAlias;
			}
			set
			{
				_viewAlias = value;
			}
		}
		#endregion

		#region ShowDialog implementation
		/// <summary>
		/// Handles the Load event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			ImageList il = new ImageList(components);
			il.ColorDepth = ColorDepth.Depth24Bit;
			il.TransparentColor = Color.Magenta;
			il.ImageSize = new Size(16, 16);
			il.Images.Add(ImageResource.GetImage("view_folder.bmp"));
			_treeView.ImageList = il;

			_treeView.Enabled = false;
			_buttonOk.Enabled = false;
			Cursor = Cursors.WaitCursor;

			// Loading runs off the UI thread, so the dialog stays responsive; the tree stays
			// disabled until ShowViews enables it.
			ThreadPool.QueueUserWorkItem(GetAllViews);
		}

		private void GetAllViews(object o)
		{
			try
			{
				Session session = ConfigSession.Instance.GetSession();

				// With no session, _views stays null and the dialog then closes with Cancel.
				if(session != null)
				{
					using (Database database = Database.GetDatabase(_databaseName, _serverName))
					{
						_views = database.GetAllViewNames();
					}
				}
			}
			catch (Exception x)
			{
				ExceptionReporter.ShowException(this, string.Format(MessageCanNotGetViewNames, x.Message));
			}
			// This runs after both success and failure, so the dialog is always either filled or
			// closed.
			ShowViews();
		}

		private void ShowViews()
		{
			if (InvokeRequired)
			{
				try
				{
					// This re-enters ShowViews on the UI thread. The exceptions are swallowed in
					// case the dialog was closed or disposed before loading finished.
					Invoke(new MethodInvoker(ShowViews));
				}
				catch (ObjectDisposedException)
				{
				}
				catch (InvalidOperationException)
				{
				}
				return;
			}

			if (_views == null)
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}

			// Keys are sorted so that sibling nodes are added in key order.
			ArrayList sortedKeys = new ArrayList(_views.Keys);
			sortedKeys.Sort();

			_treeView.Enabled = true;

			foreach (string key in sortedKeys)
			{
				AddViewNode(key, _views[key].Key);
			}

			if (_viewName != null && _viewName.Length > 0)
			{
				SelectView(_viewName);
			}

			Cursor = Cursors.Default;
		}

		private TreeNode AddViewNode(string key, string viewName)
		{
			// Each path prefix gets one node, so views in the same folder share it. Parent folders
			// are created recursively and carry no key unless a view has the same path.
			TreeNode node = _pathToNode[viewName] as TreeNode;
			if (node != null)
			{
				if (key != null)
				{
					node.Tag = key;
				}
				return node;
			}

			string name;
			TreeNodeCollection collection;
			// For example, with '\' as separator, "Sales\ByDate" gives off = 5: a keyless "Sales"
			// parent is created or reused, and the leaf is "ByDate". A leading separator (off = 0)
			// is treated as having no parent.
			int off = viewName.LastIndexOf(Path.DirectorySeparatorChar);
			if (off > 0)
			{
				// add parent node
				collection = AddViewNode(null, viewName.Substring(0, off)).Nodes;
				name = viewName.Substring(off + 1);
			}
			else
			{
				// add as tree node
				collection = _treeView.Nodes;
				name = viewName;
			}
			node = collection.Add(name);
			node.Tag = key;
			// This compares only the leaf name with _viewName, not the full path.
			if (name == _viewName)
			{
				_treeView.SelectedNode = node;
			}

			// The early return above keeps each path from being added twice, which Hashtable.Add
			// would reject.
			_pathToNode.Add(viewName, node);
			return node;
		}

		private void SelectView(string viewName)
		{
			// A view with no folder part yields an empty directory name, which has no entry, so
			// the method returns without selecting anything.
			TreeNode node = (TreeNode)_pathToNode[Path.GetDirectoryName(viewName)];
			if (node == null)
			{
				return;
			}

			// Expand hierarchically
			for (TreeNode c = node; c != null; c = c.Parent)
			{
				c.Expand();
			}

			// Select view node
			foreach (TreeNode child in node.Nodes)
			{
				// This matches on the node's key, not its displayed text.
				if ((string)child.Tag == viewName)
				{
					_treeView.SelectedNode = child;
				}
			}
		}
		#endregion

		#region	Control event handler
		private void _buttonOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// The node tag is a _views key. A key that is not found, or a folder without a key, leaves OK disabled.
				ViewName = _views[(string)_treeView.SelectedNode.Tag].Key;
				ViewAlias = _views[(string)_treeView.SelectedNode.Tag].Value;
				_buttonOk.Enabled = true;
			}
			catch (KeyNotFoundException)
			{
				_buttonOk.Enabled = false;
			}
			catch (ArgumentNullException)
			{
				_buttonOk.Enabled = false;
			}
		}

		/// <summary>
		/// A double-click only accepts when the current selection has enabled OK, so folder nodes
		/// are ignored.
		/// </summary>
		private void treeView1_DoubleClick(object sender, EventArgs e)
		{
			if (_buttonOk.Enabled)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion
	}
}
