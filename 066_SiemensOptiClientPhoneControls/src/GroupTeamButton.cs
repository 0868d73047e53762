using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace Siemens.OptiClient.PhoneControls
{    
    /// <summary>
    /// UserControl to display the group Team default Name and Count.
    /// </summary>
    public partial class GroupTeamButton : UserControl
    {
    	private SelectionType _selectedType = SelectionType.None;
    	private string _groupTeamId;

    	/// <summary>
		/// The displayed name of the group team
		/// </summary>
    	[Category("Appearance"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Bindable(true)]
		public string ButtonName
		{
			get { return lbName.Text; }
			set
			{
			    // This can be set from any thread. Invoke blocks the caller until the UI thread
			    // has updated the label.
			    if (InvokeRequired)
			    {
			        Invoke(new MethodInvoker(() => { lbName.Text = value; }));
			    }
			    else
			    {
			        lbName.Text = value;
			    }
			}
		}
		
    	/// <summary>
		/// The displayed member count of the group team
		/// </summary>
    	[Category("Appearance"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Bindable(true)]
		public string Count
		{
			get { return lbCount.Text; }
			set
			{
			    // This has the same rule as ButtonName: a call from another thread blocks until
			    // the UI thread has set the text.
			    if (InvokeRequired)
			    {
			        Invoke(new MethodInvoker(() => { lbCount.Text = value; }));
			    }
			    else
			    {
			        lbCount.Text = value;
			    }
			}
		}
		
    	/// <summary>
		/// The id of the group team
		/// </summary>
    	[Category("Appearance"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Bindable(true)]
		public string GroupTeamId
		{
			// This is only stored here and is passed unchanged in the click event arguments.
			get { return _groupTeamId; }
			set 
			{ 
				_groupTeamId=value; 
			}
		}
		
    	/// <summary>
		/// The selection type of the group team
		/// </summary>
    	[Category("Appearance"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Bindable(true)]
		public SelectionType SelectedType
		{
			get { return _selectedType; }
			set 
			{ 
				_selectedType=value; 
			}
		}

		/// <summary>
		/// The visibility of the check mark on the right
		/// </summary>
		[Category("Appearance"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Bindable(true)]
		public bool Checked
		{
			// This shows or hides the check image. It can be set from any thread, as ButtonName
			// can.
			get { return pbCheck.Visible; }
			set
			{
			    if (InvokeRequired)
			    {
			        Invoke(new MethodInvoker(() => { pbCheck.Visible = value; }));
			    }
			    else
			    {
			        pbCheck.Visible = value;
			    }
			}
		}
		
		public event GroupTeamEventHandler ClickEvent;
		protected virtual void OnClickEvent(GroupTeamEventArgs e)
		{
			GroupTeamEventHandler handler = ClickEvent;
			if (handler != null) handler(e);
		}
		
		public GroupTeamButton()
		{
			InitializeComponent();
		}

      	/// <summary>
      	/// A click on the control or on any child raises one event with the id and type current at
      	/// that moment. The id is null if it was never set.
      	/// </summary>
      	private void GroupTeamButton_Click(object sender, EventArgs e)
		{						
			OnClickEvent(new GroupTeamEventArgs(_groupTeamId, _selectedType));
		}	      	
      
      	/// <summary>
      	/// This is also wired to MouseEnter so the highlight appears at once. Leaving a child
      	/// resets the colour, and entering a sibling sets it again.
      	/// </summary>
      	private void GroupTeamButton_MouseHover(object sender, EventArgs e)
		{
			this.BackColor = System.Drawing.Color.WhiteSmoke;
		}
		
		private void GroupTeamButton_MouseLeave(object sender, EventArgs e)
		{
			this.BackColor = System.Drawing.Color.White;
		}
    }
}
