#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// A GroupBox replacement.
	/// </summary>
	[Siemens.Runtime.LngText]
	public class Frame : GroupBox
	{
		//==============================================================================
	    // Public Event Declarations
		//==============================================================================
		/// <summary>
		/// Event that indicates when the value of the ToolTip property has been changed.
		/// </summary>
		public event EventHandler ToolTipTextChanged;

		//==============================================================================
	    // Public Property deklarations
		//==============================================================================
		[Description( "Sets or gets the Text for a ToolTip" )]
		[DefaultValue( "" )]
		public string ToolTipText
		{
			// Returns an empty string until a value is assigned; it never returns null unless null
			// was set explicitly.
			get	{ return m_sToolTipText; }
			set
			{
				 // No equality check, so assigning the same text again still raises
				 // ToolTipTextChanged. A null value is stored as given.
				 m_sToolTipText = value;
				// The null check skips raising the event when no handler is attached; the event is
				// raised after the field is updated.
				if ( ToolTipTextChanged != null )
				{
					ToolTipTextChanged(this, new EventArgs());
				}
			}
		}

		//==============================================================================
	    // Private Member-Variablen
		//==============================================================================
		private string m_sToolTipText = "";
	}
}
