#region Using directives

using System;
using System.ComponentModel;

#endregion

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// A ListBox replacement.
	/// </summary>
	public class Listbox : System.Windows.Forms.ListBox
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
		[Description( "Gets or sets the Text for a ToolTip." )]
		[DefaultValue( "" )]
		public string ToolTipText
		{
			// Starts as an empty string, matching the DefaultValue attribute so the designer does
			// not serialize it.
			get	{ return m_sToolTipText; }
			set
			{
				 // Every assignment raises the event, even if the text is unchanged, and null is
				 // accepted as it stands.
				 m_sToolTipText = value;
				// Checking for null avoids a NullReferenceException when no handler is subscribed.
				// The handler sees the new value because the field is assigned first.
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
