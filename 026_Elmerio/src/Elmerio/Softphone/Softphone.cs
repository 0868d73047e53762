/*
 * Builds and owns the softphone provider. The constructor creates the SIP service provider,
 * attaches an audio connection service and a sound service to its line and call managers, and
 * starts a remote control service over them. The first instance constructed is kept in a static
 * field and read through Instance, which the form uses at shutdown.
 * SipServiceProvider_StateChanged receives the provider's state changes, wires the sound service
 * to the provider once it connects, and sets IsConnected to true only on registration. An optional
 * timer, configured in minutes in the registry, periodically trims the process working set through
 * psapi.dll.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Siemens.Communication;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics;

using Siemens.OptiClient.Communication;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.Runtime;
using System.Windows.Forms;
using ServiceProviderState = Siemens.Communication.ServiceProviderState;
using CapabilityFlags = Siemens.OptiClient.SoundService.Audio.CapabilityFlags;

using Siemens.OptiClient.RemoteControlObjects;


namespace Elmerio.Softphone
{
	/// <summary>
	/// This class implements Softphone object which is serializable.
	/// It has psapi.dll entry point which gets emptyworking set 
	/// for the process.
	/// </summary>

	[Serializable]
	[Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProviderDescription, Parameter(typeof(SIPFunctionalParameters))]
	public class Softphone : Provider
	{

		private Siemens.Communication.SipServiceProvider.ServiceProvider _sipServiceProvider;
		[CLSCompliant(false)]
		public RemoteControlService _remoteControlService;
		private AudioConnectionService _audioConnectionService;
		private Siemens.OptiClient.Communication.SoundService _soundService;
		private static Softphone _softPhoneInstance;
		/// <summary>
		/// Excluded from serialization of this Serializable class, so a deserialized copy has no
		/// timer.
		/// </summary>
		[NonSerialized]
		private System.Threading.Timer _emptyWorkingSetTimer;

		// will be used in EmptyWorkingSet method
		[DllImport("psapi.dll")]
		static extern int EmptyWorkingSet(IntPtr hwProc);

		/// <summary>
		/// Returns the first Softphone constructed; instances created later do not replace it.
		/// </summary>
		internal static Softphone Instance
		{
			get
			{
				return _softPhoneInstance;
			}
		}

		/// <summary>
		/// This constructor initializes the SIPFunctionalParameters.
		/// </summary>
		public Softphone()
            : base(new SIPFunctionalParameters())
        {
            Lng.LngId = Lng.GetLNGIdFromOS();
			// Must come first: the LineManager, CallManager and DeviceFeatureManager properties
			// read from this provider and return null until it is assigned.
			_sipServiceProvider = new Siemens.Communication.SipServiceProvider.ServiceProvider();
			_sipServiceProvider.StateChanged += new EventHandler(SipServiceProvider_StateChanged);

            _audioConnectionService = new AudioConnectionService(this);
            // These managers come from the provider created just above, so the audio service and
            // the provider share the same line and call managers.
            _audioConnectionService.LineManager = LineManager;
            _audioConnectionService.CallManager = CallManager;
            _audioConnectionService.Active = true;


            _soundService = new Siemens.OptiClient.Communication.SoundService(this);
			_soundService.AudioManager.SearchAudioDevices();
			_soundService.AudioManager.SetProviderCapabilityFlags(CapabilityFlags.CheckAudioControllers | CapabilityFlags.RingerControl);

            // Must follow the sound service setup, because the SoundService property returns the
            // field assigned above and would pass null if called earlier.
            _remoteControlService = new RemoteControlService(this.CallManager, this.LineManager, this.DeviceFeatureManager, this.SoundService, _sipServiceProvider);
            _remoteControlService.Start();

			// Only the first instance is stored, so the form's shutdown code acts on that
			// instance's provider.
			if (_softPhoneInstance == null)
			{
				_softPhoneInstance = this;
			}

            Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.RemoteControlRequestProcessorFactory.Register();


			#region Timer for Empty WorkingSet of the Process.
			// The value is in minutes; 0 disables the timer.
			int timerInterval = Registry.ReadInt32(Registry.RegistryRoots.LocalMachine, @"Software\Siemens\openScape", "ClearMemoryEachXMinutes", 2, false);
			if (timerInterval != 0)
			{
				Trace.WriteLine("Creating timer for clearing memory", "SOFTP");

				System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(
					delegate(object e)
					{
						// this will  free the unused memory of the process
						// reduce the memory of the process
						Trace.WriteLine("Clearing memory", "SOFTP");
						// Runs on a thread-pool thread at each tick, and the return value of
						// EmptyWorkingSet is ignored.
						EmptyWorkingSet(System.Diagnostics.Process.GetCurrentProcess().Handle);
					}
				);

				// ClearMemoryEachXMinutes is in minutes, convert to milliseconds
				timerInterval = timerInterval * 60000;
				// The same interval is used as the due time and the period. For example, 2 minutes
				// gives 120000 ms, so the first trim comes after two minutes and then every two
				// minutes. Settings above 35791 minutes exceed the int range once multiplied by
				// 60000.
				_emptyWorkingSetTimer = new System.Threading.Timer(timerDelegate, null, timerInterval, timerInterval);
			}
			else
				Trace.WriteLine("Will not create timer for clearing memory", "SOFTP");

			#endregion
		}

        /// <summary>
        /// Reads the provider's current State rather than using sender or e.
        /// </summary>
        public void SipServiceProvider_StateChanged(object sender, EventArgs e)
        {
            switch (_sipServiceProvider.State)    // process event depending on the new state
            {
                case ServiceProviderState.Connected:
                    {
                        // Connection to the server was sucessful
                        _soundService.AudioServiceProvider = _sipServiceProvider;
                        // The sound service receives the provider and its LineManager only when
                        // the state is Connected.
                        _soundService.LineManager = _sipServiceProvider.LineManager;
                        // Connecting alone does not count as connected; IsConnected becomes true
                        // only when the state is Registered.
                        IsConnected = false;
                        break;
                    }

                case ServiceProviderState.Disconnected:
                case ServiceProviderState.UnInitialized:
                case ServiceProviderState.Failed:
                    {
                        IsConnected = false;
                        break;
                    }

                // States not listed here leave IsConnected unchanged.
                case ServiceProviderState.Registered:
                    {
                        IsConnected = true;
                        break;
                    }
            }
        }

		///<summary>
		///This property gets the SoundService.
		///This property has been marked as CLSCompliant(false)
		///</summary>
		[CLSCompliant(false)]
		public Siemens.OptiClient.Communication.SoundService SoundService
		{
			get
			{
				return _soundService;
			}
		}

		/// <summary>
		/// gets DeviceFeatureManager from sipservice provider.
		/// </summary>
		public Siemens.Communication.DeviceFeatureManager DeviceFeatureManager
		{
			get
			{
				// The three manager properties return null only while _sipServiceProvider is
				// unset.
				if (_sipServiceProvider != null)
				{
					return _sipServiceProvider.DeviceFeatureManager;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// This property gets the LineManager from sipservice provider.
		/// </summary>
		public Siemens.Communication.LineManager LineManager
		{
			get
			{
				if (_sipServiceProvider != null)
				{
					return _sipServiceProvider.LineManager;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// This property gets the CallManager from sipservice provider.
		/// </summary>
		public Siemens.Communication.CallManager CallManager
		{
			get
			{
				if (_sipServiceProvider != null)
				{
					return _sipServiceProvider.CallManager;
				}
				else
				{
					return null;
				}
			}

		}

		/// <summary>
		/// Gets the SipServiceProvider.
		/// This poperty has been marked as CLSCompliant(false)
		/// </summary>
		[CLSCompliant(false)]
		public Siemens.Communication.SipServiceProvider.ServiceProvider SipServiceProvider
		{
			get
			{
				return _sipServiceProvider;
			}
		}

		/// <summary>
		/// Gets ServiceProviderState.
		/// </summary>
		public ServiceProviderState ServiceProviderState
		{
			get
			{
				// Reports Disconnected when there is no provider.
				if (_sipServiceProvider != null)
				{
					return _sipServiceProvider.State;
				}
				else

					return ServiceProviderState.Disconnected;
			}
		}
    }
}
