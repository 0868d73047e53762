using System;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Serialization;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Base for controls in the shared keyboard input. ProcessKeyPreview handles a key locally
	/// according to KeyInputBehavior and broadcasts what stays unhandled. ProcessInput receives
	/// keys that other members broadcast.
	/// </summary>
	public class PluginControl : ExtendedUserControl, IGlobalInputMember
	{
		private System.ComponentModel.Container components = null;

		private int m_iGlobalInputPriority;
		
		private KeyInputBehavior m_eKeyInputBehavior;

		/// <summary>
		/// Wird erzeugt, wenn das Verhalten bei Tastatureingaben gewechselt werden soll
		/// </summary>
		public event EventHandler KeyInputBehaviorChanged;

		private void InitializeComponent()
		{
			// 
			// PluginControl
			// 
			this.components = new System.ComponentModel.Container();
		}

		public event PluginControlRemoveDelegate Removed;

		/// <summary>
		/// Public entry for raising Removed. PluginControlCollection calls it after the control has
		/// already left the list.
		/// </summary>
		public void PerformRemoved(PluginControlReason pluginControlReason)
		{
			OnRemoved(pluginControlReason);
		}

		protected virtual void OnRemoved(PluginControlReason pluginControlReason)
		{
			if (Removed != null)
			{
				Removed(this, pluginControlReason);
			}
		}

		public PluginControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[
		System.ComponentModel.Description("gibt die priorität an, nach der tastendrücke an das steuerelement geleitet werden sollen. das steuerelement mit der höchsten priöritat, hat die möglichkeit den tastendruck zu verarbeiten. tut es dies nicht, wird er an das nächste weitergeleitet."),
		System.ComponentModel.DefaultValue(0)
		]
		public int GlobalInputPriority 
		{
			get
			{
				return m_iGlobalInputPriority;
			}
			set
			{
				// if there is no change, tghere would be no need to check it twice
				if (m_iGlobalInputPriority == value)
					return;

				// save new value
				m_iGlobalInputPriority = value;

				// is the priority changed event connected
				if (this.m_eventhandlerInnerPriorityChanged != null)
				{
					// invoke it
					try
					{
						// The new value is stored before the event, so handlers read the new
						// priority. A handler exception is reported but does not undo the change.
						this.m_eventhandlerInnerPriorityChanged(this, new EventArgs());
					}
					catch (Exception ex) // catch exceptions on invoke
					{
						Failure.DoException(ex, "While invoking 'PriorityChanged' event");
					}
				}
			}
		}

		/// <summary>
		/// gibt das verhalten bei tastatureingaben auf ein gui-element an oder legt es fest
		/// </summary>
		[
		System.ComponentModel.Description("gibt das verhalten bei tastatureingaben auf ein gui-element an oder legt es fest."),
		System.ComponentModel.DefaultValue(Siemens.OptiClient.Plugins.Controls.KeyInputBehavior.LocalOnly)
		]
		public KeyInputBehavior KeyInputBehavior
		{
			get
			{
				return m_eKeyInputBehavior;
			}
			set
			{
				// nur wechseln, wenn es sich geändert hat
				if (m_eKeyInputBehavior == value)
				{
					return;
				}

				// ist das ereignis verdrahtet
				m_eKeyInputBehavior = value;
				// Exceptions from handlers are only written when Trace is active; otherwise they
				// are dropped. The new value stays stored either way.
				if (this.KeyInputBehaviorChanged != null)
				{
					// rufe das ereignis auf
					try
					{
						this.KeyInputBehaviorChanged(this, new EventArgs());
					}
					catch (Exception eException)
					{
						if (Trace.Active)
						{
							Trace.WriteLine("error while invoking 'KeyInputBehaviorChanged' event:" + eException.ToString(), "PCTRL");
						}
					}
				}
			}
		}

		/// <summary>
		/// löst das ereignis aus, wenn eine taste gedrückt wurde und an andere gesendet werden soll
		/// </summary>
		internal void InvokeBroadcastInputEvent(GlobalInputEventArgs e)
		{
			// Exceptions from broadcast handlers are caught, so a failing global-input member does
			// not break this control's key processing.
			if (m_globalinputeventhandlerInnerBroadcastInput != null)
			{
				try
				{
					m_globalinputeventhandlerInnerBroadcastInput(this, e);
				}
				catch (Exception eException)
				{
					if (Trace.Active)
					{
						Trace.WriteLine("error while invoking 'BroadcastInput' event:" + eException.ToString(), "PCTRL");
					}
				}
			}
		}

		/// <summary>
		/// The explicit implementation makes Priority visible only through IGlobalInputMember. It
		/// returns the same value as GlobalInputPriority.
		/// </summary>
		int IGlobalInputMember.Priority 
		{
			get
			{
				return m_iGlobalInputPriority;
			}
		}

		/// <summary>
		/// die priorität hat sich verändert
		/// </summary>
		event EventHandler IGlobalInputMember.PriorityChanged
		{
			// Routed to a private field so the GlobalInputPriority setter can raise the event
			// itself.
			add
			{
				m_eventhandlerInnerPriorityChanged += value;
			}
			remove
			{
				m_eventhandlerInnerPriorityChanged -= value;
			}
		}

		/// <summary>
		///  innteres event für PriorityChanged
		/// </summary>
		private EventHandler m_eventhandlerInnerPriorityChanged;

		/// <summary>
		/// eine tastatureingabe soll an andere gesendet werden
		/// </summary>
		event GlobalInputEventHandler IGlobalInputMember.BroadcastInput
		{
			add
			{
				m_globalinputeventhandlerInnerBroadcastInput += value;
			}
			remove
			{
				m_globalinputeventhandlerInnerBroadcastInput -= value;
			}
		}

		/// <summary>
		///  inneres event für BroadcastInput
		/// </summary>
		private GlobalInputEventHandler m_globalinputeventhandlerInnerBroadcastInput;

		/// <summary>
		/// will be called from globalinput when a key has been pressed, to make process the key
		/// 
		/// return true, if the key should be dispatched to all other controls registered at global-input, or false if the key is not used so should be processed by the active control
		/// </summary>
		bool IGlobalInputMember.ProcessInput(GlobalInputEventArgs data)
		{
			// welches verhalten bezüglich der tastatur wurde angegeben
			if (m_eKeyInputBehavior == KeyInputBehavior.PreventLocal)
			{
				// nehme keine tastendrücke an
				return false;
			}

			// egal welche, wir hetteln sie alle ab
			InputType inputtype = data.Type;
			// Every behaviour other than PreventLocal, including Passive, runs the control's own
			// OnKey handlers. The returned Handled flag tells the caller whether this control
			// consumed the key.
			switch(inputtype)
			{
				case Siemens.OptiClient.Plugins.Controls.InputType.KeyDown:

					// keydown
					KeyEventArgs keys = new KeyEventArgs(data.KeyCode);

					// ant locale on key down
					OnKeyDown(keys);

					// is it answered now?
					return keys.Handled;

				case Siemens.OptiClient.Plugins.Controls.InputType.KeyUp:

					// keyup
					KeyEventArgs keyup = new KeyEventArgs(data.KeyCode);

					// ant locale on key up
					OnKeyUp(keyup);

					// is it answered now?
					return keyup.Handled;

				case Siemens.OptiClient.Plugins.Controls.InputType.KeyPress:
					
					// keypress
					KeyPressEventArgs keypress = new KeyPressEventArgs(data.KeyChar);

					// ant locale on key press
					OnKeyPress(keypress);

					// is it answered now?
					return keypress.Handled;

				// Unknown input types are reported as not handled.
				default:
					return false;
				
			}
		}

		/// <summary>
		/// wird aufgerufen, wenn eine taste gedrückt wurde
		/// 
		/// diese methode fragt bei allen anderen vrhandenen controls nach ob diese den tastendruck bearbeiten wollen
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			// wir versuchen eine tastatureingabe besser ins vrfahren zu bringen
			if (Trace.Active)
			{
				// Flow: Passive leaves everything to the base. Help, F1, key code 227 and Ctrl+F4
				// go to the base unchanged. Otherwise the key goes to the innermost active control
				// (unless PreventLocal), and if that does not process it, the key is broadcast.
				Trace.WriteLine("ProcessKeyPreview - KeyInputBehavior = " 
					+ m_eKeyInputBehavior.ToString(), "PCTRL");
			}

			// wenn es uns nicht interessiert
			if (m_eKeyInputBehavior == KeyInputBehavior.Passive)
			{
				// Passive means no local forwarding and no broadcast.
				return base.ProcessKeyPreview(ref m);
			}
			
			// check specials
			switch(m.Msg == 258 ? -1 : (int) m.WParam)
			{
				// hilfe-taste drücken/loslassen
				case (int) Keys.Help:

					// lets base check
					return base.ProcessKeyPreview(ref m);

				// F1 drücken/loslassen - damnit wird das context help angezeigt
				case (int) Keys.F1:

					// lets base check
					return base.ProcessKeyPreview(ref m);

				// tastencode 227 drücken/loslassen
				case 227:

					// lets base check
					return base.ProcessKeyPreview(ref m);

				// F4 drücken - mit ctrl wird es vom bootloader verarbeitet
				case (int) Keys.F4:

					// des LParam wird zurzeit nicht verwendet - also 0
					int lParam = (int) m.LParam;

					// if it ctrl + f4, we want the bootloader to do it
					if (ModifierKeys == Keys.Control)
					{
						// lets base check
						return base.ProcessKeyPreview(ref m);
					}

					// tje!
					break;
			}

			// this is invoked by the base, when processing tab, arrows and others
			bool processed = false;

			// prüfe ob das eigene control das auch verarbeiten will
			if(KeyInputBehavior != KeyInputBehavior.PreventLocal)
			{
				// we need to walk up the chain of activated containers to find the last active control
				Control activecontrol = ActiveControl;

				// walk the chain
				while (activecontrol != null)
				{
					// try container control
					IContainerControl ic = activecontrol as IContainerControl;
					// Descend through nested containers, because the key belongs to the innermost
					// focused control rather than to an outer container.
					if (ic != null && ic.ActiveControl != null)
						activecontrol = ic.ActiveControl;
					else
						break;
				}

				// continue, if there is an active control
				if (activecontrol != null)
				{
					// get a reference to the members 'ProcessKeyEventArg' - we got this only on the base class Windows.Forms.Control, so we have to walk up the chain first
					Type type = activecontrol.GetType();
					// ProcessKeyEventArgs is protected on Control. A NonPublic|Instance lookup on
					// the derived type also returns inherited protected methods, so it is found
					// here.
					MethodInfo methodinfo = type.GetMethod("ProcessKeyEventArgs", BindingFlags.NonPublic | BindingFlags.Instance);
					// The lookup walks from the concrete type upward and stops before Control. If
					// no type in between declares IsSpecialWindowsKey, the check is skipped.
					MethodInfo methodinfospecial = null;

					// walk the chain, until we find 'IsSpecialWindowsKey'
					while ((methodinfospecial == null) && (type != null) && (type != typeof(Control)))
					{
						// try find more special
						methodinfospecial = type.GetMethod("IsSpecialWindowsKey", BindingFlags.NonPublic | BindingFlags.Instance);

						// next one
						type = type.BaseType;
					}

					// check for this obscure method 
					if (methodinfospecial != null)
					{
						// check if special-windows-key is activ
						bool b = (bool) methodinfospecial.Invoke(activecontrol, new object[] { ((Keys) m.WParam.ToInt32())});
						// Returning false leaves the message to normal dispatch. RichTextBox is
						// treated the same way further down. When processing did not consume the
						// key and the behaviour is not Passive, messages 256, 257 and 258
						// (WM_KEYDOWN, WM_KEYUP, WM_CHAR) are broadcast; for WM_CHAR the WParam is
						// a character, hence the char cast. The final true marks every remaining
						// message as consumed, whether it was handled locally, broadcast, or
						// neither.
						if (b)
						{
							// dont process -  
							return false;
						}
						else
						{
							// save that we are done here
							processed = (bool) methodinfo.Invoke(activecontrol, new object[]{m});
						}
					}

					// as a special, RichTextBox is so advanced, its not going to be on its own
					if (activecontrol is RichTextBox)
					{
						// don't do anything on such cases
						return false;
					}

					// save that we are done here
					if (methodinfospecial == null)
						processed = (bool) methodinfo.Invoke(activecontrol, new object[]{m});
				}
				else
				{
					// save that we are done here
					processed = base.ProcessKeyEventArgs(ref m);
				}
			}

			// check if others want it
			if (KeyInputBehavior != KeyInputBehavior.Passive)
			{
				// check if not by local
				if (!processed)
				{
					// check the params of the message
					if (m.Msg == 256)
					{
						// keydown - lets just broadcast it to allthose that are registered to the global input mechanism
						InvokeBroadcastInputEvent(new GlobalInputEventArgs((Keys) m.WParam.ToInt32(), true));
					}
					else if (m.Msg == 257)
					{
						// keyup - lets just broadcast it to allthose that are registered to the global input mechanism
						InvokeBroadcastInputEvent(new GlobalInputEventArgs((Keys) m.WParam.ToInt32(), false));
					}
					else if (m.Msg == 258)
					{
						// keypress - lets just broadcast it to allthose that are registered to the global input mechanism
						InvokeBroadcastInputEvent(new GlobalInputEventArgs((char) m.WParam.ToInt32()));
					}
				}
			}

			// alle tastendrücke auf diese art werden jetzt von diesem control erzeugt
			return true;
		}
	}
}
