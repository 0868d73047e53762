using System;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// This class provides a structure to hold item info objects and also their change events.
	/// </summary>
	public class ServiceInfoItemEventArgs : EventArgs
	{
		/// <summary>
		/// instance of item info object
		/// </summary>
		ServiceInfoItem _infoItem;

		/// <summary>
		/// Carries one status entry for events about that entry.
		/// </summary>
		public ServiceInfoItemEventArgs(ServiceInfoItem infoItem)
		{
			_infoItem = infoItem;
		}

		public ServiceInfoItem InfoItem
		{
			get { return _infoItem; }
		}
	}
}
