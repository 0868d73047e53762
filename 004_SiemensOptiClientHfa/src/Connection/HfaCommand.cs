using System.Windows.Forms;

namespace Siemens.OptiClient.Hfa.Connection
{
	///
	/// <summary>
	///	Class representing a button on the HFA Audio Add-On Softkey panel.
	///	It is constructed by the <see cref="HfaConfiguration"/> class during initialization and passed to the
	///	<see cref="HfaDeviceService"/>.
	/// </summary>
	///
	internal class HfaCommand :
		Siemens.OptiClient.Audio.AudioCommand
	{
		#region constructor
		/// <summary>
		/// contructor
		/// </summary>
		/// <param name="ePredefined">predefined command</param>
		/// <param name="iPriority">priority of key</param>
		/// <param name="commandparams">command parameter</param>
		public HfaCommand(Siemens.OptiClient.Audio.AudioCommand.Predefined ePredefined, int iPriority,
			Siemens.OptiClient.Common.Commands.CommandParam[] commandparams) :
			base(ePredefined,iPriority,commandparams)
		{
		}

		/// <summary>
		/// contructor 
		/// </summary>
		/// <param name="ePredefined">predefined command</param>
		/// <param name="iPriority">priority of key</param>
		public HfaCommand(Siemens.OptiClient.Audio.AudioCommand.Predefined ePredefined, int iPriority) :
			base(ePredefined,iPriority)
		{
		}

		/// <summary>
		/// contructor
		/// </summary>
		/// <param name="sId">ID of the key</param>
		/// <param name="iPriority">priority of the key</param>
		/// <param name="sText">displaytext</param>
		/// <param name="sTooltipText">tooltiptext</param>
		public HfaCommand(string sId, int iPriority, string sText, string sTooltipText) :
			base(sId,iPriority,sText,sTooltipText)
		{
		}

		/// <summary>
		/// contructor
		/// </summary>
		/// <param name="sId">ID of the key</param>
		/// <param name="iPriority">priority of the key</param>
		/// <param name="sText">displaytext</param>
		/// <param name="sTooltipText">tooltiptext</param>
		/// <param name="commandparams">command parameters</param>
		public HfaCommand(string sId, int iPriority, string sText, string sTooltipText, Siemens.OptiClient.Common.Commands.CommandParam[] commandparams) :
			base(sId,iPriority,sText,sTooltipText,commandparams)
		{
		}
		#endregion

		#region properties
		/// <summary>
		/// Checked state of this access key
		/// </summary>
		public bool Checked
		{
			// This property has no override keyword, so it hides the base Checked rather than
			// overriding it. Callers holding an AudioCommand reference reach the base member
			// directly and bypass this internal setter.
			get
			{
				return base.Checked;
			}
			// Only code in this assembly can change the checked state through HfaCommand. The
			// value is stored only in the base class, so both views always agree.
			internal set
			{
				base.Checked = value;
			}
		}

		/// <summary>
		/// <see cref="Siemens.OptiClient.Audio.AudioCommand.Enabled"/>
		/// </summary>
		public bool Enabled
		{
			// Enabled also hides the base member, so the same rule applies to references typed as
			// AudioCommand.
			get
			{
				return base.Enabled;
			}
			// The internal setter lets the add-on enable or disable the softkey while other
			// assemblies can only read it.
			internal set
			{
				base.Enabled = value;
			}
		}
		#endregion
	}
}
