using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.PluginModel;

namespace Siemens.Platform.VirtualChannel
{
	/// <summary>
	/// The virtual channel to the softphone over its named pipe (there is no Citrix channel here):
	/// messages are written to the pipe "ODCSoftphoneRequestChannel", the replies and events come
	/// back on a pipe of this process and go to the listeners. The pipe is opened when the first
	/// listener is added.
	/// </summary>
	public class PipeVirtualChannel : IService, IVirtualChannel, IVirtualChannelService
	{
		#region Fields

		/// <summary>
		/// The softphone's request pipe.
		/// </summary>
		public const string PipeName = "ODCSoftphoneRequestChannel";

		/// <summary>
		/// Milliseconds a write waits for the pipe to connect.
		/// </summary>
		private const int ConnectTimeout = 10000;

		private static readonly Trace _trace = new Trace("VCHNL", "PipeVirtualChannel");

		private readonly List<IVirtualChannelListener> _listeners = new List<IVirtualChannelListener>();
		private readonly ManualResetEvent _connected = new ManualResetEvent(false);
		private PipeManagerBiDirectionClient _pipe;

		#endregion


		#region Constructors

		public PipeVirtualChannel(IPluginContext context)
		{
		}

		#endregion


		#region IVirtualChannel Members

		/// <summary>
		/// Sends the message once the pipe is connected; throws when it is not connected in time.
		/// </summary>
		public void Write(string message)
		{
			if (!_connected.WaitOne(ConnectTimeout))
			{
				throw new InvalidOperationException("The pipe '" + PipeName + "' is not connected.");
			}
			_pipe.Write(message);
		}

		#endregion


		#region IVirtualChannelService Members

		public void AddListener(IVirtualChannelListener listener)
		{
			lock (_listeners)
			{
				if (!_listeners.Contains(listener))
				{
					_listeners.Add(listener);
				}
				if (_pipe == null)
				{
					PipeListener pipeListener = new PipeListener(this);
					_pipe = new PipeManagerBiDirectionClient(PipeName, PipeName + "Reply" + System.Diagnostics.Process.GetCurrentProcess().Id, pipeListener, pipeListener);
					_pipe.Initialize();
				}
			}
		}

		#endregion


		#region Methods

		private void OnMessage(string msg)
		{
			IVirtualChannelListener[] listeners;
			lock (_listeners)
			{
				listeners = _listeners.ToArray();
			}
			foreach (IVirtualChannelListener listener in listeners)
			{
				listener.handleMessage(msg);
			}
		}

		private void OnConnectionStateChanged(ConnectionState state)
		{
			_trace.WriteLine("OnConnectionStateChanged", "pipe '{0}' {1}", PipeName, state);
			if (state == ConnectionState.CONNECTED)
			{
				_connected.Set();
			}
			else
			{
				_connected.Reset();
			}
		}

		#endregion


		/// <summary>
		/// Takes the pipe's messages and connection states for the channel.
		/// </summary>
		private class PipeListener : IMessageListener, IConnectionStateListener
		{
			private readonly PipeVirtualChannel _channel;

			public PipeListener(PipeVirtualChannel channel)
			{
				_channel = channel;
			}

			public void handleMessage(string msg)
			{
				_channel.OnMessage(msg);
			}

			public void onConnectionStateChanged(ConnectionState state)
			{
				_channel.OnConnectionStateChanged(state);
			}
		}
	}
}
