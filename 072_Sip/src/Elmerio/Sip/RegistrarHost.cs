/*
 * Holds one registrar endpoint as read-only host, port, priority and weight values, and orders
 * such endpoints with a comparer: lower priority sorts first, higher weight sorts first within
 * equal priority, and null sorts before any instance.
 */
using System.Collections.Generic;

namespace Elmerio.Sip
{
	internal class RegistrarHost
	{
		private string _host;
		private int _port;
		private int _priority;
		private int _weight;

		internal RegistrarHost(string host,int port,int priority,int weight)
		{
			_host = host;
			_port = port;
			_priority = priority;
			_weight = weight;
		}

		internal RegistrarHost()
		{
			_host = string.Empty;
			_port = 0;
			_priority = 0;
			_weight = 0;
		}
		
		internal string Host
		{
			get { return _host; }
		}
		
		internal int Port
		{
			get { return _port; }
		}
		
		internal int Priority
		{
			get { return _priority; }
		}

		internal int Weight
		{
			get { return _weight; }
		}

		public override string ToString()
		{
			return string.Format("RegistrarHost[host={0}, port={1}, priority={2}, weight={3}]",
				_host, _port, _priority, _weight);
		}
	}

	internal class RegistrarHostComparer : IComparer<RegistrarHost>
	{
		public virtual int Compare(RegistrarHost x, RegistrarHost y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;

				return -1;
			}

			if (y == null)
				return 1;

			if( x.Priority == y.Priority)
			{
				if( x.Weight == y.Weight )
					return 0;

				if( x.Weight > y.Weight )
					return -1;

				return 1; // x.Weight < y.Weight
			}

			// Example: priorities 10 and 20 put x after y (returns 1); with equal priority 10,
			// weights 5 and 3 put the weight-5 host first.
			if( x.Priority > y.Priority )
				return 1; // x.Priority > y.Priority

			return -1; // x.Priority < y.Priority
		}
	}
}
