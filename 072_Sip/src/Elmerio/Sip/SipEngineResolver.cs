/*
 * Picks the local IP address the SIP engine should use. It first resolves the registrar and asks
 * SipNetworkTools for the address that reaches it, then falls back to the machine's own DNS entry.
 * The current registrar host backs Host and Port, and SetConnectionData replaces it with a
 * priority-0, weight-0 entry. The last local address chosen is remembered, so a fallback keeps it
 * while the machine still lists it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Elmerio.Sip
{
	internal partial class SipEngineResolver
	{
		private string _host;
		private int _port;
		private bool _rotateAddresses;
		private SipEngine _engine;
		private List<RegistrarHost> _registrarHostList;
		private RegistrarHost _currentRegistrarHost;
		private RegistrarHost _lastRegistrarHost;
		private IPAddress _lastLocalIPAddress;

		#region | Properties |

		internal string Host
		{
			get { return _currentRegistrarHost.Host; }
		}

		internal int Port
		{
			get { return _currentRegistrarHost.Port; }
		}

		#endregion

		#region | Constructors |

		internal SipEngineResolver(SipEngine engine)
		{
			_engine = engine;
			_host = null;
			_port = 0;
			_rotateAddresses = false;
			_registrarHostList = new List<RegistrarHost>();
			// Starts with an empty-host placeholder, so Host and Port return an empty host and
			// port 0 until SetConnectionData is called.
			_currentRegistrarHost = new RegistrarHost();
			_lastRegistrarHost = null;
		}

		#endregion

		#region | Methods |

		/// <summary>
		/// alternativeAddress is handed by ref to SipNetworkTools.GetLocalIPAddress, so its value
		/// afterwards comes from there; any exception is traced and swallowed, and the result is
		/// null when no address is found.
		/// </summary>
		internal IPAddress GetLocalIPAddress(ref IPAddress alternativeAddress)
		{
			IPAddress localIPAddress = null;

			try
			{
				localIPAddress = null;

				if (Resolve())
				{
					localIPAddress = SipNetworkTools.GetLocalIPAddress(_currentRegistrarHost.Host, ref alternativeAddress);
					if (localIPAddress != null)
					{
						Trace("using local IP address '{0}'", localIPAddress);
					}
				}

				if (localIPAddress == null)
				{
					Trace("trying to get the first valid local IP Address ...");

					IPHostEntry localHostEntry = Dns.GetHostEntry(Dns.GetHostName());

					// Check to see first if existing IP Address is still valid. If so the user keeps
					// the same one. If not we grab the first valid IP Address and use that.

					if (_lastLocalIPAddress != null)
					{
						for (int i = 0; i < localHostEntry.AddressList.Length; i++)
						{
							if (localHostEntry.AddressList[i].Equals(_lastLocalIPAddress))
							{
								Trace("automatic detection failed and the old address is still valid --> keeping the last local IP address: {0}", _lastLocalIPAddress);
								// Returning here skips the update below, which needs no change
								// because the field already holds this address.
								return _lastLocalIPAddress;
							}
						}
					}

					// Iterates through listed addresses to the first valid one. Anything other than the
					// loopback adapter should be valid.

					for (int i = 0; i < localHostEntry.AddressList.Length; i++)
					{
						System.Net.IPAddress localAddress = localHostEntry.AddressList[i];

						// IPv6 and loopback entries are skipped, and the first remaining entry
						// wins; if none remain, the result stays null.
						if (localAddress.AddressFamily != AddressFamily.InterNetworkV6)
						{
							if (IPAddress.IsLoopback(localAddress))
							{
								continue;
							}

							localIPAddress = localAddress;
							Trace("Assigned {0} as local IP address ...", localIPAddress);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace("error getting the local IP address for peer: {0}", ex);
			}

			if (localIPAddress != null)
			{
				_lastLocalIPAddress = localIPAddress;
			}

			return localIPAddress;
		}

		internal void NotifyError()
		{
			_rotateAddresses = true;
		}

		internal void Reset()
		{
			_lastRegistrarHost = null;
		}

		internal void SetConnectionData(string host, int port)
		{
			_host = host;
			_port = port;
			_currentRegistrarHost = new RegistrarHost(host, port, 0, 0);
		}

		#endregion

		#region | Diagnostics |

		internal void Trace(string format, params object[] args)
		{
			TraceHelper.Trace(this, format, args);
		}
		
		#endregion
	}
}
