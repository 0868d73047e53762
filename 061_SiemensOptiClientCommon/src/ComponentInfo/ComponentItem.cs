/*
 * Tracks the info items reported for one named component and derives the component's overall state
 * from them. It reports changes to listeners by turning the table's add and remove events into its
 * own events. The constructor subscribes to the InfoItemTable, and each added InfoItem is in turn
 * subscribed to for change and state events until it is removed. Warnings and errors are written
 * to the event log when an item arrives or changes state. ComponentItemComparer orders components
 * by state or by name for display lists.
 */
using System;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// This class represents a component, that want display its infos.
	/// </summary>
	public class ComponentItem : IDisposable
	{
		#region Member variables
		/// <summary>
		/// Set by Dispose(bool) so that the table is cleared at most once.
		/// </summary>
		private bool m_bDisposed = false;
		private string m_sTypeName = "";
		private string m_sComponentName = "";
		/// <summary>
		/// Created with the object and never replaced, so the lock taken in State and the
		/// subscriptions made in the constructor always refer to the same table.
		/// </summary>
		private InfoItemTable m_InfoItems = new InfoItemTable();

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sTypeName"></param>
		/// <param name="sComponentName"></param>
		public ComponentItem(
			string sTypeName,
			string sComponentName
			)
		{
			m_sTypeName = sTypeName;
			m_sComponentName = sComponentName;
			// The table raises these events with the InfoItem itself as sender, which the handlers
			// below rely on when they cast sender to InfoItem.
			m_InfoItems.InfoItemAdded += new EventHandler(InfoItems_InfoItemAdded);
			m_InfoItems.InfoItemRemoved +=new EventHandler(InfoItems_InfoItemRemoved);
		}
		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only a managed Dispose call clears the table; the finalizer path passes false and leaves
		/// the table untouched.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if(!m_bDisposed)
			{
				if (bDisposing)
				{
					m_InfoItems.Clear();
				}
			}
			m_bDisposed = true;
		}
		~ComponentItem()
		{
			Dispose(false);
		}
		#endregion
        /// <summary>
        /// Handler receiving event if InfoItem count has changed
        /// </summary>
        public event EventHandler InfoItemCountChanged;
        /// <summary>
        /// Handler receiving event if Iteminformation has changed
        /// </summary>
        public event EventHandler InfoItemChanged;
        /// <summary>
        /// Handler receiving event if Itemstate has changed
        /// </summary>
        public event EventHandler StateChanged;
		/// <summary>
		/// return the name of the component
		/// </summary>
		public string ComponentName
		{
			get{return m_sComponentName;}
		}
		/// <summary>
		/// return the type of the component , on this it will be sort .
		/// </summary>
		public string TypeName
		{
			get{return m_sTypeName;}
		}
		/// <summary>
		/// return the current state of the component . calculated with the infoitem - state 
		/// </summary>
		public ComponentStates State
		{
			get
			{
				// Error outranks Warning, and anything else, including an empty table, yields Ok.
				// For example, one error plus three warnings gives Error.
				ComponentStates state = ComponentStates.Ok;
				// The lock uses the table object itself, so the three category reads here happen
				// as one step with respect to other code that locks the same table.
				lock(m_InfoItems)
				{
					InfoItem[] items = m_InfoItems.Errors;
					if (items != null && items.Length > 0)
					{
						state = ComponentStates.Error;
					}
					else
					{
						items = m_InfoItems.Warnings;
						if (items != null && items.Length > 0)
						{
							state = ComponentStates.Warning;
						}
						else
						{
							items = m_InfoItems.Infos;
							if (items != null && items.Length > 0)
							{
								state = ComponentStates.Ok;
							}
						}
					}
				}
				return state;
			}
		}
		/// <summary>
		/// retrun Table containing all infoItems of the component
		/// </summary>
		public InfoItemTable InfoItems
		{
			get{ return m_InfoItems;}
		}
        /// <summary>
        /// return Infoitems with state = error
        /// </summary>
        public InfoItem[] Errors 
        { 
            get{ return m_InfoItems.Errors;} 
        }
        /// <summary>
        /// return Infoitems with state = warnings
        /// </summary>
        public InfoItem[] Warnings 
        { 
            get{ return m_InfoItems.Warnings;} 
        }
        /// <summary>
        /// return Infoitems with state = ok
        /// </summary>
        public InfoItem[] Infos 
        { 
            get{ return m_InfoItems.Infos;} 
        }

		/// <summary>
		/// returns complete description of fault state
		/// </summary>
		public string StateDesription
		{
			get
			{
				string str = "";
				// Lists only errors and then warnings, one item's Text per line; infos are left
				// out, and an item with neither errors nor warnings gives an empty string.
				foreach(InfoItem infoitem in m_InfoItems.Errors)
				{
					str = str + infoitem.Text + Environment.NewLine;
				}
				foreach(InfoItem infoitem in m_InfoItems.Warnings)
				{
					str = str + infoitem.Text + Environment.NewLine;
				}
				return str;
			}
		}
		/// <summary>
		/// string representation
		/// </summary>
		public override string ToString()
		{
			return "ComponentItem - TypeName = '" + TypeName + "' - State = " + State.ToString();
		}

		/// <summary>
		/// Builds a multi-line report: the name with the state in angle brackets, a rule line, then
		/// errors, warnings and infos in that order.
		/// </summary>
		public string ToText()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			strBuilder.Append(m_sComponentName);
			strBuilder.Append("\t<");
			strBuilder.Append(this.State.ToString());
			strBuilder.Append(">");
			strBuilder.Append(Environment.NewLine);
			
			strBuilder.Append("===================================================");
			foreach(InfoItem infoItem in m_InfoItems.Errors)
			{
				strBuilder.Append(Environment.NewLine);
				string s = "\t" + infoItem.ToText();
				// Indents every line of a multi-line item text, not just the first, so an item
				// text "a" NewLine "b" becomes tab "a" NewLine tab "b".
				s = s.Replace(Environment.NewLine, Environment.NewLine + "\t");
				strBuilder.Append(s);
			}
			foreach(InfoItem infoItem in m_InfoItems.Warnings)
			{
				strBuilder.Append(Environment.NewLine);
				string s = "\t" + infoItem.ToText();
				s = s.Replace(Environment.NewLine, Environment.NewLine + "\t");
				strBuilder.Append(s);
			}
			foreach(InfoItem infoItem in m_InfoItems.Infos)
			{
				strBuilder.Append(Environment.NewLine);
				string s = "\t" + infoItem.ToText();
				s = s.Replace(Environment.NewLine, Environment.NewLine + "\t");
				strBuilder.Append(s);
			}
			return strBuilder.ToString();
		}
		#region Events
		private void InfoItem_Changed(object sender, EventArgs e)
		{
			if(InfoItemChanged != null)
			{
				try
				{
					// Passes the original InfoItem as sender, not this ComponentItem, so
					// subscribers can tell which item changed.
					InfoItemChanged.Invoke(sender, new EventArgs());
				}
				catch(Exception exp)
				{
					// A failing subscriber is routed to Failure.DoException instead of throwing
					// back into the InfoItem that raised the change.
					Siemens.Diagnostics.Failure.DoException(exp);
				}
			}
		}
		/// <summary>
		/// Logs the item again under its new state whenever that state becomes Warning or Error,
		/// then raises StateChanged even when sender is not an InfoItem.
		/// </summary>
		private void InfoItem_StateChanged(object sender, EventArgs e)
		{
			InfoItem infoItem = sender as InfoItem;
			if (infoItem != null)
			{
				#region error/warning logging
				// The message is the component name, a blank line, the item text, a blank line and
				// the additional text; Trim drops the trailing blank lines when AdditionalText is
				// empty.
				string msg = ComponentName + ":" + Environment.NewLine +
					Environment.NewLine + infoItem.Text +
					Environment.NewLine + Environment.NewLine + infoItem.AdditionalText;
				switch (infoItem.State)
				{
					case ComponentStates.Warning:
						Diagnostics.EventLog.Write(msg.Trim(), System.Diagnostics.EventLogEntryType.Warning);
						break;
					case ComponentStates.Error:
						Diagnostics.EventLog.Write(msg.Trim(), System.Diagnostics.EventLogEntryType.Error);
						break;
					default:
						break;
				}
				#endregion
			}
            OnStateChanged();
		}
		private void InfoItems_InfoItemAdded(object sender, EventArgs e) 
		{
			InfoItem infoItem = sender as InfoItem;
			if (infoItem != null)
			{
				if (Diagnostics.Trace.Active)
				{
					Trace.WriteLine(this.ToString() + " " + infoItem.ToString() + " added");
				}
				#region error/warning logging
				string msg = ComponentName + ":" + Environment.NewLine +
					Environment.NewLine + infoItem.Text +
					Environment.NewLine + Environment.NewLine + infoItem.AdditionalText;
				switch (infoItem.State)
				{
					case ComponentStates.Warning:
						Diagnostics.EventLog.Write(msg.Trim(), System.Diagnostics.EventLogEntryType.Warning);
						break;
					case ComponentStates.Error:
						Diagnostics.EventLog.Write(msg.Trim(), System.Diagnostics.EventLogEntryType.Error);
						break;
					default:
						break;
				}
				#endregion
				// Subscribing here and unsubscribing in InfoItems_InfoItemRemoved keeps the item's
				// change events routed only while it belongs to the table.
				infoItem.Changed += new EventHandler(InfoItem_Changed);
				infoItem.StateChanged += new EventHandler(InfoItem_StateChanged);
				OnInfoItemCountChanged();
			}
		}
		private void InfoItems_InfoItemRemoved(object sender, EventArgs e) 
		{
			InfoItem infoItem = sender as InfoItem;
			if (infoItem != null)
			{
				if (Diagnostics.Trace.Active)
				{
					Trace.WriteLine(this.ToString() + " " + infoItem.ToString() + " removed");
				}
				// Removing a freshly created delegate works because delegates compare equal when
				// they share target and method.
				infoItem.Changed -= new EventHandler(InfoItem_Changed);
				infoItem.StateChanged -= new EventHandler(InfoItem_StateChanged);
				OnInfoItemCountChanged();
			}
		}
        /// <summary>
        /// Event InfoItemCountChanged create
        /// </summary>
        private void OnInfoItemCountChanged()
        {
            if (InfoItemCountChanged != null)
            {
                try
                {
                    // call handler
                    InfoItemCountChanged(this, new EventArgs());
                }
                catch (Exception e)
                {
                    Diagnostics.Failure.DoException(e);
                }
            }
        }
        /// <summary>
        /// Event StateChanged create
        /// </summary>
        private void OnStateChanged()
        {
            if (StateChanged != null)
            {
                try
                {
                    // call Handler
                    StateChanged(this, new EventArgs());
                }
                catch (Exception e)
                {
                    Diagnostics.Failure.DoException(e);
                }
            }
        }
		#endregion
	}

    /// <summary>
    /// This is a Class to compare ComponentItem's with different Compare modes
    /// </summary>
    public class ComponentItemComparer : System.Collections.IComparer
    {
        // member variables
        private ComponentItemCompareModes m_compareType;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="compareType">Variable of Type System</param>
        public ComponentItemComparer(ComponentItemCompareModes compareType)
        {
            this.m_compareType = compareType;
        }
        ///<see cref="System.Collections.IComparer.Compare"/>
        public int Compare(object x, object y)
        {
            int retVal = 0;
            // Anything that is not a ComponentItem, including null, counts as equal to everything.
            ComponentItem cx = x as ComponentItem;
            ComponentItem cy = y as ComponentItem;
            if (cx == null || cy == null)
            {
                return 0;
            }
            switch (this.m_compareType)
            {
                case ComponentItemCompareModes.State:
                    {
                        // The greater State value sorts first, and within the same state the names
                        // are compared case-insensitively through ToUpper.
                        if (cx.State < cy.State)
                        {
                            retVal = 1;
                        }
                        if (cx.State > cy.State)
                        {
                            retVal = -1;
                        }
                        if (cx.State == cy.State)
                        {
                            retVal = cx.ComponentName.ToUpper().CompareTo(cy.ComponentName.ToUpper());
                        }
                    }
                    break;
                case ComponentItemCompareModes.Name:
                    {
                        retVal = cx.ComponentName.ToUpper().CompareTo(cy.ComponentName.ToUpper());
                    }
                    break;
                // An unknown compare mode leaves retVal at 0, so every pair compares equal.
                default:
                    {
                    }
                    break;
            }
            return retVal;
        }
    }
}
