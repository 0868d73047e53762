/*
 * Immutable event data that carries a domain name and the source of a registrar server change. The
 * constructor sets both values and they are read back only through read-only properties.
 */
using System;

namespace Elmerio.Sip
{
	[Serializable]
	public class RegistrarServerChangedEventArgs : EventArgs
	{
		private string _domainName;

		private RegistrarServerChangedSource _changeSource;

		public RegistrarServerChangedEventArgs(string domainName, RegistrarServerChangedSource eChangeSource)
		{
			_domainName = domainName;
			_changeSource = eChangeSource;
		}

		public string DomainName
		{
			get
			{
				string domainName = _domainName;
				return domainName;
			}
		}

		public RegistrarServerChangedSource ChangeSource
		{
			get
			{
				RegistrarServerChangedSource changeSource = _changeSource;
				return changeSource;
			}
		}
	}
}
