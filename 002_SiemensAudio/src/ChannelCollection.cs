using Siemens.Collections;
using Siemens.Diagnostics;
using Siemens.OptiClient.Dlc.Audio;

namespace Siemens.Audio
{
	/// <summary>
	/// The collection of channels.
	/// </summary>
	public class ChannelCollection : ThreadSafeCollection
	{
		/// <summary>
		/// Add channel in to this collection.
		/// </summary>
		/// <param name="channelAdd">To added channel instance</param>
		public virtual void Add(Channel channelAdd)
		{
			InnerList.Add(channelAdd);
		}

		/// <summary>
		/// Remove channel from the collection.
		/// </summary>
		/// <param name="channelRemove">To be removed channel instance</param>
		public virtual void Remove(Channel channelRemove)
		{
			InnerList.Remove(channelRemove);
		}

		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="iIndex">Index</param>
		/// <returns>Value</returns>
		public virtual Channel this[int iIndex]
		{
			get { return ((Channel)InnerList[iIndex]); }
		}

		/// <summary>
		/// Creator
		/// </summary>
		public ChannelCollection()
		{
		}
		/// <summary>
		/// Creator
		/// </summary>
		public ChannelCollection(int iDeviceApiIndex)
		{
			//Get the capabilities 
			API.MIXERCAPS mixerCapability = new API.MIXERCAPS();
			// One line record is reused for every destination, so each pass must reset its size
			// field and destination index before the query.
			API.MIXERLINE mixerLine = new API.MIXERLINE();
			// The result of this call is not checked; if it fails, cDestinations stays zero and
			// the collection ends up empty.
			API.MixerGetDevCaps((uint)iDeviceApiIndex, ref mixerCapability, System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERCAPS)));
			////For all the destinations
			for (uint iDestination = 0; iDestination < mixerCapability.cDestinations; iDestination++)
			{
				//Get the destinations.
				mixerLine.cbStruct = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERLINE));
				mixerLine.dwDestination = iDestination;
				// Flag 0 looks up the line by destination index; the result is not checked, so a
				// failure leaves the previous pass's values in the record.
				API.MixerGetLineInfo((uint)iDeviceApiIndex, ref mixerLine, 0u); //get line info by destination
				Channel Channel = new Channel();
				Channel.DeviceID = (uint)iDeviceApiIndex;
				Channel.ComponentType = mixerLine.dwComponentType;
				Channel.ControlName = mixerLine.szName;
				Channel.LineID = mixerLine.dwLineID;
				Channel.LineSource = mixerLine.dwSource;
				// Every channel from one device gets the same target name.
				Channel.TargetName = mixerCapability.szPname;

				if (Channel.HasVolume)
				{
					if (Trace.Active)
						T.W("Channel Destination line type: " + mixerLine.dwComponentType +
							", CapsName: " + mixerCapability.szPname + ", LineName: " + mixerLine.szName + ", lineID: " + mixerLine.dwLineID + " has volume");
					//Volume value limit
					Channel.MaxVolume = Channel.GetMaximumVolume();
					// The range is read only when the line reports a volume control; otherwise
					// MaxVolume and MinVolume keep their defaults.
					Channel.MinVolume = Channel.GetMinimumVolume();
				}
				else
				{
					if (Trace.Active)
						T.W("Channel Destination line type: " + mixerLine.dwComponentType +
							", CapsName: " + mixerCapability.szPname +
							", LineName: " + mixerLine.szName + ", lineID: " + mixerLine.dwLineID + " doesn't have volume");
				}

				// The destination's connection count sets how many source lines are scanned for
				// this channel.
				Channel.Controls = new ControlCollection(iDeviceApiIndex, mixerLine.cConnections, iDestination);
				Add(Channel);
			}
		}
	};
}
