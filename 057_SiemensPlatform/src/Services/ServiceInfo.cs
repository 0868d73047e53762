using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// The status entries of one service, shown in the component info; its state is the worst
	/// state of its entries.
	/// </summary>
	public class ServiceInfo : IEnumerable<ServiceInfoItem>
	{
		#region Fields

		private readonly string _name;
		private readonly List<ServiceInfoItem> _items = new List<ServiceInfoItem>();

		#endregion


		#region Events

		public event EventHandler<ServiceInfoItemEventArgs> Added;

		public event EventHandler<ServiceInfoItemEventArgs> Removed;

		#endregion


		public ServiceInfo(string name)
		{
			_name = name;
		}


		#region Properties

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Error if an entry is in error, else Warning if one warns, else Ok.
		/// </summary>
		public ServiceInfoState State
		{
			get
			{
				ServiceInfoState state = ServiceInfoState.Ok;
				foreach (ServiceInfoItem item in this)
				{
					if (item.State > state)
					{
						state = item.State;
					}
				}
				return state;
			}
		}

		#endregion


		#region Methods

		public void Add(ServiceInfoItem item)
		{
			lock (_items)
			{
				_items.Add(item);
			}
			if (Added != null)
			{
				Added(this, new ServiceInfoItemEventArgs(item));
			}
		}

		public void Remove(ServiceInfoItem item)
		{
			lock (_items)
			{
				if (!_items.Remove(item))
				{
					return;
				}
			}
			if (Removed != null)
			{
				Removed(this, new ServiceInfoItemEventArgs(item));
			}
		}

		/// <summary>
		/// Enumerates a copy, so entries may come and go meanwhile.
		/// </summary>
		public IEnumerator<ServiceInfoItem> GetEnumerator()
		{
			lock (_items)
			{
				return ((IEnumerable<ServiceInfoItem>)_items.ToArray()).GetEnumerator();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
