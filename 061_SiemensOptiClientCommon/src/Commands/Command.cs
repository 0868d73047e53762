/*
 * Models one command that a UI can show and run: it holds a fixed id and priority, display text,
 * tooltip, flags for checked, enabled and available, a state string, and parameters keyed by their
 * Id. Subclasses change the display properties through protected setters, and each setter raises
 * its change event only when the value really differs. State is derived from Checked unless an
 * explicit state text was set, so changing either can also raise StateChanged. Invoke raises
 * Invoked and reports success. GetCommand finds a command through the CommandManager registered
 * under a manager id.
 */
using System;
using System.Collections;
using System.Text;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.Runtime;
using String = System.String;


namespace Siemens.OptiClient.Common.Commands
{
	public class Command
	{
		/// <summary>
		/// Priorities a command can be given.
		/// </summary>
		public enum Features
		{
			Default
		}

		public delegate void InvokedEventHandler(object sender, InvokedEventArgs e);
		/// <summary>
		/// Raised synchronously by Invoke through OnInvoked, before the success result is returned.
		/// </summary>
		public event InvokedEventHandler Invoked;
		
		public event EventHandler TextChanged;
		public event EventHandler TooltipTextChanged;
		public event EventHandler CheckedChanged;
		public event EventHandler EnabledChanged;
		public event EventHandler StateChanged;
		public event EventHandler AvailableChanged;
		
		private string m_sManagerId = "";
		private string m_sId = "";
		private string m_sText = "";
		private string m_sTooltipText = "";
		private bool m_bChecked = false;
		private bool m_bEnabled = false;
		private bool m_bAvailable = true;
		/// <summary>
		/// Explicit state text; while it is null or empty, State falls back to "Checked" or
		/// "Unchecked" from m_bChecked.
		/// </summary>
		private string m_sState = "";
		private int m_iPriority;

		private Dictionary<string, CommandParam> m_dictionaryParams = new Dictionary<string, CommandParam>();

		private static string c_sRootOpenTag = "<DragDropInfo><Sender>";
		private static string c_sRootCloseTag = "</Sender></DragDropInfo>";
		private static string c_sTypeOpenTag = "<Type>";
		private static string c_sTypeCloseTag = "</Type>";
		private static string c_sIdOpenTag = "<Id>";
		private static string c_sIdCloseTag = "</Id>";


		public Command(string sId, int iPriority, string sText, string sTooltipText)
		{
			m_sId = sId;
			m_iPriority = iPriority;
			m_sText = sText;
			m_sTooltipText = sTooltipText;
		}

		/// <summary>
		/// Each parameter is added under its Id; if an add throws, the exception goes to
		/// Failure.DoException with that Id and the loop goes on with the next parameter.
		/// </summary>
		public Command(string sId, int iPriority, string sText, string sTooltipText, CommandParam[] commandparams)
		{
			m_sId = sId;
			m_iPriority = iPriority;
			m_sText = sText;
			m_sTooltipText = sTooltipText;
			foreach (CommandParam param in commandparams)
			{
				try
				{
					m_dictionaryParams.Add(param.Id, param);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex, param.Id);
				}
			}
		}

		public string ManagerId
		{
			get
			{
				return m_sManagerId;
			}
			// Only code in the same assembly can assign the manager id; ToXml writes it as the
			// Type element.
			internal set
			{
				m_sManagerId = value;
			}
		}

		public string Id
		{
			get
			{
				return m_sId;
			}
		}

		public int Priority
		{
			get
			{
				return m_iPriority;
			}
		}

		public virtual string Text
		{
			get
			{
				return m_sText;
			}
			protected set
			{
				// Returning early on an equal value means TextChanged fires only on a real change;
				// the other setters follow the same pattern.
				if (m_sText == value)
				{
					return;
				}
				m_sText = value;
				OnTextChanged();
			}
		}
		public virtual string TooltipText
		{
			get
			{
				return m_sTooltipText;
			}
			protected set
			{
				if (m_sTooltipText == value)
				{
					return;
				}
				m_sTooltipText = value;
				OnTooltipTextChanged();
			}
		}

		public virtual bool Checked
		{
			get
			{
				return m_bChecked;
			}
			protected set
			{
				if (m_bChecked == value)
				{
					return;
				}
				// State is read before and after the change because it may derive from m_bChecked.
				// With no explicit state, going from false to true turns State from "Unchecked" to
				// "Checked", so StateChanged follows CheckedChanged; with an explicit state set,
				// State stays the same and only CheckedChanged fires.
				string sOldState = this.State;
				m_bChecked = value;
				OnCheckedChanged();
				if (this.State != sOldState)
				{
					OnStateChanged();
				}
			}
		}

		public virtual bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			protected set
			{
				// The trace is written before the equality check, so no-op sets are logged too.
				if (Siemens.Diagnostics.Trace.Active)
				{
					WriteToTrace("set_Enabled", String.Format("[{0}] from '{1}' to '{2}'", Id, this.m_bEnabled, value));
				}
				if (m_bEnabled == value)
				{
					return;
				}
				m_bEnabled = value;
				OnEnabledChanged();
			}
		}
		public virtual bool Available
		{
			get
			{
				return m_bAvailable;
			}
			protected set
			{
				if (m_bAvailable == value)
				{
					return;
				}
				m_bAvailable = value;
				OnAvailableChanged();
			}
		}

		public virtual string State
		{
			get
			{
				if (!String.IsNullOrEmpty(m_sState))
				{
					return m_sState;
				}
				if (m_bChecked)
				{
					return "Checked";
				}
				else
				{
					return "Unchecked";
				}
			}
			protected set
			{
				// Comparing the effective State suppresses events for invisible changes: setting
				// "Unchecked" while unchecked with no explicit state leaves State as "Unchecked"
				// and raises nothing. Setting null or empty reverts to the value derived from
				// Checked.
				string sOldState = this.State;
				m_sState = value;
				if (this.State != sOldState)
				{
					OnStateChanged();
				}
			}
		}

		public CommandParam[] Params
		{
			get
			{
				// Builds a new array on each call, in the order the dictionary yields its values,
				// so callers can't change the stored set through it.
				ArrayList arraylist = new ArrayList();
				foreach (CommandParam commandparam in m_dictionaryParams.Values)
				{
					arraylist.Add(commandparam);
				}
				return (CommandParam[])arraylist.ToArray(typeof(CommandParam));
			}
		}

		protected void ParamAdd(CommandParam param)
		{
			m_dictionaryParams.Add(param.Id, param);
		}

		protected void ParamRemove(CommandParam param)
		{
			m_dictionaryParams.Remove(param.Id);
		}

		protected void ParamRemove(string sId)
		{
			m_dictionaryParams.Remove(sId);
		}

		public CommandParam GetParam(string sId)
		{
			return m_dictionaryParams[sId];
		}

		public virtual ResultArgs Invoke()
		{
			// Overrides may do real work; this base version only notifies listeners and always
			// returns ResultArgs(true).
			OnInvoked(new InvokedEventArgs(this));
			return new ResultArgs(true);
		}
		
		public override string ToString()
		{
			// With id "Save", the output is for example "Save, Enabled = {True}, Available =
			// {True}".
			return Id + ", Enabled = {" + Enabled.ToString() + "}, Available = {" + Available.ToString() + "}";
		}


		// Creates a string in xml-format that describes the command
		private string ToXml()
		{
			string sXml = c_sRootOpenTag;
			sXml += c_sTypeOpenTag + this.ManagerId + c_sTypeCloseTag;
			sXml += c_sIdOpenTag + m_sId.Trim() + c_sIdCloseTag;
			sXml += c_sRootCloseTag;
			return sXml;
		}

		public static Command GetCommand(string sManagerId, string sCommandId)
		{
			// Returns null when no manager is registered under sManagerId; otherwise it returns
			// whatever the manager's indexer gives for sCommandId.
			CommandManager commandmanager = CommandManager.GetManager(sManagerId);
			if (commandmanager != null)
			{
				return commandmanager[sCommandId];
			}
			return null;
		}

		/// <summary>
		/// The args are appended after "[methodName] " with no separators and written under the
		/// category "SOCCC".
		/// </summary>
		private static void WriteToTrace(string methodName, params object[] args)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("[");
				sb.Append(methodName);
				sb.Append("] ");
				if (args != null)
				{
					foreach (Object ob in args)
					{
						sb.Append(ob);
					}
				}
				Siemens.Diagnostics.Trace.WriteLine(sb.ToString(), "SOCCC");
			}
		}

		protected void OnTextChanged()
		{
			if (TextChanged != null)
			{
				TextChanged(this, new EventArgs());
			}
		}

		protected void OnTooltipTextChanged()
		{
			if (TooltipTextChanged != null)
			{
				TooltipTextChanged(this, new EventArgs());
			}
		}

		protected void OnInvoked(InvokedEventArgs e)
		{
			if (Invoked != null)
			{
				Invoked(this, e);
			}
		}

		/// <summary>
		/// OnCheckedChanged, OnEnabledChanged and OnAvailableChanged catch handler exceptions and
		/// pass them to Failure.DoException, so the setter completes. OnTextChanged,
		/// OnTooltipTextChanged, OnStateChanged and OnInvoked let handler exceptions reach the
		/// caller.
		/// </summary>
		protected void OnCheckedChanged()
		{
			if (CheckedChanged != null)
			{
				try
				{
					CheckedChanged(this, EventArgs.Empty);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex);
				}
			}
		}

		protected void OnEnabledChanged()
		{
			if (EnabledChanged != null)
			{
				try
				{
					EnabledChanged(this, EventArgs.Empty);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex);
				}
			}
		}
		protected void OnStateChanged()
		{
			if (StateChanged != null)
			{
				StateChanged(this, new EventArgs());
			}
		}

		protected void OnAvailableChanged()
		{
			if (AvailableChanged != null)
			{
				try
				{
					AvailableChanged(this, EventArgs.Empty);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex);
				}
			}
		}
	}
}
