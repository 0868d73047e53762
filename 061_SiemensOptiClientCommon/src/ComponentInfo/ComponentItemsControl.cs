/*
 * Main list view of all components known to ComponentInfoManager. It shows a ComponentItemControl
 * for each component that passes the state filter, sorted by the chosen compare mode and separated
 * by one-pixel panels. Changing the filter or compare mode rebuilds the list, as does a manager
 * state change that alters the number of displayed components. A context menu copies a text report
 * of the listed components to the clipboard or saves it to a file. That menu is also handed to
 * every listed control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// This UserControl shows the main View on the ComponentItems
	/// </summary>
	public class ComponentItemsControl : System.Windows.Forms.UserControl
	{
		// member variables
		private Siemens.OptiClient.Forms.Controllist controllistComponentItems;
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ComponentStates m_StateFilter = ComponentStates.Ok 
			| ComponentStates.Warning
			| ComponentStates.Error; 
		private ComponentItemCompareModes m_eComponentItemCompareMode = ComponentItemCompareModes.Name;

		public ComponentItemsControl(ComponentStates eComponentStatesFilter,
			ComponentItemCompareModes eComponentItemCompareMode)
		{
			// Designer support
			InitializeComponent();
			// The menu is built before the first fill, so DisplayComponentItems can pass it to
			// each created control.
			this.CreateContentContextMenu();
			// Assigned before Filter because the Filter setter fills the list at once and needs
			// the compare mode to sort with.
			this.m_eComponentItemCompareMode = eComponentItemCompareMode;
			this.Filter = eComponentStatesFilter;

			// register to event that called if itemstate has changed
			ComponentInfoManager.ComponentItemStateChanged += new EventHandler(ComponentInfoManager_ComponentItemStateChanged);
		}
		#region IDisposable Members

		/// <summary>
		/// Speicherbereinigung durchführen
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				ComponentInfoManager.ComponentItemStateChanged -= new EventHandler(ComponentInfoManager_ComponentItemStateChanged);
				// Clearing the list after the unsubscribe means no manager event can rebuild it
				// during disposal.
				this.controllistComponentItems.Clear();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#endregion
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.controllistComponentItems = new Siemens.OptiClient.Forms.Controllist();
			this.SuspendLayout();
			// 
			// this.controllistComponentItems
			// 
			this.controllistComponentItems.ItemMoveable = false;
			this.controllistComponentItems.ItemSelectable = false;
			this.controllistComponentItems.AutoScroll = true;
			this.controllistComponentItems.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.controllistComponentItems.Dock = DockStyle.Fill;
			this.controllistComponentItems.Name = "controllistComponentItems";
			this.controllistComponentItems.SelectedIndex = -1;
			this.controllistComponentItems.Size = new System.Drawing.Size(416, 204);
			this.controllistComponentItems.TabIndex = 0;
			// 
			// ComponentItemsControl
			// 
			this.Controls.Add(this.controllistComponentItems);
			this.Name = "ComponentItemsControl";
			this.Size = new System.Drawing.Size(208, 156);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Get /Set current Filter for the ComponentItemStatus
		/// </summary>
		public ComponentStates Filter
		{
			get{return this.m_StateFilter;}
			// Every assignment rebuilds the whole list, even when the value is unchanged.
			set
			{
				this.m_StateFilter = value;
				this.FillControlList();
			}
		}

		/// <summary>
		/// Get /Set current Filter for the ComponentSortlist
		/// </summary>
		public ComponentItemCompareModes ComponentItemCompareMode
		{
			get{return this.m_eComponentItemCompareMode;}
			set
			{
				this.m_eComponentItemCompareMode = value;
				this.FillControlList();
			}
		}
		/// <summary>
		/// Get /Set the context menu, also set on the listed controls
		/// </summary>
		public override ContextMenu ContextMenu
		{
			set
			{
				base.ContextMenu = value;
				foreach(Control ctrl in this.controllistComponentItems.ControlItems)
				{
					ctrl.ContextMenu = value;
				}
			}
			get
			{
				return base.ContextMenu;
			}
		}

		#region DisplayFunctions
		/// <summary>
		/// deligate for fillControlList
		/// </summary>
		private delegate void FillControlListDelegate();

		/// <summary>
		/// asks for the component to Fill the List
		/// </summary>
		public void FillControlList()
		{
			// Called from another thread, this blocks on Invoke until the UI thread has run the
			// same method and then returns.
			if (this.InvokeRequired)
			{
				//=> we are in another thread
				this.Invoke(new FillControlListDelegate(this.FillControlList));
				return;
			}
			System.Collections.ArrayList arrayList = this.GetComponentItems();
			this.DisplayComponentItems(arrayList);
			arrayList.Clear();
		}
		/// <summary>
		/// remove all existing Items in the List and add the componentitems of the given arrayslist
		/// </summary>
		/// <param name="arrayList">ArrayList</param>
		private void DisplayComponentItems(System.Collections.ArrayList arrayList)
		{
			this.SuspendLayout();
			this.controllistComponentItems.SuspendLayout();
			// Rebuilds from scratch, so existing ComponentItemControls are dropped and new ones
			// are created with the current filter.
			this.controllistComponentItems.Clear();
			foreach(ComponentItem componentItem in arrayList)
			{
				ComponentItemControl control = new ComponentItemControl(componentItem, m_StateFilter);
				if (control != null)
				{
					// A separator goes between neighbours, so n components occupy 2n - 1 list
					// items; ComponentInfoManager_ComponentItemStateChanged relies on this count.
					if (this.controllistComponentItems.ControlItems.Count > 0)
					{
						Siemens.OptiClient.Forms.Panel pnl = new Siemens.OptiClient.Forms.Panel();
						pnl.BackColor = OptiClientSchema.TabColorSelected;
						pnl.ContextMenu = this.ContextMenu;
						pnl.Size = new System.Drawing.Size(this.controllistComponentItems.Width, 1);
						this.controllistComponentItems.AddItem(pnl);
					}			
					control.ContextMenu = this.ContextMenu;
					this.controllistComponentItems.AddItem(control);
				}
			}
			this.controllistComponentItems.ResumeLayout(true);
			this.ResumeLayout(true);
		}
		/// <summary>
		/// returns all ComponentItems stored in the ComponentInfoManager that pass the state filter
		/// </summary>
		/// <returns>ArrayList of ComponentItems</returns>
		private System.Collections.ArrayList GetComponentItems()
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			foreach(ComponentItem componentItem in ComponentInfoManager.ComponentItems)
			{
				// Uses the same all-bits-in-mask test as ComponentItemControl, so hidden
				// components are also left out of the list here.
				if ((this.m_StateFilter & 
					componentItem.State) ==
					componentItem.State)
				{
					arrayList.Add(componentItem);
				}
			}
			// Sorted here, so the display order is the comparer's order. In State mode, the
			// greater state values come first.
			arrayList.Sort(new ComponentItemComparer(m_eComponentItemCompareMode));
			return arrayList;
		}
		#endregion
		#region save, copy functions
		/// <summary>
		/// formats a given string in a common usefull InfoReport format
		/// </summary>
		/// <param name="strTitle">the report's title</param>
		/// <returns></returns>
		private string CreateInfoReport(string strTitle)
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			// A non-empty title yields a prefix like "-Title- " in front of the heading line.
			if (strTitle != null && strTitle != "")
			{
				strBuilder.Append("-");
				strBuilder.Append(strTitle);
				strBuilder.Append("- ");
			}
			strBuilder.Append("ComponentItem Report\t[");
			strBuilder.Append(System.DateTime.Now.ToString());
			strBuilder.Append("]");
			strBuilder.Append(Environment.NewLine);
			strBuilder.Append("*************************************************************************");
			strBuilder.Append(Environment.NewLine);
			strBuilder.Append(Environment.NewLine);
			// Separator panels fail the ComponentItemControl cast and are skipped, so only
			// components reach the report.
			foreach(Control ctrl in this.controllistComponentItems.ControlItems)
			{
				ComponentItemControl componentItemControl = ctrl as ComponentItemControl;
				if (componentItemControl != null)
				{
					ComponentItem componentItem = componentItemControl.ComponentItem;
					if (componentItem != null)
					{
						strBuilder.Append(componentItem.ToText());
						strBuilder.Append(Environment.NewLine);
						strBuilder.Append("===================================================");
						strBuilder.Append(Environment.NewLine);
					}
				}
			}
			return strBuilder.ToString();
		}

		private void CreateContentContextMenu()
		{
			this.ContextMenu = new ContextMenu();
			Siemens.OptiClient.Forms.MenuItem menuItemSaveAs = 
				new Siemens.OptiClient.Forms.MenuItem("Speichern unter...");
			menuItemSaveAs.Click += new EventHandler(this.menuItemSaveAs_Click);
			Siemens.OptiClient.Forms.MenuItem menuItemCopyToClipboard =
				new Siemens.OptiClient.Forms.MenuItem("Kopieren");
			menuItemCopyToClipboard.Click += new EventHandler(this.menuItemCopyToClipboard_Click);

			this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { menuItemCopyToClipboard,
				menuItemSaveAs});
			foreach(Control ctrl in this.controllistComponentItems.ControlItems)
			{
				ctrl.ContextMenu.MergeMenu(this.ContextMenu);
			}
		}

		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			string strReport = this.CreateInfoReport(System.Windows.Forms.Application.ProductName);
			if (strReport != "")
			{
				System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
				strBuilder.Append(System.Windows.Forms.Application.ProductName);
				strBuilder.Append("-ComponentItemReport-");
				// The timestamp format keeps the default file name free of separators that are not
				// allowed in paths, e.g. "App-ComponentItemReport-20240131-142530.txt".
				strBuilder.Append(System.DateTime.Now.ToString("yyyyMMdd'-'HHmmss"));
				strBuilder.Append(".txt");
				SaveFileDialog fileDialog = new SaveFileDialog();
				fileDialog.Filter = "Text-Files|*.txt|All Files|*.*";
				fileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				fileDialog.FileName = strBuilder.ToString();
				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					// File.CreateText creates the file, or overwrites it if it already exists.
					using (System.IO.StreamWriter sw = System.IO.File.CreateText(fileDialog.FileName))
					{
						sw.Write(strReport);
					}
				}
			}
		}

		private void menuItemCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			string strReport = this.CreateInfoReport(System.Windows.Forms.Application.ProductName);
			Clipboard.SetDataObject(strReport);
		} 
		#endregion
		#region local eventhanlder
		/// <summary>
		/// eventhandler for State changed
		/// </summary>
		private void ComponentInfoManager_ComponentItemStateChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				//=> we are in another thread
				this.Invoke(new EventHandler(this.ComponentInfoManager_ComponentItemStateChanged));
				return;
			}
			System.Collections.ArrayList arrayList = this.GetComponentItems();
			// if controllist have less componentItemControls then the list => rebuild list
			int h = (this.controllistComponentItems.ControlItems.Count + 1) /2;
			// Only a change in the number of passing components triggers a rebuild; other updates
			// are left to each ComponentItemControl's own subscriptions.
			if (arrayList.Count != h)
			{
				this.DisplayComponentItems(arrayList);
			}
			arrayList.Clear();
		} 
		#endregion
	}
}
