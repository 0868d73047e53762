using System;
using System.Net;
using System.Net.Sockets;

namespace Siemens.Runtime
{
	/// <summary>
	/// Network helpers.
	/// </summary>
	public static class Net
	{
		/// <summary>
		/// The own IP address the machine reaches the server by (host name or address); without a
		/// server, or when it cannot be resolved, the first IPv4 address of the machine; "" when
		/// there is none.
		/// </summary>
		public static string GetAutoIpAddress(string sServer)
		{
			try
			{
				if (!string.IsNullOrEmpty(sServer))
				{
					string sHost = sServer.Split(':')[0];
					// A datagram socket sends nothing on Connect; it only picks the route.
					using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
					{
						socket.Connect(sHost, 5060);
						return ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetAutoIpAddress - '" + sServer + "' not reachable: " + ex.Message, "RUNTM");
			}

			foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
			{
				if (address.AddressFamily == AddressFamily.InterNetwork)
				{
					return address.ToString();
				}
			}
			return "";
		}
	}
}
