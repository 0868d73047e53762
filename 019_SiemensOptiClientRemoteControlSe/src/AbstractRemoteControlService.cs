/*
 * Abstract base for a plugin service that handles requests arriving over a channel and reacts to
 * clients connecting and disconnecting. Subclasses supply start, stop, request handling and
 * connection events. Private helpers write tagged trace lines that appear only while tracing is
 * active.
 */
using Siemens.OptiClient.Plugins.Services;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.Plugins;
namespace Siemens.OptiClient.RemoteControlService
{
	public abstract class AbstractRemoteControlService : Service, IRequestHandler, IServerConnectionObserver
	{
		public AbstractRemoteControlService (Plugin plugin) : base(plugin)
		{
			TW("CTOR");
		}

		/// <summary>
		/// Adds " (E)" to the name and appends " - " plus the parameters only when they are
		/// non-empty, so "Start" with "x" traces "Start (E) - x".
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
				return;
			}

			TW(sName + " (E) - " + sParameters);
		}

		/// <summary>
		/// A null return traces only the name with " (L)"; otherwise the value's ToString text
		/// follows " - Return = ".
		/// </summary>
		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
				return;
			}

			TW(sName + " (L) - Return = " + oReturn.ToString());
		}

		private void TW(string sText)
		{
			// Nothing is written unless tracing is switched on, and every line carries the
			// "AbRCSRV" category.
			if (!Siemens.Diagnostics.Trace.Active)
				return;

			Siemens.Diagnostics.Trace.WriteLine(sText, "AbRCSRV");
		}

		#region IRequestHandler Interface

		public abstract void		Start					();
		public abstract void		Stop					();

		public abstract void		HandleRequest			(IChannelWriter channel, string rawData);
		public abstract void		HandleRequest			(IChannelWriter channel, string rawData, string clientID);

		// IServerConnectionObserver
		public abstract void		OnClientConnected		(IChannelWriter channel);
		public abstract void		OnClientDisconnected	(IChannelWriter channel);

		public abstract void		OnOpenScapeClientTerminated();

		#endregion
	}
}
