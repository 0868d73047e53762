using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// LocalOnly, PreventLocal and Normal choose whether key input is handled locally, kept from
	/// local handling, or handled in both ways.
	/// </summary>
	public enum KeyInputBehavior{LocalOnly, PreventLocal, Normal, Passive, KeyDown, Tab, PassAll, None = Passive}

	public enum InputType{KeyUp, KeyDown, KeyPress}

	/// <summary>
	/// This delegate is necessary for the GlobalInput mechanism.
	/// </summary>
	public delegate void GlobalInputEventHandler(object sender, GlobalInputEventArgs e);

	public interface IGlobalInputMember
	{
        /// <summary>
        /// A priority of 0 means that the control does not want to get any 
        /// global input events.
        /// </summary>
        int Priority { get; }
        event EventHandler PriorityChanged;

        event GlobalInputEventHandler BroadcastInput;

        /// <summary>
        /// Return true, if the control did something (e.g. processed the input data)
        /// and the input should not be distributed to other controls.
        /// </summary>
        bool ProcessInput(GlobalInputEventArgs data);
	}
}
