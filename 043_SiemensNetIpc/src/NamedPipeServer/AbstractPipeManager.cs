/*
 * Serves as the shared base for the pipe listener managers. The constructor picks the pipe name
 * from registry flags and the current user name. Initialize creates the synchronized channel table
 * and the wait event, then starts a background thread that runs the subclass's Start loop. Pipe
 * channels report their end through RemoveServerChannel, which lowers the count, drops the table
 * entry and wakes the loop. The subclasses' Stop releases waiting server pipes through
 * StopServerPipe, and connection events go to the observer given to the constructor.
 */
using System;
using System.Collections;
using System.Threading;

using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc.NamedPipes;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	public abstract class AbstractPipeManager : IChannelManagerBase, IServerConnectionObserver
	{
		#region Logging

		private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
		#endregion

		#region Variables
		/// <summary>
		/// Maps a pipe's native handle to its server pipe object. The manager loop and
		/// RemoveServerChannel both change it, hence the synchronized wrapper made in Initialize.
		/// </summary>
		protected Hashtable	Pipes;
		protected Int32							numChannels;
		protected Thread						MainThread;
		protected ManualResetEvent	Mre;
		/// <summary>
		/// Capacity limit. Since the loop tests numChannels &lt;= NumberPipes, a new pipe is still
		/// made at 25 channels, so the count can reach 26 before the loop starts waiting.
		/// </summary>
		protected UInt32						NumberPipes = 25;
		protected Boolean						listen = true;
		protected String						PipeName = "MyPipe";
		protected Object						SyncRoot = new Object();
		/// <summary>
		/// Idle limit in milliseconds: the loop stops a pipe whose LastAction is more than 5000 ms
		/// old, unless it is still waiting for a client.
		/// </summary>
		protected const Int32				PIPE_MAX_STUFFED_TIME = 5000;
		protected IServerConnectionObserver serverConnectionObserver;
		#endregion Variables


		#region Registry Names
		private const string TS_KEY = "SOFTWARE\\Siemens\\Fusion\\IPC";
		private const string TS_VALUE = "isTerminalServer";
		private const string PIPE_MODE = "SinglePipeMode";
		private const string FALLBACK_MODE = "FallBackPipeMode";
		#endregion Registry Names
		public AbstractPipeManager(String pipeName)
			: this(pipeName, null)
		{

		}

		protected AbstractPipeManager(String pipeName, IServerConnectionObserver conObserver)
		{
			this.serverConnectionObserver = conObserver;

			// The registry flags count as set only when the stored value is exactly the string
			// "1". In single pipe mode the user name is appended only on a terminal server;
			// otherwise it is appended whenever Environment.UserName is not null, e.g. base name P
			// and user U give P\U.
			if(UseSinglePipeMode())
			{
				log.Debug("Use single pipe mode");

				if(isTerminalServerEnvironment())
				{
					string UserName = Environment.UserName;
					this.PipeName = pipeName + "\\" + UserName;
					log.Info("TerminalServerEnvironment detected - Pipe name will be: " + PipeName);
				}
				else
				{
					log.Info("Normal mode Environment detected - Pipe name will be: " + PipeName);
					this.PipeName = pipeName;
				}
			}
			else
			{
				log.Debug("Use multi pipe mode");

				string UserName = Environment.UserName;
				if (UserName != null)
				{
					this.PipeName = pipeName + "\\" + UserName;
					log.Info("Using pipe name based in the user name: " + PipeName);
				}
				else
				{
					log.Info("Normal pipe name used: " + pipeName);
					this.PipeName = pipeName;
				}
			}

		}

		private bool isTerminalServerEnvironment()
		{
		
			bool isTerminalServer = false;

			String isTerminalServerValue = readRegistry(TS_KEY, TS_VALUE, "0");

			if (isTerminalServerValue.Equals("1"))
			{
				log.Info("TerminalServerEnvironment detected");
				isTerminalServer = true;
			}

			return isTerminalServer;
		
		}

		public void Initialize()
		{
			// Must run before the loop or Stop touch Pipes or Mre, since both are created here and
			// not in the constructor.
			Pipes = Hashtable.Synchronized(new Hashtable());
			this.Mre = new ManualResetEvent(false);
			this.MainThread = new Thread(new ThreadStart(Start));
			this.MainThread.IsBackground = true;
			this.MainThread.Name = "Main Pipe Thread";
			this.MainThread.Start();
		}

		/// <summary>
		/// Ends the manager's idle wait early; does nothing before Initialize or after a Stop that
		/// set Mre to null.
		/// </summary>
		public void WakeUp()
		{
			if (this.Mre != null)
				this.Mre.Set();
		}

		internal abstract void Start();
		public abstract void Stop();

		/// <summary>
		/// Connects a short-lived client to the pipe name and closes it at once, so that a server
		/// thread blocked waiting for a client returns; any error is logged and swallowed.
		/// </summary>
		protected void StopServerPipe(String pipeToStop)
		{
			try
			{
				ClientPipeConnection clt = new ClientPipeConnection(pipeToStop, null);
				clt.TryConnect();
				clt.Close();
			}
			catch(Exception ex)
			{
				log.Error("Caught an unexpected exception while stopping server pipe, details: ", ex);
			}
		}

		protected void StopServerPipe()
		{
			this.StopServerPipe(this.PipeName);
		}

		/// <summary>
		/// param must box an Int32, or the cast throws InvalidCastException. The count is lowered
		/// even when the handle is not in the table.
		/// </summary>
		public void RemoveServerChannel(Object param)
		{
			Int32 handle = (Int32)param;
			Interlocked.Decrement(ref numChannels);
			log.Info("Decrement number of channels: " + numChannels.ToString());
			this.Pipes.Remove(handle);
			this.WakeUp();
		}

		public Int32 NumberChannels
		{
			get	{ return this.numChannels; }
		}

		#region IServerConnectionObserver members
		/// <summary>
		/// Invoke method on the delegated <see cref="IServerConnectionObserver">
		/// connection observer object</see>.
		/// </summary>
		/// <param name="channel">Communication object the client connected to.</param>
		public virtual void OnClientConnected(IChannelWriter channel)
		{
			serverConnectionObserver.OnClientConnected(channel);
		}

		/// <summary>
		/// Invoke method on the delegated 
		/// <see cref="IServerConnectionObserver">connection observer object</see>.
		/// </summary>
		/// <param name="channel">Communication object the client connected to.</param>
		public virtual void OnClientDisconnected(IChannelWriter channel)
		{
			serverConnectionObserver.OnClientDisconnected(channel);
		}
		#endregion

		/// <summary>
		/// Reads from HKEY_LOCAL_MACHINE and returns defaultValue when the subkey or value is
		/// missing or reading throws; any other stored value is turned into its string form.
		/// </summary>
		private string readRegistry(string subKey, string keyName, string defaultValue)
		{
			string ret = defaultValue;

			try
			{
				#region read registry
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);
				if (key != null)
				{
					log.Info("checking entry: " + keyName);
					object obj = key.GetValue(keyName);

					if (obj != null)
					{
						ret = System.Convert.ToString(obj);
					}
				}
				#endregion read registry

			}
			catch (Exception e)
			{
				log.Error("Unable to read Registrykey=" + subKey + ":" + keyName + ", Exception=" + e);
			}

			return ret;
		
		}

		private bool UseSinglePipeMode()
		{
			bool isSinglePipeMode = false;

			String isSinglePipeModeValue = readRegistry(TS_KEY, PIPE_MODE, "0");

			if (isSinglePipeModeValue.Equals("1"))
			{
				log.Info("Use single pipe mode detected");
				isSinglePipeMode = true;
			}

			return isSinglePipeMode;
		
		}

		/// <summary>
		/// This flag defaults to "1", so the fallback stays on unless the registry value exists and
		/// is something other than "1".
		/// </summary>
		public bool ReconnectPipeMode()
		{

			bool fb = false;
			#region PipeMode handling

			String isFallBackPipeModeValue = readRegistry(TS_KEY, FALLBACK_MODE, "1");

			if (isFallBackPipeModeValue.Equals("1"))
			{
				log.Info("Pipe fall back mechanism mode detected");
				fb = true;
			} 
			else
			{
				log.Info("No pipe fall back mechanism will be used");
			}
			#endregion PipeMode handling
			return fb;
		}
	}
}
