using Siemens.Collections;
using Siemens.Diagnostics;
using Siemens.OptiClient.Dlc.Audio;

namespace Siemens.Audio
{
	/// <summary>
	/// The collection of controls.
	/// </summary>
	public class ControlCollection : ThreadSafeCollection
	{
		/// <summary>
		/// Add control in to this collection.
		/// </summary>
		/// <param name="controls">To added control instance</param>
		public virtual void Add(Control controls)
		{
			InnerList.Add(controls);
		}

		/// <summary>
		/// Remove control from the collection.
		/// </summary>
		/// <param name="controls">To be removed control instance</param>
		public virtual void Remove(Control controls)
		{
			InnerList.Remove(controls);
		}

		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="iIndex">Index</param>
		/// <returns>Value</returns>
		public virtual Control this[int iIndex]
		{
			get { return ((Control)InnerList[iIndex]); }
		}

		/// <summary>
		/// Creator
		/// </summary>
		public ControlCollection()
		{
		}

		internal ControlCollection(int iDeviceApiIndex, uint connections, uint destination)
		{
			// One line record is reused for every source, so each pass resets its size,
			// destination and source fields before the query.
			API.MIXERLINE mixerLine = new API.MIXERLINE();
			//For all the sources
			for (uint iSource = 0; iSource < connections; iSource++)
			{
				//Get the sources.
				mixerLine.cbStruct = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERLINE));
				mixerLine.dwDestination = destination;
				mixerLine.dwSource = iSource;
				// Flag 1 looks up the line by destination and source index; the result is not
				// checked, so a failure can leave the previous pass's values in the record.
				API.MixerGetLineInfo((uint)iDeviceApiIndex, ref mixerLine, 1u); //get line info by source

				//There is no controls in this line
				if (mixerLine.cControls <= 0)
					continue;

				// Only sources that report at least one control are added, so positions in this
				// collection may not line up with source indexes.
				Control Control = new Control();
				Control.DeviceID = (uint)iDeviceApiIndex;
				Control.ComponentType = mixerLine.dwComponentType;
				Control.ControlName = mixerLine.szName;
				Control.LineID = mixerLine.dwLineID;
				Control.LineSource = mixerLine.dwSource;

				if (Control.HasVolume)
				{
					if (Trace.Active)
						T.W("Channel Source line type: " + mixerLine.dwComponentType +
							", LineName: " + mixerLine.szName + ", lineID: " + mixerLine.dwLineID + " has volume");
					//Volume value limit
					Control.MaxVolume = Control.GetMaximumVolume();
					// The range is read only when the line reports a volume control.
					Control.MinVolume = Control.GetMinimumVolume();
				}
				else
				{
					if (Trace.Active)
						T.W("Channel Source line type: " + mixerLine.dwComponentType +
							", LineName: " + mixerLine.szName + ", lineID: " + mixerLine.dwLineID +
							" doesnt have volume");
				}

				// Index keeps the real source number, which can differ from the item's position
				// here when earlier sources were skipped.
				Control.Index = (int)iSource;
				Add(Control);
			}
		}
	};
}
