using System;

using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Base class for a Action
	/// </summary>
	public abstract class InfoAction : IInfoAction
	{
		#region Event

		/// <summary>
		/// Eventhandler will be fired if the state of the method <see cref="Enabled"/> will be changed.
		/// </summary>
		public event EventHandler EnabledChanged;
		/// <summary>
		/// Eventhandler will be fired if the method <see cref="Text"/> will be changed.
		/// </summary>
		public event EventHandler TextChanged;
		/// <summary>
		/// Eventhandler will be fired if the method <see cref="TooltipText"/> will be changed.
		/// </summary>
		public event EventHandler TooltipTextChanged;
		/// <summary>
		/// Eventhandler will be fired if the method <see cref="TooltipTitle"/> will be changed.
		/// </summary>
		public event EventHandler TooltipTitleChanged;
		/// <summary>
		/// Eventhandler will be fired if the method <see cref="Visible"/> will be changed.
		/// </summary>
		public event EventHandler VisibleChanged;

		#endregion

		#region Member

		/// <summary>
		/// A new action starts enabled and visible with empty texts, and no change event fires for
		/// these initial values.
		/// </summary>
		private bool bEnabled = true;
		private bool bVisible = true;
		private string sText = string.Empty;
		private string sTooltipText = string.Empty;
		private string sTooltipTitle = string.Empty;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoAction"/> class.
		/// </summary>
		protected InfoAction()
		{
		}

		#endregion

		#region IInfoAction implementation

		/// <summary>
		/// Entry to execute the action
		/// </summary>
		public abstract void Run();
		/// <summary>
		/// State of the Action. True if the action can be ececuted.
		/// </summary>
		public bool Enabled
		{
			get { return bEnabled; }
			// Handlers get null as the event argument, not EventArgs.Empty, so they must not read
			// it. They run synchronously, and an exception in a handler reaches the code that set
			// the property.
			set
			{
				// Only if the new value different to the old value
				// store and updated the new state
				if( bEnabled != value )
				{
					// Store
					bEnabled = value;
					// Fire the event if it present
					if( this.EnabledChanged != null )
						this.EnabledChanged(this, null);
				}
			}
		}
		/// <summary>
		/// Text of the action to show to the user
		/// </summary>
		public string Text
		{
			get { return sText; }
			// Strings compare by value, so assigning an equal string fires nothing. Null counts as
			// different from the empty default, so assigning null fires TextChanged and later
			// reads return null.
			set
			{
				// Only if the new text different to the old
				// store and updated the new text.
				if(sText != value)
				{
					// Store
					sText = value;
					// Fire the event if it present
					if (this.TextChanged != null )
						this.TextChanged(this, null);
				}
			}
		}
		/// <summary>
		/// Tooltiptext of the action to show to the user
		/// </summary>
		public string TooltipText
		{
			get { return sTooltipText; }
			set
			{
				// Only if the new tooltiptext different to the old
				// store and updated the new tooltiptext.
				if(sTooltipText != value)
				{
					// Store
					sTooltipText = value;
					// Fire the event if it present
					if (this.TooltipTextChanged != null)
						this.TooltipTextChanged(this, null);
				}
			}
		}
		/// <summary>
		/// Tooltiptitle of the action to show to the user
		/// </summary>
		public string TooltipTitle
		{
			get { return sTooltipTitle; }
			set
			{
				// Only if the new tooltiptitle different to the old
				// store and updated the new tooltiptitle.
				if(sTooltipTitle != value)
				{
					// Store
					sTooltipTitle = value;
					// Fire the event if it present
					if (this.TooltipTitleChanged != null)
						this.TooltipTitleChanged(this, null);
				}
			}
		}

		/// <summary>
		/// Visible state of the Info-Action. 
		/// </summary>
		public bool Visible
		{
			get { return bVisible; }
			// The event fires only when the value flips. Setting false twice raises VisibleChanged
			// once.
			set
			{
				// Only if the new value different to the old value
				// store and updated the new state
				if (bVisible != value)
				{
					// Store
					bVisible = value;
					// Fire the event if it present
					if( this.VisibleChanged != null )
						this.VisibleChanged(this, null);
				}
			}
		}
		#endregion
	}
}
