/*
 * Drives a two-line text display and the keypad of a phone service from the state of the focused
 * audio connection. Events from the connection manager, the messenger, the device service and
 * individual connections are posted to m_TaskQueue, and most of them end in SetFocusedConnection.
 * SetFocusedConnection maps the connection state onto the private DeviceStates value. The
 * DeviceState setter stops the timers of the old state, clears the display and starts what the new
 * state needs. Digits collect in m_sCalledId while dialing and become DTMF once a call exists.
 * Menu keys cycle through the focused connection's command list, which m_syncObj guards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Forwards;
using Siemens.OptiClient.DeviceService.States;
using Siemens.OptiClient.PhoneProviderUtils;
using Siemens.OptiClient.PhoneService;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.Stimulus.Param;
using Siemens.Runtime;
using Siemens.Runtime.Threading;

using Timer = System.Timers.Timer;
using String = System.String;
using Convert = System.Convert;

namespace Siemens.OptiClient.Stimulus
{
    /// <summary>
    /// Phone service of the stimulus provider.
    /// </summary>
    public class StimulusPhoneService : PhoneService.PhoneService
    {
        #region Member Variables

        /// <summary>
        /// Stimulus Provider Parameters
        /// </summary>
        internal StimulusParameters m_paramStimulus;

        /// <summary>
        /// Device Service
        /// </summary>
        private DeviceService.DeviceService m_serviceDevice;

        /// <summary>
        /// Connection Service
        /// </summary>
        private ConnectionService m_ConnectionService;

        /// <summary>
        /// Sound Service
        /// </summary>
        private SoundService.SoundService m_SoundService;

        /// <summary>
        /// Focused connection
        /// </summary>
        private AudioConnection m_connectionFocused;

        /// <summary>
        /// List of focusable commands of the current connection
        /// </summary>
        private List<Command> m_listConnenctionCommands;

        /// <summary>
        /// Index of the focused connection commands
        /// </summary>
        private volatile int m_iFocusedConnectionCommandIndex = 0;

        /// <summary>
        /// Connection command for Dtmf transmission
        /// </summary>
        private Command m_ConnectionCommandDtmf;

        /// <summary>
        /// Button command for open connection
        /// </summary>
        Command m_openConnectionCommand = null;

        /// <summary>
        /// Connection paired with m_openConnectionCommand
        /// </summary>
        AudioConnection m_openConnectionCommandConnection = null;

        /// <summary>
        /// Second timer for the regular time display
        /// </summary>
        private System.Timers.Timer timerSecond;

        /// <summary>
        /// Colon toggle of the idle time display
        /// </summary>
        bool m_bIsColonSet = false;

        /// <summary>
        /// Auto-dialing timer 
        /// </summary>
        private System.Timers.Timer timerDialing = null;

        /// <summary>
        /// Timer for resetting not automatically executed operation e.g. after menu navigation
        /// </summary>
        private System.Timers.Timer timerReset;

        /// <summary>
        /// Timer to stop display of DTMF digits
        /// </summary>
        private Timer timerDtmf = null;

        int m_iResetDtmfDisplayTime = 6000;

        private bool m_bDtmfActive;

        string m_sDtmf = "";

        string m_sDtmfTempDisplayLine = "";

        /// <summary>
        /// Synchronisation object for the connection command list
        /// </summary>
        private object m_syncObj = new object();

        /// <summary>
        /// Current device state
        /// </summary>
        private DeviceStates m_eDeviceState = DeviceStates.Unknown;

        /// <summary>
        /// Old device state
        /// </summary>
        private DeviceStates m_eOldDeviceState = DeviceStates.Unknown;

        /// <summary>
        /// Remote phone number
        /// </summary>
        private string m_sCalledId = "";

        /// <summary>
        /// Discretion for the date_time_display
        /// </summary>
        private string m_sDateFormatString;

        /// <summary>
        /// Workaround for missing extra char in chinese
        /// </summary>
        private int m_nExtraCharBecauseofLanguage = 0;

        /// <summary>
        /// Active Forward mode
        /// </summary>
        private Siemens.OptiClient.DeviceService.Forwards.Forward m_ActivePermanentForward;

        /// <summary>
        /// DoNotDisturb
        /// </summary>
        private Siemens.OptiClient.DeviceService.States.State m_DoNotDisturbState;

        /// <summary>
        /// Name Dialing Mode (Vanity)
        /// </summary>
        private Siemens.OptiClient.DeviceService.States.State m_NameDialingState;

        /// <summary>
        /// Last pressed number key for Vanity Dialing
        /// </summary>
        private int lastNumberPressed = -1;

        /// <summary>
        /// Support for Vanity Dialing
        /// </summary>
        private int lastNumberPressedCount = 0;

        /// <summary>
        /// Vanity Dialing Timer
        /// </summary>
        private Timer timerVanity = null;

        /// <summary>
        /// Every event handler posts its work here instead of acting on the raising thread, so
        /// focus, state and display changes run one after another. The constructor starts the queue
        /// and Dispose stops it.
        /// </summary>
        private TaskQueue m_TaskQueue;

        /// <summary>
        /// Messenger_Message updates this flag on the messenger's thread before the hook message is
        /// queued. The queued MessengerMessage therefore sees the latest handset state when it
        /// decides whether a hook-on ends the call.
        /// </summary>
        private bool m_bHookOff = false;

        #endregion

        #region String Localization

        #region Connection States
        /// <summary>
        /// These static readonly texts are each fetched once, when the class is first used, by
        /// section, key and a default text. A language change after that point does not reach them.
        /// </summary>
        private static readonly string l_sDisplayTextUnknown           = Lng.GetString("StimulusPhoneProviderService", "displayTextUnkown.Text",                  "Unbekannt");
        private static readonly string l_sCommandDialing               = Lng.GetString("StimulusPhoneProviderService", "labelCommandDialing.Text",                "Wählen");
        private static readonly string l_sConnectionStateConnecting    = Lng.GetString("StimulusPhoneProviderService", "labelConnectionConnecting.Text",          "Anrufen...");
        private static readonly string l_sConnectionStateBusy          = Lng.GetString("StimulusPhoneProviderService", "labelConnectionBusy.Text",                "Besetzt");
        private static readonly string l_sConnectionStateUnreachable   = Lng.GetString("StimulusPhoneProviderService", "labelConnectionUnreachable.Text",         "Nicht erreichbar");
        private static readonly string l_sConnectionStateRejected      = Lng.GetString("StimulusPhoneProviderService", "labelConnectionRejected.Text",            "Abgewiesen");
        private static readonly string l_sConnectionStateFailed        = Lng.GetString("StimulusPhoneProviderService", "labelConnectionFailed.Text",              "Nicht möglich");
        private static readonly string l_sConnectionStateNotPossible   = Lng.GetString("StimulusPhoneProviderService", "labelConnectionNotPossible.Text",           "derzeit nicht möglich");
        private static readonly string l_sConnectionStateRingback      = Lng.GetString("StimulusPhoneProviderService", "labelConnectionRingback.Text",            "Rufaufbau");
        private static readonly string l_sConnectionStateOnHold        = Lng.GetString("StimulusPhoneProviderService", "labelConnectionOnHold.Text",              "Gehalten");
        private static readonly string l_sCannotInitConnection         = Lng.GetString("StimulusPhoneProviderService", "labelConnectionIdle.Text",                "keine Verbindung");
        private static readonly string l_sConnectionStateConferenced   = Lng.GetString("StimulusPhoneProviderService", "labelConnectionConferenced.Text",          "In Konferenz");

        #endregion
        private static readonly string l_sMenuItemFormat = Lng.GetString("StimulusPhoneProviderService", "menuitemConnectionCommandFormat", "{0}?");
        #endregion

        #region ConnectionCommands

        /// <summary>
        /// A fixed command with id "Dial" and the localized dialing label. Each entry into Dialing
        /// makes AddDialingCommand insert a new instance at index 0 of the command list, with its
        /// Invoked event wired to DialingCommand_Invoked. ClearConnectionCommands finds it by type
        /// to detach that handler.
        /// </summary>
        private sealed class DialingCommand : AudioCommand
        {
            public DialingCommand()
                : base("Dial", 0, l_sCommandDialing, "")
            {
            }
        }

        #endregion

        #region Daten und Zeit
        #region Accessors

        /// <summary>
        /// The Device Service to use.
        /// Default is the MainWindow.DeviceService.
        /// </summary>
        public DeviceService.DeviceService DeviceService
        {
            get
            {
                return m_serviceDevice;
            }
            set
            {
                // Assigning the same instance again returns here, so the same handlers are never
                // attached twice to one device service.
                if (m_serviceDevice == value)
                    return;

                // unregister from the currently connected device service
                if (m_serviceDevice != null)
                {
                    // The manager null checks let a device service without forwards or states
                    // still be used; those handlers only queue a rescan of their manager.
                    if (m_serviceDevice.ForwardsManager != null)
                    {
                        m_serviceDevice.ForwardsManager.ItemAdded -= new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemsChanged);
                        m_serviceDevice.ForwardsManager.ItemRemoved -= new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemsChanged);
                    }

                    if (m_serviceDevice.StatesManager != null)
                    {
                        m_serviceDevice.StatesManager.ItemAdded -= new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(StatesManager_ItemsChanged);
                        m_serviceDevice.StatesManager.ItemRemoved -= new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(StatesManager_ItemsChanged);
                    }

                    m_serviceDevice.UserIdChanged -= new EventHandler(DeviceService_UserIdChanged);
                    m_serviceDevice.Connected -= new EventHandler(DeviceService_Connected);
                    m_serviceDevice.Disconnected -= new EventHandler(DeviceService_Disconnected);
                    // The field still holds the outgoing service at this point, so CheckConnected
                    // derives the state and IsConnected from that service before the new one is
                    // stored.
                    CheckConnected();
                }

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.DeviceService = <" + value + ">");

                // set it
                m_serviceDevice = value;

                // register to newly connected device service
                if (m_serviceDevice != null)
                {
                    // Register for callback events on connected device assigned to this session.
                    if (m_serviceDevice.ForwardsManager != null)
                    {
                        m_serviceDevice.ForwardsManager.ItemAdded += new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemsChanged);
                        m_serviceDevice.ForwardsManager.ItemRemoved += new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(ForwardManager_ItemsChanged);
                    }

                    if (m_serviceDevice.StatesManager != null)
                    {
                        m_serviceDevice.StatesManager.ItemAdded += new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(StatesManager_ItemsChanged);
                        m_serviceDevice.StatesManager.ItemRemoved += new DictionaryManager<string, Siemens.OptiClient.Common.Commands.Command>.ItemEventHandler(StatesManager_ItemsChanged);
                    }

                    m_serviceDevice.UserIdChanged += new EventHandler(DeviceService_UserIdChanged);
                    m_serviceDevice.Connected += new EventHandler(DeviceService_Connected);
                    m_serviceDevice.Disconnected += new EventHandler(DeviceService_Disconnected);
                    // One synchronous scan of states and forwards right after subscribing makes
                    // DoNotDisturb, name dialing and the active unconditional forward known
                    // without waiting for an item event. CheckConnected then sets DeviceState from
                    // the new service.
                    RegisterStates();
                    RegisterForwards();
                    CheckConnected();
                }
            }
        }

        /// <summary>
        /// Connection Service
        /// </summary>
        public ConnectionService ConnectionService
        {
            set
            {
                if (m_ConnectionService == value) return;

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.ConnectionService = <" + value + ">");

				m_ConnectionService = value;
            }
        }

        /// <summary>
        /// The Sound Service to use.
        /// Default is the EntryPoint.PhoneService.SoundService
        /// </summary>
        internal SoundService.SoundService SoundService
        {
            set
            {
                // Moves the Invoked handlers of the green and red commands from the old sound
                // service to the new one. Green starts the collected number while in Dialing; red
                // discards that number.
                if (m_SoundService == value)
                    return;

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.SoundService = <" + value + ">");

				if (m_SoundService != null)
                {
                    m_SoundService.GreenCommand.Invoked -= new Command.InvokedEventHandler(GreenCommand_Invoked);
                    m_SoundService.RedCommand.Invoked -= new Command.InvokedEventHandler(RedCommand_Invoked);
                }

                m_SoundService = value;

                if (m_SoundService != null)
                {
                    m_SoundService.GreenCommand.Invoked += new Command.InvokedEventHandler(GreenCommand_Invoked);
                    m_SoundService.RedCommand.Invoked += new Command.InvokedEventHandler(RedCommand_Invoked);
                }
            }
        }

        /// <summary>
        /// Current DeviceState
        /// </summary>
        private DeviceStates DeviceState
        {
            // This is the single place where the display state changes. The steps run in a fixed
            // order: exit actions of the old state, clear the display, back up the old state,
            // store the new one, then run the entry actions. Entry actions may call
            // SetFocusedConnection, which can set this property again on the same thread.
            get { return m_eDeviceState; }
            set
            {
                // diagnosis mode
                if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService - DeviceState = " + value.ToString());

                // stop all timers
                switch (m_eDeviceState)
                {
                    // Exit actions depend on the state being left. Leaving Dialing stops the
                    // auto-dial timer, and leaving Idle or Connected stops the once-a-second
                    // redraw.
                    case DeviceStates.Dialing:
                        StopDialingTimer();
                        break;
                    case DeviceStates.Idle:
                    case DeviceStates.Connected:
                        StopHalfSecondTimer();
                        break;
                    default:
                        break;
                }

                // clear display
                ClearDisplay();

				// The backup skips the transient states. A sequence Idle → Dialing → Connecting →
				// Connected keeps Idle as the old state throughout; a later Connected → Idle
				// stores Connected. ResetState therefore never returns to Dialing or Connecting.
				if((m_eDeviceState != DeviceStates.Dialing) && 
				   (m_eDeviceState != DeviceStates.Connecting)) 
				{
					m_eOldDeviceState = m_eDeviceState; // backup old DeviceState
				}

                m_eDeviceState = value;

                switch (m_eDeviceState)
                {
                    // With a pending transfer, consultation or handover, going Idle drops that
                    // pending command and its connection and redraws through SetFocusedConnection.
                    // Otherwise the clock is drawn and the one-second redraw starts.
                    case DeviceStates.Idle:
                        if (OpenConnectionCommand != null)
                        {
                            OpenConnectionCommand = null;
                            OpenConnectionCommandConnection = null;
                            SetFocusedConnection();                  // update display now
                        }
                        else
                        {
                            SetIdleDisplay();
                            StartHalfSecondTimer();
                        }
                        break;

                    case DeviceStates.Dialing:
                        StartDialingTimer();
                        AddDialingCommand();
                        FocusedConnectionCommandIndex = 0;
                        break;

                    // At Ringback, a pending "TransferTo" is completed by invoking the focused
                    // connection's "Transfer" command. The pending command is cleared only when
                    // that command exists; otherwise it stays for the Connected entry.
                    case DeviceStates.Ringback:
                        if (OpenConnectionCommand != null)
                        {
                            if (OpenConnectionCommand.Id == "TransferTo")
                            {
                                Command cmdTransfer = GetCommand("Transfer");
                                if (cmdTransfer != null)
                                {
                                    cmdTransfer.Invoke();
                                    OpenConnectionCommand = null;
                                    OpenConnectionCommandConnection = null;
                                    GetConnectionCommands();
                                }
                            }
                        }
                        break;

                    // At Connected, any pending command is cleared, and a "TransferTo" first
                    // invokes "Transfer" if one exists. The command list is rebuilt because
                    // GetConnectionCommands no longer filters out the pending command's id.
                    // Without a pending command, the redraw timer starts so the call duration
                    // keeps updating.
                    case DeviceStates.Connected:
                        if (OpenConnectionCommand != null)
                        {
                            if (OpenConnectionCommand.Id == "TransferTo")
                            {
                                Command cmdTransfer = GetCommand("Transfer");
                                if (cmdTransfer != null) cmdTransfer.Invoke();
                            }

                            OpenConnectionCommand = null;
                            OpenConnectionCommandConnection = null;
                            GetConnectionCommands();
                        }
                        else
                        {
                            StartHalfSecondTimer();
                        }
                        break;

                    // Connecting and the other states have no entry action. The display was just
                    // cleared, and SetFocusedConnection fills it after setting the state.
                    case DeviceStates.Connecting:
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Current connection command
        /// </summary>
        private Command FocusedConnectionCommand
        {
            get
            {
                // Waits up to 5000 ms for the list lock. Null is returned on a timeout, for a null
                // or empty list, or for an index outside the list, so every caller has to handle
                // null.
                if (Monitor.TryEnter(m_syncObj, 5000))
                {
                    Command result = null;
                    if ((m_listConnenctionCommands != null) && (m_listConnenctionCommands.Count > 0) &&
                        (m_iFocusedConnectionCommandIndex >= 0) && (m_iFocusedConnectionCommandIndex < m_listConnenctionCommands.Count))
                    {
                        result = m_listConnenctionCommands[m_iFocusedConnectionCommandIndex];
                    }

                    Monitor.Exit(m_syncObj);
                    return result;
                }
                else
                {
					if (Trace.IsActive)
						Trace.WriteLine("StimulusPhoneProviderService.FocusedConnectionCommand.Get TryEnter timeout; Return=null");

                    return null;
                }
            }
        }

        /// <summary>
        /// Index of the focused connection command
        /// </summary>
        private int FocusedConnectionCommandIndex
        {
            get { return m_iFocusedConnectionCommandIndex; }

            set
            {
				// The index wraps around. With three commands, Delete at index 0 gives -1, which
				// becomes 2, and Down at index 2 gives 3, which becomes 0. With no list or an
				// empty list, the stored index stays unchanged and nothing is drawn.
				if (Monitor.TryEnter(m_syncObj, 5000))
                {
                    // check whether we have a list of commands at all
                    if ((m_listConnenctionCommands == null) || (m_listConnenctionCommands.Count == 0))
                    {
                        Monitor.Exit(m_syncObj);
                        return;
                    }

                    // roll the index
                    int iCount = m_listConnenctionCommands.Count;
                    // Only the count is read under the lock. The wrap uses that captured count,
                    // and the command is fetched afterwards through the getter, which takes the
                    // lock again.
                    Monitor.Exit(m_syncObj);

                    if (value < 0)
                    {
                        value = iCount - 1;
                    }
                    else if (value >= iCount)
                    {
                        value = 0;
                    }

					// store the new index
					m_iFocusedConnectionCommandIndex = value;

                    // update display
                    //  first line: connection state/focused command
                    string commandText;
                    commandText = FocusedConnectionCommand.Text;
                    if (FocusedConnectionCommand is StimulusPhoneService.DialingCommand)
                        commandText = ((StimulusPhoneService.DialingCommand)FocusedConnectionCommand).Text;

                    string line2 = string.Format(l_sMenuItemFormat, commandText);

                    this.ChangeDisplay(1, line2, true); // clears the line first
                    if (iCount > 1)
                    {
                        this.ChangeDisplay(1, CharactersPerDisplayLine - 1, ">");
                    }
                    this.DisplayLine2 = this.DisplayLines[1];
                }
                else
                {
					if (Trace.IsActive)
						Trace.WriteLine("StimulusPhoneProviderService.FocusedConnectionCommandIndex.Set TryEnter timeout");

                    return ;
                }
            }
        }

        /// <summary>
        /// Button command for open connection
        /// </summary>
        private Command OpenConnectionCommand
        {
            get { return m_openConnectionCommand; }
            set { m_openConnectionCommand = value; }
        }

        /// <summary>
        /// Connection paired with OpenConnectionCommand
        /// </summary>
        private AudioConnection OpenConnectionCommandConnection
        {
            get { return m_openConnectionCommandConnection; }
            set { m_openConnectionCommandConnection = value; }
        }

        /// <summary>
        /// Connection command for Dtmf transmission
        /// </summary>
        private Command ConnectionCommandDtmf
        {
            get { return m_ConnectionCommandDtmf; }
            // The Invoked handler is always removed before it is added, so reassigning the same
            // command leaves exactly one subscription. Every assignment also resets m_sDtmf to the
            // new prefix, which discards digits already shown.
            set
            {
                if (m_ConnectionCommandDtmf != null)
                    m_ConnectionCommandDtmf.Invoked -= new Command.InvokedEventHandler(ConnectionCommandDtmf_Invoked);
				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.ConnectionCommandDtmf: Old value: "
				                  + (m_ConnectionCommandDtmf == null ? "null" : m_ConnectionCommandDtmf.ToString()) +
				                  "; new value: " + (value == null ? "null" : value.ToString()));

				m_ConnectionCommandDtmf = value;
                if (m_ConnectionCommandDtmf != null)
                {
                    m_ConnectionCommandDtmf.Invoked += new Command.InvokedEventHandler(ConnectionCommandDtmf_Invoked);
                    m_sDtmf = m_ConnectionCommandDtmf.Text + ": ";
                }
                else
                {
                    m_sDtmf = "";
                }
            }
        }

        /// <summary>
        /// Current receive mode
        /// </summary>
        public Siemens.OptiClient.DeviceService.Forwards.Forward ActivePermanentForward
        {
            get { return m_ActivePermanentForward; }
            set
            {
                if (value == m_ActivePermanentForward) return;
                m_ActivePermanentForward = value;

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.ActivePermanentForward: " + m_ActivePermanentForward);
			}
        }

        /// <summary>
        /// State with name DoNotDisturb or null
        /// </summary>
        public Siemens.OptiClient.DeviceService.States.State DoNotDisturbState
        {
            get { return m_DoNotDisturbState; }
            set
            {
                if (value == m_DoNotDisturbState) return;
                m_DoNotDisturbState = value;

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.DoNotDisturbState: " + m_DoNotDisturbState);
			}
        }

        /// <summary>
        /// State NamesDialing or null
        /// </summary>
        public Siemens.OptiClient.DeviceService.States.State NameDialingState
        {
            // Found by RegisterStates through the id "NameDialing". When it is checked,
            // SetCalledID treats digit keys as multi-tap letters through GetVanityToken.
            get { return m_NameDialingState; }
            set
            {
                if (value == m_NameDialingState) return;
                m_NameDialingState = value;

				if (Trace.IsActive)
				    Trace.WriteLine("StimulusPhoneProviderService.NameDialingState: " + m_NameDialingState);
			}
        }

        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public StimulusPhoneService(StimulusProvider providerStimulus)
            : base(providerStimulus, NumpadFeatures.AllValues, MenuFeatures.Delete | MenuFeatures.Down | MenuFeatures.Enter, 2, new Font("Lucida Console", 10.0F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), 0, 0, 0, 0)
        {
            // The base receives the numpad and menu feature sets, a display font and further
            // values. The order below matters: the timers and the task queue must exist before the
            // final DeviceState = Idle, whose entry action draws the clock and starts timerSecond.
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService._ctor (E)");

            m_paramStimulus = providerStimulus.Parameters;

            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService: initial values set");

        
        // register event handler
            ConnectionManager.ConnectionAdded += new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
            ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
            ConnectionManager.ConnectionStateChanged += new ConnectionEventHandler(ConnectionManager_ConnectionStateChanged);
            Messenger.Message += new Messenger.OnMessage(Messenger_Message);

            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService: event handler registered");

        //timers
            timerSecond = new System.Timers.Timer(1000.0);
            // timerSecond fires every 1000 ms and runs only between StartHalfSecondTimer and
            // StopHalfSecondTimer calls, which are made from the DeviceState setter.
            timerSecond.Elapsed += new ElapsedEventHandler(timerSecond_Elapsed);

            // The auto-dial timer is created only for a positive AutoDialingTime, in milliseconds,
            // so every use checks it for null. SetCalledID restarts it on each key, so with 4000
            // the number is dialed 4 s after the last digit.
            if (m_paramStimulus.Common.AutoDialingTime > 0)
            {
                timerDialing = new Timer(m_paramStimulus.Common.AutoDialingTime);
                timerDialing.Elapsed += new ElapsedEventHandler(timerDialing_Elapsed);
            }

            // A 6000 ms timer, taken from m_iResetDtmfDisplayTime, after which timerDtmf_Elapsed
            // puts back the line that the DTMF digits replaced.
            timerDtmf = new System.Timers.Timer(m_iResetDtmfDisplayTime);
            timerDtmf.Elapsed += new ElapsedEventHandler(timerDtmf_Elapsed);

            // A 1000 ms timer whose handler stops itself and re-applies the backed-up device state
            // through ResetState.
            timerReset = new System.Timers.Timer(1000.0);
            timerReset.Elapsed += new ElapsedEventHandler(timerReset_Elapsed);

            // The multi-tap window for name dialing. Each digit in that mode restarts it, and when
            // 1000 ms pass without a key, the last key is forgotten so the next press starts a new
            // letter.
            timerVanity = new Timer(1000.0);
            timerVanity.Elapsed += new ElapsedEventHandler(timerVanity_Elapsed);

        // create task run queue
            m_TaskQueue = new TaskQueue("StimulusProviderTaskQueue");
            // Once the queue is started, delegates posted by the event handlers run in order.
            // Dispose stops it.
            m_TaskQueue.Data += new DataDelegate(TaskQueue_Data);
            m_TaskQueue.Start();
           
			if (Trace.IsActive)
				Trace.WriteLine("StimulusPhoneProviderService: timer initialized ");

			// The date format depends on Lng.LngId. For "CH", the weekday name and the culture's
			// short date are used, and 3 extra characters are held back from the idle-line
			// padding. Every other id uses "ddd d.MMM yy".
			switch (Lng.LngId)
			{
				case "CH":
					m_sDateFormatString = "dddd " + Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
					m_nExtraCharBecauseofLanguage = 3;
					break;
				default:
					m_nExtraCharBecauseofLanguage = 0;
					m_sDateFormatString = "ddd d.MMM yy";
					break;
			}

            // This runs last so that the idle clock is drawn and the redraw timer started with all
            // fields set.
            DeviceState = DeviceStates.Idle;

			if (Trace.IsActive)
				Trace.WriteLine("StimulusPhoneProviderService._ctor (E)");
        }

        /// <summary>
        /// IDisposable derived method for implementation of IDisposable.
        /// </summary>
        protected override void Dispose(bool calledFromCode)
        {
            // With calledFromCode false, only base.Dispose runs, so the event subscriptions,
            // timers and task queue are left as they are.
            if (Trace.IsActive) Trace.WriteLine("StimulusPhoneProviderService.Dispose (E)");

            try
            {
                // Handlers, timers and the task queue are released only on an explicit dispose.
                // Errors are logged so that base.Dispose still runs.
                if (calledFromCode)
                {
                    // unregister event handler
                    ConnectionManager.ConnectionAdded -= new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
                    ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
                    ConnectionManager.ConnectionStateChanged -= new ConnectionEventHandler(ConnectionManager_ConnectionStateChanged);
                    Messenger.Message -= new Messenger.OnMessage(Messenger_Message);

                    // The timers and the task queue's thread end with the service.
                    timerSecond.Dispose();
                    if (timerDialing != null)
                        timerDialing.Dispose();
                    timerDtmf.Dispose();
                    timerReset.Dispose();
                    timerVanity.Dispose();
                    m_TaskQueue.Stop();

                    if (Trace.IsActive)
                        Trace.WriteLine("StimulusPhoneProviderService.Dispose: event handler unregistered");
                }
            }
            catch (Exception ex)
            {
                if (Trace.IsActive)
                    Trace.WriteLine("StimulusPhoneProviderService.Dispose exception: " + ex.Message);
            }

            base.Dispose(calledFromCode);

            if (Trace.IsActive) Trace.WriteLine("StimulusPhoneProviderService.Dispose (L)");
        }
        #endregion

        #region Delegates       
        /// <summary>
        /// These typed delegates let m_TaskQueue.Invoke carry a method together with its single
        /// argument, such as a connection or a messenger command string.
        /// </summary>
        private delegate void ConnectionDelegate(AudioConnection audioConnection);
        private delegate void MessengerMessageDelegate(string command);
        #endregion

        #region Device States
        /// <summary>
        /// The display-level state, kept apart from ConnectionState. Offering marks a free focused
        /// connection with no pending command, and Unknown marks a device service that is absent or
        /// not connected. Idle, Dialing, Ringback and Connected have entry actions in the
        /// DeviceState setter.
        /// </summary>
        private enum DeviceStates
        {
            Unknown = -1,
            Idle = 0,
            Dialing = 1,
            Connecting = 2,
            Ringback = 3,
            Offering = 4,
            Connected = 8,
        }
        #endregion

        #region Event Handler
        #region ConnectionService Events
        #region ConnectionManager Events
        /// <summary>
        /// Event Handler for ConnectionService.ConnectionAdded event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.ConnectionManager_ConnectionAdded");

            // A connection that is already Disconnected is ignored, so no audio or remote state
            // handlers are attached to it. For other connections, the as-cast yields null for a
            // connection that is not an AudioConnection, and ConnectionAdded then only recomputes
            // the focus.
            if(e.Connection.State == ConnectionState.Disconnected) 
            {
                if (Trace.IsActive)
                    Trace.WriteLine("StimulusPhoneProviderService.ConnectionManager_ConnectionAdded: Connection.State == <Disconnected> -> return");

                return;
            }

            m_TaskQueue.Invoke(new ConnectionDelegate(ConnectionAdded), e.Connection as AudioConnection);
        }

        /// <summary>
        /// Event Handler for ConnectionService.ConnectionRemoved event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.ConnectionManager_ConnectionRemoved -> queueing");

            // Removal is always queued, whatever the state, so handlers attached by
            // ConnectionAdded are detached.
            m_TaskQueue.Invoke(new ConnectionDelegate(ConnectionRemoved), e.Connection as AudioConnection);
        }

        /// <summary>
        /// Event Handler for ConnectionService.ConnectionStateChanged event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ConnectionManager_ConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.ConnectionManager_ConnectionChangedState -> queueing");
			 
            // The event is not tied to the focused connection, so the whole focus and display are
            // recomputed from the audio connection manager.
            m_TaskQueue.Invoke(new MethodDelegate(SetFocusedConnection));
        }

        /// <summary>
        /// Event Handler for AudioConnection.AudioStateChanged event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event argument</param>
        private void AudioStateChanged(object sender, EventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.AudioStateChanged: " + ((Connection)sender).Guid);

            // Attached to every added audio connection. Hold changes appear in GetRemoteText, so
            // the display is recomputed.
            m_TaskQueue.Invoke(new MethodDelegate(SetFocusedConnection));
        }

        /// <summary>
        /// Event Handler for AudioConnection.RemoteStateChanged event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event argument</param>
        private void RemoteStateChanged(object sender, EventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.AudioStateChanged: " + ((Connection)sender).Guid);

            // Remote hold and conference flags change the remote text, so this too only queues a
            // recompute of the focus.
            m_TaskQueue.Invoke(new MethodDelegate(SetFocusedConnection));
        }

        /// <summary>
        /// Event from the focused connection
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event argument</param>
        private void FocusedConnection_RemoteEndPointChanged(object sender, EventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.FocusedConnection_RemoteEndPointChanged -> queueing");

            // Attached only to the focused connection, so a new remote name or number is redrawn.
            m_TaskQueue.Invoke(new MethodDelegate(SetFocusedConnection));
        }

         /// <summary>
         /// The constructor attaches this to m_TaskQueue.Data; it does nothing with the data it
         /// receives.
         /// </summary>
         void TaskQueue_Data(object sender, object taskObject)
         {

         }

        /// <summary>
        /// AddService task
        /// </summary>
        /// <param name="audioConnection">The connection to be added</param>
        private void ConnectionAdded(AudioConnection audioConnection)
        {
            // The focus is recomputed before the handlers are attached. The later -= in
            // ConnectionRemoved works with a new delegate because delegates compare equal by
            // target and method.
            SetFocusedConnection();

            if (audioConnection != null)
            {
                audioConnection.AudioStateChanged += new EventHandler(AudioStateChanged);
                audioConnection.RemoteStateChanged += new EventHandler(RemoteStateChanged);
            }
        }

        /// <summary>
        /// AddService task
        /// </summary>
        /// <param name="audioConnection">The connection to be removed</param>
        private void ConnectionRemoved(AudioConnection audioConnection)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.ConnectionRemoved");

            // Handlers are detached before the focus is recomputed. If no focused connection
            // remains, SetFocusedConnection switches to Idle.
            if (audioConnection != null)
            {
                audioConnection.AudioStateChanged -= new EventHandler(AudioStateChanged);
                audioConnection.RemoteStateChanged -= new EventHandler(RemoteStateChanged);
            }

            SetFocusedConnection();
        }
        #endregion

        #region Messenger Message
        /// <summary>
        /// Event Handler for Messenger.Message event.
        /// </summary>
        /// <param name="command"></param>
        private void MessengerMessage(string command)
        {
            // Runs on the task queue. Upper-casing makes the match case-insensitive. Hook-off
            // starts the collected number, which InitConnection does only in Dialing with a
            // non-empty number. Hook-on sends Stop unless the handset is still off hook, so a
            // keyboard hook-on while the handset is lifted is ignored.
            switch (command.ToUpper())
            {
                case "HANDSETHOOKOFF":
                case "KEYBOARDHOOKOFF":
                    InitConnection();
                    break;
                case "HANDSETHOOKON":
                case "KEYBOARDHOOKON":
                    if (!m_bHookOff)
                        InvokeMenu(MenuFeatures.Stop);
                    break;

            }
        }

        #endregion
        #endregion

        #region Timers
        /// <summary>
        /// Event Handler for Timer timer Second
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void timerSecond_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The handler disables its own timer while redrawing, so a slow redraw cannot overlap
            // the next tick on another pool thread. Each idle redraw also toggles the clock's
            // colon.
            timerSecond.Enabled = false;

            // DiaplayReset
            switch (m_eDeviceState)
            {
                case DeviceStates.Idle:
                    SetIdleDisplay();
                    break;
                case DeviceStates.Connected:
                    SetConnectedDisplay();
                    break;
            }

            timerSecond.Enabled = true;
        }

        /// <summary>
        /// Event Handler for Timer timerDialing
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void timerDialing_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer keeps firing until it is stopped; InitConnection stops it once the number
            // is passed on.
            if (DeviceState == DeviceStates.Dialing)
            {
                InitConnection();
            }
        }

        /// <summary>
        /// Event Handler for Timer timerDtmf
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void timerDtmf_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer stops itself so it acts once per burst. Clearing the DTMF flag lets
            // SetConnectedDisplay draw again, and emptying the copy makes the next burst take a
            // fresh one.
            timerDtmf.Stop();
            m_bDtmfActive = false;
            // assume there was no change of the connection's state, so we can take the stored string
            this.ChangeDisplay(0, m_sDtmfTempDisplayLine, true);
            this.DisplayLine1 = m_sDtmfTempDisplayLine;
            m_sDtmfTempDisplayLine = "";
        }

        /// <summary>
        /// Event Handler for Timer timerReset
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void timerReset_Elapsed(object sender, ElapsedEventArgs e)
        {
            // ResetState re-applies the backed-up state, so its entry actions run again, for
            // example the idle clock.
            timerReset.Stop();
            ResetState();
        }

        /// <summary>
        /// Reset all Vanity Buttons
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Argument</param>
        private void timerVanity_Elapsed(object sender, ElapsedEventArgs e)
        {
            // After this, a press of the same key starts a new letter instead of replacing the
            // last one.
            timerVanity.Stop();
            lastNumberPressed = -1;
            lastNumberPressedCount = 0;
        }
        #endregion

        #region Connection Commands
        /// <summary>
        /// Event (dtmf) invokation of str Connection command "Dtmf"
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ConnectionCommandDtmf_Invoked(object sender, InvokedEventArgs e)
        {
			// Raised for each digit that InvokeNumpad sends. The flag is set first, so
			// SetConnectedDisplay stops drawing as soon as a burst starts.
			if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.ConnectionCommandDtmf_Invoked");

            // initialize    
            m_bDtmfActive = true;
            // Only the first digit of a burst takes the copy, because the copy is non-empty
            // afterwards.
            if (m_sDtmfTempDisplayLine == "")
                m_sDtmfTempDisplayLine = DisplayLines[0].Substring(1);

            // retrieve display string
            CommandParam param = null;
            if ((e.Command.Params != null) && (e.Command.Params.Length > 0))
                param = e.Command.Params[0];
            if ((param == null) || (param.Value == ""))
                return;

            // display string in first line 
            m_sDtmf = m_sDtmf + param.Value;
            this.ChangeDisplay(0, m_sDtmf, true);
            this.DisplayLine1 = m_sDtmf;

            // start timer to remove DTMF string, after some seconds, after several value changes
            timerDtmf.Stop();
            // Stopping and then starting restarts the full 6000 ms wait, so the digits stay until
            // 6 s after the last one.
            timerDtmf.Start();
        }
        #endregion

        #region Focused Connection Events

        /// <summary>
        /// Override of the inherited event
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void FocusedConnection_CommandChanged(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            // Commands were added or removed on the focused connection, so the list is rebuilt.
            // The stored index is kept and may then point to a different command or past the end.
            GetConnectionCommands();
        }

        /// <summary>
        /// Event Handler for invoked forwards
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event argument</param>
        private void PermanentForward_CheckChanged(object sender, EventArgs e)
        {
			// RegisterForwards attaches this only to unconditional forwards. Checking one makes it
			// active. Unchecking clears the active forward only when it is that same forward, so
			// unchecking another one leaves the active forward in place.
			if (Trace.IsActive)
			    Trace.WriteLine("StimulusPhoneProviderService.PermanentForward_Invoked:");

			// set forward
            Command command = (Command)sender;
            if (command.Checked)
            {
                ActivePermanentForward = (Forward)command;
            }
            else
            {
                if (ActivePermanentForward == command)
                    ActivePermanentForward = null;
            }
        }
        #endregion

        #region DeviceService Events
        #region ForwardsManager Events
        /// <summary>
        /// Event Handler for DictionaryManager((guid, Connection)).ItemAdded/ItemRemoved event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ForwardManager_ItemsChanged(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
			if (Trace.IsActive)
			    Trace.WriteLine("StimulusPhoneProviderService.ForwardManager_ForwardChanged -> queueing");

			// Any added or removed forward triggers a full rescan on the queue instead of an
			// incremental update.
			m_TaskQueue.Invoke(new MethodDelegate(RegisterForwards));
		}
        #endregion

        #region Device Manager Events
        /// <summary>
        /// Event Handler for DictionaryManager((guid, Connection)).ItemAdded/ItemRemoved event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void StatesManager_ItemsChanged(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            // Any added or removed state triggers a full rescan of the states on the queue.
            m_TaskQueue.Invoke(new MethodDelegate(RegisterStates));
        }

        #endregion
        #region DeviceService Events
        /// <summary>
        /// Event Handler for DevicePlugin .Connected event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void DeviceService_Connected(object sender, EventArgs e)
        {
            // CheckConnected re-derives the state and IsConnected once the device service reports
            // a connection.
            m_TaskQueue.Invoke(new MethodDelegate(CheckConnected));
        }

        /// <summary>
        /// Event Handler for DevicePlugin .Disconnected event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void DeviceService_Disconnected(object sender, EventArgs e)
        {
			// The re-check is queued only while a non-loopback interface is up. With every
			// interface down, the last DeviceState and IsConnected stay in place.
			if(true == oneNetworkInterfaceIsUp())
			{
				m_TaskQueue.Invoke(new MethodDelegate(CheckConnected));
 			}
        }

		/// <summary>
		/// checks the host network interface states
		/// </summary>
		/// <returns>true if a non loopback interface is up</returns>
		private bool oneNetworkInterfaceIsUp()
		{
			// The scan stops at the first adapter that is up and not loopback. No adapters, or
			// only loopback or down ones, give false.
			bool bReturnCode = false;

			NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

			foreach (NetworkInterface adapter in adapters)
			{
				if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				{
					bReturnCode= true;
					break;
				}
			}
			return bReturnCode;
		}

		/// <summary>
        /// Event Handler for DevicePlugin .UserIdChanged event.
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void DeviceService_UserIdChanged(object sender, EventArgs e)
        {
			Trace.WriteLine(string.Format("StimulusPhoneProviderService.DeviceService_UserIdChanged - sender = '{0}'", m_serviceDevice));

            if(DeviceState == DeviceStates.Idle)
            {
                m_TaskQueue.Invoke(new MethodDelegate(SetIdleDisplay));
            }
        }
        #endregion
        #endregion

        #region Messenger Events
        private void Messenger_Message(MediaTypes eMediaTypes, string sCommand,
                                      string sId, bool bTest,
                                      ref long lReceived, ref Messenger.MsgReturnResults eResult,
                                      Hashtable colhtRequest,
                                      ref Hashtable colhtResponse)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.Messenger_Message:" + sCommand);

            // Only phone messages are handled, and the ref results and response table are left
            // unchanged.
            if (eMediaTypes != MediaTypes.Phone) return;

            switch (sCommand.ToUpper())
            {
                case "HANDSETHOOKOFF":
                    // The handset flag is updated here, before queuing, so a hook-on handled later
                    // on the queue sees the current handset state.
                    m_bHookOff = true;
                    break;
                case "HANDSETHOOKON":
                    m_bHookOff = false;
                    break;
            }
            m_TaskQueue.Invoke(new MessengerMessageDelegate(MessengerMessage), sCommand);
        }
        #endregion

        #region Command Object Events
        void RedCommand_Invoked(object sender, InvokedEventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.RedCommand_Invoked");

            // Only while dialing is the collected number discarded; the display is not redrawn
            // here.
            if (DeviceState == DeviceStates.Dialing)
            {
                m_sCalledId = "";
            }
        }

        void GreenCommand_Invoked(object sender, InvokedEventArgs e)
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.GreenCommand_Invoked");
            // In Dialing, the green key starts the collected number, as auto-dial or hook-off
            // would.
            if (DeviceState == DeviceStates.Dialing)
            {
                InitConnection();
            }
        }
        #endregion
        #endregion

        #region Member Functions
        public void Connect()
        {
            // Connect and Disconnect only write a trace line.
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.Connect");
        }

        public void Disconnect()
        {
            if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.Disconnect");
        }

        /// <summary>
        /// Process NumpadFeature
        /// </summary>
        /// <param name="numpadFeature">NumpadFeature to process</param>
        public override void InvokeNumpad(NumpadFeatures numpadFeature)
        {
            // is service connected => return
            if (!(Plugin.IsStarted && Plugin.IsConnected))
                return;

			// A non-digit feature maps to null, which CheckDtmf rejects, so only base.InvokeNumpad
			// acts on it. Every feature goes to the base once the string form has been handled.
			if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad: - numpadFeature = " + numpadFeature.ToString());
            
			InvokeNumpad(NumpadFeatureToString(numpadFeature));

			base.InvokeNumpad(numpadFeature);
        }

        /// <summary>
        /// Process NumpadFeature from menue button command
        /// </summary>
        /// <param name="sDigit">Digit to process</param>
        public void InvokeNumpad(string sDigit)
        {
            // is service connected => return
            if (!(Plugin.IsStarted && Plugin.IsConnected))
                return;

            // verify and process dtmf part
			if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad - Digit = '" + sDigit + "'");

			// In Idle or Dialing, a DTMF symbol becomes part of the called number. CheckDtmf
			// passes only 0–9, *, # and a–d in either case, so a keyboard "e" is dropped here,
			// while "B" reaches SetCalledID's letter conversion.
			switch (DeviceState)
            {
                case DeviceStates.Idle:
                case DeviceStates.Dialing:
                    if (!CheckDtmf(sDigit))
                    {
						if (Trace.IsActive)
                            Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad - no DTMF digit.");
                        return;
                    }
                    SetCalledID(sDigit);
                    break;
                case DeviceStates.Connecting:
                case DeviceStates.Ringback:
                case DeviceStates.Connected:
                    // Once a call is being set up or exists, each symbol is sent through the
                    // connection's Dtmf command: its first parameter receives the digit and the
                    // command is invoked, which also triggers the DTMF display. The lock on the
                    // command keeps parameter and invoke paired when keys arrive from several
                    // threads. Offering and Unknown do nothing.
                    if (ConnectionCommandDtmf != null)
                    {
                        lock (ConnectionCommandDtmf)
                        {
						    if (Trace.IsActive)
                                Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad - send Dtmf");
                            if (!CheckDtmf(sDigit))
                            {
							    if (Trace.IsActive)
                                    Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad - no DTMF digit.");
							    break;
						    }

                            if (ConnectionCommandDtmf.Params[0] != null)
                            {
                                ConnectionCommandDtmf.Params[0].Value = sDigit;
                                ConnectionCommandDtmf.Invoke();
                            }
                            else
                            {
                                Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                            }
                        }
                    }
                    break;
                default:
					if (Trace.IsActive)
                        Trace.WriteLine("StimulusPhoneProviderService.InvokeNumpad - No action");
                    break;
            }
        }

        /// <summary>
        /// Process MenuFeature
        /// </summary>
        /// <param name="menuFeature">MenuFeature to process</param>
        public override void InvokeMenu(MenuFeatures menuFeature)
        {
            // The plugin must exist, be started and be connected. After the switch,
            // base.InvokeMenu receives every feature, including those already handled here.
            if ((Plugin == null) || !(Plugin.IsStarted && Plugin.IsConnected))
                return;


			if (Trace.IsActive)
                Trace.WriteLine("StimulusPhoneProviderService.InvokeMenu: - menuFeature = " + menuFeature.ToString());

            // translate menuFeature into player function
            switch (menuFeature)
            {
                // In Dialing, Delete removes the last digit and redraws through SetCalledID(null),
                // which also restarts the auto-dial timer. In any other state it moves the menu
                // focus back, wrapping from the first command to the last.
                case MenuFeatures.Delete:
                    if (DeviceState == DeviceStates.Dialing)
                    {
                        if (m_sCalledId.Length > 0)
                        {
                            m_sCalledId = m_sCalledId.Remove(m_sCalledId.Length-1);
                            SetCalledID(null);
                        }
                    }
                    else
                    {
                        FocusedConnectionCommandIndex--;
                    }
                    break;

                case MenuFeatures.Down:
                    FocusedConnectionCommandIndex++;
                    break;

                 case MenuFeatures.Enter:
                    // Enter acts on the focused command, which may be null after a lock timeout or
                    // with an empty list; then nothing happens.
                    Command command = FocusedConnectionCommand;
                    if (command != null)
                    {
                        switch (command.Id)
                        {
                            // Exceptions when invoking command with new connection AND we need the old one
                            case "TransferTo":
                            case "ConsultationTo":
                            case "Handover":
								if (Trace.IsActive)
									Trace.WriteLine("StimulusPhoneProviderService.InvokeMenu: '" + command.Text + "' starting");
								
								// These commands need a second party. The command and the current
								// connection are kept, and a new phone connection is started with
								// an empty target. The DeviceState setter later finishes
								// "TransferTo" at Ringback or Connected.
								OpenConnectionCommand = command;
                                OpenConnectionCommandConnection = m_connectionFocused;
                                ConnectionServiceManager.InitConnection(MediaTypes.Phone, "");
                                break;

                            // standard command invokation
                            default:
                                command.Invoke();
								if (Trace.IsActive)
									Trace.WriteLine("StimulusPhoneProviderService.InvokeMenu: '" + command.Text + "' invoked");
								
								break;
                        }
                    }
                    break;

                // Stop in Dialing discards the number and clears the focused connection only if it
                // is still in Dialing. In Connecting or Ringback it clears the focused connection.
                // Idle and Connected are not affected.
                case MenuFeatures.Stop:
                    switch (DeviceState)
                    {
                        case DeviceStates.Dialing:
                            m_sCalledId = "";
                            if ((m_connectionFocused != null) && (m_connectionFocused.State == ConnectionState.Dialing))
                                m_connectionFocused.Clear();
                            break;
                        case DeviceStates.Connecting:
                        case DeviceStates.Ringback:
							if (Trace.IsActive)
								Trace.WriteLine("StimulusPhoneProviderService.InvokeMenu send 'KeyboardHookOn'");
							if (m_connectionFocused != null)
								m_connectionFocused.Clear();
							break;
                    
                    }
                    break;

                // Back deletes the last digit while dialing. With an empty number it ends dialing
                // through InvokeMenu(Stop), which also passes Stop to the base before this call
                // passes Back.
                case MenuFeatures.Back:
                    // back deletes last digit
                    switch (DeviceState)
                    {
                        case DeviceStates.Dialing:
                            if (m_sCalledId.Length > 0)
                            {
                                m_sCalledId = m_sCalledId.Remove(m_sCalledId.Length-1);
                                SetCalledID(null);
                            }
                            else
                            {
                                InvokeMenu(MenuFeatures.Stop);
                            }
                            break;
                    }
                    break;

                case MenuFeatures.WhatsThis:
                    break;

                default:
                    break;
            }

            base.InvokeMenu(menuFeature);
        }

        /// <summary>
        /// Process Keys from Windows
        /// </summary>
        /// <param name="e">KeyPressEventArgs</param>
        public override void OnKeyPress(KeyPressEventArgs e)
        {
            // The key character goes in as a one-character string. The event is marked handled
            // even when CheckDtmf or the device state drops it.
            InvokeNumpad(e.KeyChar.ToString());
            e.Handled = true;
        }

        #region Private Members

        /// <summary>
        /// Sets and displays the current connection
        /// </summary>
        private void SetFocusedConnection()
        {
            try
            {
                if (Trace.IsActive) Trace.WriteLine("StimulusPhoneProviderService.SetFocusedConnection (E)");
                if (m_connectionFocused != null)
                {
                    m_connectionFocused.CommandManager.ItemAdded -= new DictionaryManager<string, Command>.ItemEventHandler(FocusedConnection_CommandChanged);
                    m_connectionFocused.CommandManager.ItemRemoved -= new DictionaryManager<string, Command>.ItemEventHandler(FocusedConnection_CommandChanged);
                    m_connectionFocused.RemoteEndPointChanged -= new EventHandler(FocusedConnection_RemoteEndPointChanged);
                }
                m_connectionFocused = AudioConnectionManager.GetFocusedConnection();
                if (m_connectionFocused == null)
                {
                    OpenConnectionCommand = null;
                    OpenConnectionCommandConnection = null;
                    ClearConnectionCommands();
                    DeviceState = DeviceStates.Idle;
                    if (Trace.IsActive) Trace.WriteLine("StimulusPhoneProviderService.SetFocusedConnection == null (L)");
                    return;
                }
                // Locking the connection object keeps this recompute from overlapping other code
                // that locks the same connection while the commands and texts are read.
                lock (m_connectionFocused)
                {
                    string menuItemLine;
                    string info;

                    menuItemLine = "";
                    info = "";

					if(Trace.IsActive)
						Trace.WriteLine("StimulusPhoneProviderService.SetFocusedConnection: " + m_connectionFocused);
					
					AudioConnection c;
                    GetConnectionCommands();
                    menuItemLine = GetRemoteText();

                    switch (m_connectionFocused.State)
                    {
                        case ConnectionState.Free:
                            if (OpenConnectionCommand != null)
                            {
                                c = AudioConnectionManager.GetConnection(ConnectionState.Dialing);
                                if (c != null)
                                {
                                    m_connectionFocused = c;
                                    ClearConnectionCommands();
                                    menuItemLine = m_sCalledId;
                                    DeviceState = DeviceStates.Dialing;
                                }
                            }
                            else
                            {
                                DeviceState = DeviceStates.Offering;

                                // clear display if ringing display is off
                                if ((m_paramStimulus != null) && (!m_paramStimulus.Display.Ringing.Id)) 
                                    menuItemLine = "";
                            }
                            RegisterFocusedConnectionCommandChanges();
                            break;

                        case ConnectionState.Dialing:
                            RegisterFocusedConnectionCommandChanges();
                            if (OpenConnectionCommand == null)
                            {
                                ClearConnectionCommands();
                            }
                            menuItemLine = m_sCalledId;
                            DeviceState = DeviceStates.Dialing;
                            break;

                        case ConnectionState.Connecting:
                            RegisterFocusedConnectionCommandChanges();
                            if((OpenConnectionCommand == null) && (GetCommand("Callback") == null))
                            {
                                ClearConnectionCommands();
                                ConnectionCommandDtmf = GetCommand("Dtmf");
                                info = l_sConnectionStateConnecting;
                            }
                            DeviceState = DeviceStates.Connecting;
                            break;

                        case ConnectionState.Ringback:
                            RegisterFocusedConnectionCommandChanges();
                            DeviceState = DeviceStates.Ringback;

                            // clear display if ringing display is off
                            if ((m_paramStimulus != null) && (!m_paramStimulus.Display.Ringing.Id)) 
                                menuItemLine = "";
                            break;

                        case ConnectionState.Connected:
                            RegisterFocusedConnectionCommandChanges();
                            if (!AudioConnectionManager.IsInHold(m_connectionFocused))
                                DeviceState = DeviceStates.Connected;
                            
                            // clear display if connected display is off
                            if ((m_paramStimulus != null) && (!m_paramStimulus.Display.Connected.Id)) 
                                menuItemLine = "";
                            break;

                        case ConnectionState.Disconnected:
                            RegisterFocusedConnectionCommandChanges();

                            switch (m_connectionFocused.AudioDisconnectReason)
                            {
                                case AudioConnection.AudioDisconnectReasons.Busy:
                                    if (GetCommand("Callback") == null)
                                        info = l_sConnectionStateBusy;
                                    break;
                                case AudioConnection.AudioDisconnectReasons.Unreachable:
                                    info = l_sConnectionStateUnreachable;
                                    break;
                                case AudioConnection.AudioDisconnectReasons.Reject:
                                    info = l_sConnectionStateRejected;
                                    break;
                                case AudioConnection.AudioDisconnectReasons.Failed:
                                    info = l_sConnectionStateFailed;
                                    break;
                                case AudioConnection.AudioDisconnectReasons.NotPossible:
                                    info = l_sConnectionStateNotPossible;
                                    break;
                                default:
                                    ClearConnectionCommands();
                                    DeviceState = DeviceStates.Idle;
                                    break;
                            }
                            break;
                        default:
                            break;
                    }

                    if (OpenConnectionCommand != null)
                    {
                        menuItemLine = OpenConnectionCommand.Text;
                    }

                    this.ChangeDisplay(0, menuItemLine, true);
                    this.DisplayLine1 = menuItemLine;
                    if (info != "")
                    {
                        this.ChangeDisplay(1, info, true);
                        this.DisplayLine2 = info;
                    }
                    else
                    {
                        SetDefaultConnetionCommand();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Trace.IsActive)
                    Trace.WriteLine("StimulusPhoneProviderService.SetFocusedConnection exception: " + ex.Message);
                Failure.DoException(ex, "");
            }

            if (Trace.IsActive) Trace.WriteLine("StimulusPhoneProviderService.SetFocusedConnection (L)");
        }

        /// <summary>
        /// Register FocusedConnection_CommandChanged
        /// </summary>
        private void RegisterFocusedConnectionCommandChanges()
        {
            // Called once on each path through the state switch, except the default branch. The
            // detach at the start of SetFocusedConnection keeps one subscription per connection.
            if (m_connectionFocused != null)
            {
                m_connectionFocused.CommandManager.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(FocusedConnection_CommandChanged);
                m_connectionFocused.CommandManager.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(FocusedConnection_CommandChanged);
                m_connectionFocused.RemoteEndPointChanged += new EventHandler(FocusedConnection_RemoteEndPointChanged);
            }
        }

        /// <summary>
        /// Collect focusable commands
        /// </summary>
        private void GetConnectionCommands()
        {
            // Rebuilds the list in the manager's sorted order. Unavailable commands, "Unknown",
            // "Dtmf" and the pending command's id are skipped, and an available Dtmf command is
            // kept in ConnectionCommandDtmf. Because the clear sets that command to null, DTMF
            // stops when the connection has none.
            ClearConnectionCommands();
 
			if (m_connectionFocused == null) return;

			// The manager's sorted collection is locked while it is iterated, and m_syncObj is
			// taken inside that lock for each insert.
			lock (m_connectionFocused.CommandManager.ItemsSorted.SyncRoot)
			{
				foreach (Command command in m_connectionFocused.CommandManager.ItemsSorted)
				{
					// get all non system commands which are vissible
					if (command.Available)
					{
                        if(command.Id != "Unknown" && command.Id != "Dtmf")
                        {
						    if ((OpenConnectionCommand == null) || (OpenConnectionCommand.Id != command.Id))
						    {
							    if (Trace.IsActive)
								    Trace.WriteLine("StimulusPhoneProviderService.GetConnectionCommands: add '" + command.Text + "'");

							    // On a lock timeout the command is skipped, so the list lacks it
							    // until the next rebuild.
							    if (Monitor.TryEnter(m_syncObj, 5000))
							    {
								    m_listConnenctionCommands.Add(command);
								    Monitor.Exit(m_syncObj);
							    }
							    else
							    {
								    if (Trace.IsActive)
									    Trace.WriteLine("StimulusPhoneProviderService.GetConnectionCommands TryEnter timeout Command not added");
							    }
						    }
						}
						// search for dtmf command
						if (command.Id == "Dtmf")
						{
							if (Trace.IsActive)
								Trace.WriteLine("StimulusPhoneProviderService.GetConnectionCommands: add Dtmf Siemens.OptiClient.Common.Commands.Command");

							ConnectionCommandDtmf = command;
						}
					}
				}
			}
        }

        /// <summary>
        /// Focuses the dialing command or the default command of the focused connection
        /// </summary>
        private void SetDefaultConnetionCommand()
        {
            // The list is scanned in order, and the first DialingCommand or the first command with
            // the default command's id gets focus. The dial command sits at index 0 when present,
            // so it wins. With a list [Hold, Transfer, Release] and default Release, index 2 is
            // chosen. No match or no default gives index 0.
            Command defaultCommand = (m_connectionFocused==null?null:m_connectionFocused.DefaultCommand);

            if ((m_connectionFocused != null) && (defaultCommand != null))
            {
                if (Monitor.TryEnter(m_syncObj, 5000))
                {
                    for(int i = 0; i < m_listConnenctionCommands.Count; i++)
                    {
                        Command c = m_listConnenctionCommands[i];
                        if (c != null)
                        {
                            if (c is DialingCommand)
                            {
                                // The index setter is called while m_syncObj is held. Monitor
                                // locks are re-entrant for the same thread, so the setter's
                                // TryEnter succeeds at once.
                                FocusedConnectionCommandIndex = i;
                                Monitor.Exit(m_syncObj);
                                return;
                            }
                            else if (defaultCommand.Id == c.Id)
                            {
                                FocusedConnectionCommandIndex = i;
                                Monitor.Exit(m_syncObj);
                                return;
                            }
                        }
                    }
                    Monitor.Exit(m_syncObj);
                }
                else
                {
                    if (Trace.IsActive)
                        Trace.WriteLine("StimulusPhoneProviderService.SetDefaultConnetionCommand TryEnter timeout");
                }
            }

            FocusedConnectionCommandIndex = 0;
            return ;
        }

        /// <summary>
        /// Reset command collection
        /// </summary>
        private void ClearConnectionCommands()
        {
            // Clearing the Dtmf command also detaches its handler and empties the DTMF prefix. The
            // list is replaced by a new empty list rather than left null, so later Add and Insert
            // calls work; on a lock timeout, the old list stays.
            ConnectionCommandDtmf = null;

            if (Monitor.TryEnter(m_syncObj, 5000))
            {
                if (m_listConnenctionCommands != null)
                {
                    foreach (Command c in m_listConnenctionCommands)
                    {
                        try
                        {
                            if (c is DialingCommand)
                            {
                                // Dial commands had their handler attached in AddDialingCommand;
                                // other commands had none attached here.
                                c.Invoked -= new Command.InvokedEventHandler(DialingCommand_Invoked);
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            Failure.DoDevelopmentRequest(ex);
                        }
                    }

                    m_listConnenctionCommands.Clear();
                    m_listConnenctionCommands = null;
                }

                m_listConnenctionCommands = new List<Command>();
                Monitor.Exit(m_syncObj);
            }
            else
            {
                if (Trace.IsActive)
                    Trace.WriteLine("StimulusPhoneProviderService.ClearConnectionCommands TryEnter timeout");
                return ;
            }
        }

        /// <summary>
        /// return the command instance selected via the ID string
        /// </summary>
        private Command GetCommand(string sId)
        {
            // Searches every command of the focused connection, available or not, and returns the
            // first with the given id. The caller needs m_connectionFocused to be set.
            foreach (Command c in m_connectionFocused.CommandManager.Items)
            {
                if (c.Id == sId)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// return the transfer command of another or held connection
        /// </summary>
        private Command GetTransferCommand()
        {
            // Returns the "Transfer" entry of the first connection that is either not the focused
            // one or is on hold.
            foreach (Connection c in ConnectionManager.Connections)
            {
                AudioConnection ac = (AudioConnection)c;
                if (ac != m_connectionFocused || ac.AudioState == AudioConnection.AudioConnectionState.OnHold)
                {
                    return ac.CommandManager["Transfer"];
                }
            }
            return null;
        }

        /// <summary>
        /// AddDialingCommand
        /// </summary>
        private void AddDialingCommand()
        {
            // A new dial command with its own handler is made on each entry into Dialing. It is
            // inserted at index 0, creating the list if needed, which SetDefaultConnetionCommand
            // relies on.
            DialingCommand dialingCommand = new DialingCommand();
            dialingCommand.Invoked += new Command.InvokedEventHandler(DialingCommand_Invoked);
            if (Monitor.TryEnter(m_syncObj, 5000))
            {
                if (m_listConnenctionCommands == null)
                {
                    m_listConnenctionCommands = new List<Command>();
                }
                m_listConnenctionCommands.Insert(0, dialingCommand);
                Monitor.Exit(m_syncObj);
            }
            else
            {
                if (Trace.IsActive)
                    Trace.WriteLine("StimulusPhoneProviderService.AddDialingCommand TryEnter timeout");
            }
        }

        /// <summary>
        /// dialing invokation
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        void DialingCommand_Invoked(object sender, InvokedEventArgs e)
        {
            if ((DeviceState == DeviceStates.Dialing) && (m_sCalledId != "")) // dialing and valid number
            {
                this.ChangeDisplay(1, "", true);
                this.DisplayLine2 = "";
                InitConnection();
            }
        }

        /// <summary>
        /// Display text of the remote party of the focused connection
        /// </summary>
        private string GetRemoteText()
        {
            if (m_connectionFocused == null)
            {
                return "";
            }

            string menuItemLine = m_connectionFocused.Remote.Uri.Local;

            if (!String.IsNullOrEmpty(m_connectionFocused.Remote.Uri.Text) && m_connectionFocused.Remote.Uri.Text != m_connectionFocused.Remote.Uri.Local)
            {
                if (!String.IsNullOrEmpty(menuItemLine))
                {
                    menuItemLine += " ";
                }
                menuItemLine += m_connectionFocused.Remote.Uri.Text;
            }

            if (String.IsNullOrEmpty(menuItemLine))
            {
                menuItemLine = l_sDisplayTextUnknown;
            }

            AudioConnection connection = m_connectionFocused;
            if (connection != null)
            {
                // Local hold appends the on-hold text, and the remote hold bit, tested as a flag,
                // appends " <-H", for example "1234 Sales Gehalten <-H". A remote conference state
                // replaces everything with the conference text.
                if (connection.AudioState == AudioConnection.AudioConnectionState.OnHold)
                {
                    menuItemLine = menuItemLine + " " + l_sConnectionStateOnHold;
                }
                if ((connection.RemoteState & AudioConnection.RemoteStates.OnHold) > 0)
                {
                    menuItemLine += " <-H";
                }
                if (connection.RemoteState == AudioConnection.RemoteStates.Connferenced)
                {
                    menuItemLine = l_sConnectionStateConferenced;
                }
            }

            return menuItemLine;
        }

        /// <summary>
        /// Displays a platform call
        /// </summary>
        internal void SetConnectedDisplay()
        {
            // do not update Display in case DTMF is active
            if (m_bDtmfActive)
                return;

            // check for platform call
            if ((m_serviceDevice != null) && (m_serviceDevice.PickupsManager != null) && (m_serviceDevice.PickupsManager.Items.Length > 0))
            {
                // When pickup items exist, the pickup display takes over both lines instead of the
                // focused call.
                SetGpuCallDisplay();
                return;
            }

            // regular connection
            if (m_connectionFocused == null || m_paramStimulus == null) return;

            // first line: remote
            string lineText = "";

            if (m_paramStimulus.Display.Connected.Id)
            {
                lineText = GetRemoteText();
                if (lineText.Length > CharactersPerDisplayLine)
                    lineText = lineText.Remove(this.CharactersPerDisplayLine);
            }

            if (m_paramStimulus.Display.Connected.Duration)
            {
                // The connected time is compared with the current UTC time, so ConnectedDateTime
                // is used as a UTC value. The duration appears only from 10 s on, as mm:ss, with
                // hours in front from one hour on: 3725 s gives "01:02:05".
                TimeSpan ts = DateTime.Now.ToUniversalTime() - m_connectionFocused.ConnectedDateTime;
                if (ts.TotalSeconds >= 10)
                {
                    string timeString = ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
                    int hours = (int)ts.TotalHours;
                    if (hours > 0)
                        timeString = hours.ToString("D2") + ":" + timeString;

                    StringBuilder sb = new StringBuilder(30);
                    // With width 24, text "1234 Sales" (10) and "02:05" (5), the padding is 9
                    // spaces. With width 16, a 14-character text and a 5-character time, the
                    // padding is -3, so the text is cut to 10 characters, followed by one space
                    // and the time, which fills all 16 columns.
                    int padding = this.CharactersPerDisplayLine - lineText.Length - timeString.Length;
                    if (padding > 0)
                    {
                        sb.Append(lineText);
                        sb.Append(' ', padding);
                    }
                    else
                    {
                        sb.Append(lineText.Remove(this.CharactersPerDisplayLine - timeString.Length - 1));
                        sb.Append(' ', 1);
                    }
                    sb.Append(timeString);
                    lineText = sb.ToString();
                }
            }

            this.ChangeDisplay(0, lineText);
            this.DisplayLine1 = this.DisplayLines[0];

            FocusedConnectionCommandIndex = this.FocusedConnectionCommandIndex;
        }
        /// <summary>
        /// Display incomming calls.
        /// </summary>
        private void SetGpuCallDisplay()
        {
            if ((m_serviceDevice == null) || (m_serviceDevice.PickupsManager == null) || (m_serviceDevice.PickupsManager.Items.Length == 0))
                return;


            string line1Text = "";
            string line2Text = "";

            AudioConnection connection = m_serviceDevice.PickupsManager.Items[0] as AudioConnection;
            if (connection != null)
            {
                line1Text = connection.Remote.Uri.User;
                if (!String.IsNullOrEmpty(connection.Remote.Uri.Text) && connection.Remote.Uri.Text != connection.Remote.Uri.User)
                {
                    line1Text = line1Text + " " + connection.Remote.Uri.Text; // Displayname
                }

                line2Text = connection.LineId;
                if (!String.IsNullOrEmpty(connection.LineText) && connection.LineText != connection.LineId)
                {
                    line2Text = line2Text + " " + connection.LineText;
                }
            }

            ChangeDisplay(0, line1Text, true);
            ChangeDisplay(0, CharactersPerDisplayLine - 2, "->");
            DisplayLine1 = this.DisplayLines[0];

            ChangeDisplay(1, line2Text, true);
            DisplayLine2 = line2Text;
        }

        /// <summary>
        /// Displays the regular idle time
        /// </summary>
        internal void SetIdleDisplay()
        {           
            // Draws only in Idle with no pending command. Each call flips m_bIsColonSet, so the
            // one-second ticks alternate between "HH:mm" and "HH mm" and the colon blinks.
            if ((OpenConnectionCommand == null) && (DeviceState == DeviceStates.Idle))
            {
                string lineText = "";
                string line2Text = "";
                string timeString = "HH:mm";

                // check for platform call
                if ((m_serviceDevice != null) && (m_serviceDevice.PickupsManager != null) && (m_serviceDevice.PickupsManager.Items.Length > 0))
                {
                    SetGpuCallDisplay();
                    return;
                }

                // time also displays state of forwarding
                DateTime datetime;
                datetime = DateTime.Now;

                // Time display
                if (m_bIsColonSet)
                {
                    timeString = "HH mm";
                    m_bIsColonSet = false;
                }
                else
                {
                    timeString = "HH:mm";
                    m_bIsColonSet = true;
                }

                //  Date and Time : hh:mm	 wd. dd.mmm yy      
                lineText = datetime.ToString(timeString); // "HH:mm"
                String tmpStr = datetime.ToString(m_sDateFormatString);

                // The padding puts the date at the right edge. With width 24, a 5-character time,
                // a 12-character date and no extra characters, 7 spaces go between them. A padding
                // of zero or less adds no spaces.
                int padding = CharactersPerDisplayLine - tmpStr.Length - lineText.Length - m_nExtraCharBecauseofLanguage;
                for (int i = 0; i < padding; i++)
                {
                    lineText = lineText + " ";
                }
                lineText = lineText + tmpStr;

                this.ChangeDisplay(0, lineText);
                this.DisplayLine1 = lineText;
                
				// last line: forwarding / state / userData
                if (ActivePermanentForward != null && ActivePermanentForward.Checked && !m_bIsColonSet)
                {
                    line2Text = ">" + ActivePermanentForward.Destination;
                }
                // display "Not Disturb" in case
                else if (DoNotDisturbState != null && DoNotDisturbState.Checked)
                {
                    line2Text = DoNotDisturbState.Text;
                }

                // otherwise display Lobby user string
                else if (m_serviceDevice != null)
                {
                    line2Text = m_serviceDevice.UserId;
                }

                this.ChangeDisplay(1, line2Text, true);

                this.DisplayLine2 = line2Text;
            }
        }

        /// <summary>
        /// Adds a dialed token to the called number
        /// </summary>
        /// <param name="sToken">Token sent by client or null to redial the length</param>
        private void SetCalledID(string sToken)
        {
            // Auto-dial is stopped first so it cannot fire while the number changes. The first key
            // outside Dialing starts an empty phone connection if none is focused, enters Dialing,
            // and resets the number and the multi-tap memory.
            if (timerDialing != null)
                timerDialing.Stop();

            // abort dialout?
            if (DeviceState != DeviceStates.Dialing)
            {
                if (m_connectionFocused == null)
                {
                    ConnectionServiceManager.InitConnection(MediaTypes.Phone, "");
                }
                DeviceState = DeviceStates.Dialing;
                m_sCalledId = "";
                lastNumberPressed = -1;
                lastNumberPressedCount = 0;
            }

            // A null or empty token appends nothing and only redraws, which is how Delete and Back
            // refresh after removing a digit.
            if (sToken != null && sToken != "")
            {
                char digit = sToken.ToLower()[0];

                // In name dialing, a character below 32 or above 126 is dropped entirely. A digit
                // pressed again within the multi-tap window replaces the last character with the
                // next letter. Pressing 2 five times gives "a", "b", "c", "2", "a". Other
                // printable characters are appended unchanged.
                if (m_NameDialingState != null && m_NameDialingState.Checked)
                {
                    // NameDialing Mode).
                    if(digit < 32 || digit >126) return;

                    timerVanity.Stop();

                    if (char.IsNumber(digit))
                    {
                        if (lastNumberPressed == Convert.ToInt32(sToken) && m_sCalledId.Length > 0)
                        {
                            m_sCalledId = m_sCalledId.Remove(m_sCalledId.Length - 1, 1);
                            sToken = GetVanityToken();
                            timerVanity.Start();
                        }
                        else
                        {
                            lastNumberPressed = (Convert.ToInt32(sToken));
                            lastNumberPressedCount = 1;
                            sToken = GetVanityToken();
                            timerVanity.Start();
                        }

                    }
                }
                else if (digit >= 'a' && digit <= 'z')
                {
                    // Outside name dialing, a letter is converted by E164Convert.VanityToNumber
                    // and the result is appended. Any other non-digit except * and # is dropped.
                    sToken = E164Convert.VanityToNumber(sToken);
                }
                else if (digit < '0' || digit > '9')
                {
                    if (digit != '*' && digit != '#')
                        return;
                }
            }

            m_sCalledId += sToken;
            ConnectionServiceManager.InitConnection(MediaTypes.Phone, "~" + m_sCalledId);          
            this.ChangeDisplay(0, m_sCalledId, true);
            this.DisplayLine1 = m_sCalledId;

            if (timerDialing != null)
                timerDialing.Start();
        }

        /// <summary>
        /// Starts a connection with the number collected while dialing; when no connection
        /// service takes it, line 2 tells so.
        /// </summary>
        private void InitConnection()
        {
            if ((DeviceState != DeviceStates.Dialing) || (m_sCalledId == ""))
                return;

            StopDialingTimer();
            if (!ConnectionServiceManager.InitConnection(MediaTypes.Phone, m_sCalledId))
            {
                this.ChangeDisplay(1, l_sCannotInitConnection, true);
                this.DisplayLine2 = l_sCannotInitConnection;
            }
        }

        /// <summary>
        /// Displays the focused connection command
        /// </summary>
        private void DisplayFocusedConnectionCommand()
        {
            if (FocusedConnectionCommand != null && !(FocusedConnectionCommand is DialingCommand))
            {
                this.ChangeDisplay(0, FocusedConnectionCommand.Text, true);
                this.DisplayLine1 = FocusedConnectionCommand.Text;
            }
        }

        /// <summary>
        ///  Monitor state of the interface, start/stop second timer for display update
        /// </summary>
        private void CheckConnected()
        {
            // Clears the display first. A connected device service gives Connected when at least
            // one connection exists and Idle otherwise, with IsConnected true. Otherwise the state
            // becomes Unknown, which has no entry action, so the display stays blank.
            ClearDisplay();
            if (m_serviceDevice != null && m_serviceDevice.IsConnected)
            {
                if (ConnectionManager.Connections.Length >= 1)
                {
                    DeviceState = DeviceStates.Connected;
                }
                else
                {
                    DeviceState = DeviceStates.Idle;
                }

                IsConnected = true;
            }
            else
            {
                DeviceState = DeviceStates.Unknown;
                IsConnected = false;
            }
        }

        /// <summary>
        /// Starts timer to update ui in 1 second intervall
        /// </summary>
        private void StartHalfSecondTimer()
        {
            // Starts the 1000 ms timerSecond that redraws the idle clock or the call duration.
            timerSecond.Start();
        }

        /// <summary>
        /// Stops timer to update ui in 1 second intervall
        /// </summary>
        private void StopHalfSecondTimer()
        {
            timerSecond.Stop();
        }

        /// <summary>
        /// Starts timer to auto dial after the end of digit sequence
        /// </summary>
        private void StartDialingTimer()
        {
            // These helpers check for null because the auto-dial timer exists only with a positive
            // AutoDialingTime.
            if (timerDialing != null)
                timerDialing.Start();
        }

        /// <summary>
        /// Stops timer to auto dial after the end of digit sequence
        /// </summary>
        private void StopDialingTimer()
        {
            if (timerDialing != null)
                timerDialing.Stop();
        }

        /// <summary>
        /// Reset current device state
        /// </summary>
        private void ResetState()
        {
			if (Trace.IsActive)
				Trace.WriteLine("ResetState: <" + m_eOldDeviceState.ToString() + ">");
			
			// Goes through the DeviceState setter, so exit and entry actions run, and the backup
			// itself may change.
			DeviceState = m_eOldDeviceState;
        }

        #region Forward

        private void RegisterForwards()
        {
            // The active forward is cleared, then the handler is removed from every forward before
            // it is re-added only to those whose mode, ignoring case, is "UNCONDITIONAL". This
            // keeps one subscription per forward across repeated rescans. The last checked
            // unconditional forward found becomes active.
            ActivePermanentForward = null;

            if (DeviceService == null || DeviceService.ForwardsManager == null) return;

            foreach (Command c in DeviceService.ForwardsManager.Items)
            {
                Forward f = (Forward)c;
                try
                {
                    f.CheckedChanged -= new EventHandler(PermanentForward_CheckChanged);
                }
                catch
                {
                }
            }

            foreach (Command c in DeviceService.ForwardsManager.Items)
            {
                Forward f = (Forward)c;
                if (f.Mode.ToUpper() == "UNCONDITIONAL")
                {
                    f.CheckedChanged += new EventHandler(PermanentForward_CheckChanged);
                    if (f.Checked)
                    {
                        ActivePermanentForward = f;
                    }
                }
            }

        }
        #endregion

        #region State
        private void RegisterStates()
        {
            // States are chosen by exact id, and when several match, the last one wins. Unlike
            // RegisterForwards, values already found are kept when no match appears.
            if (this.DeviceService == null || this.DeviceService.StatesManager == null) return;

            foreach (Command c in DeviceService.StatesManager.Items)
            {
                Siemens.OptiClient.DeviceService.States.State state = (Siemens.OptiClient.DeviceService.States.State)c;

                if (state.Id == "DoNotDisturb")
                {
                    DoNotDisturbState = state;
                }

                if (state.Id == "NameDialing")
                {
                    NameDialingState = state;
                }
            }
        }
        #endregion

        /// <summary>
        /// Conversion to string
        /// </summary>
        /// <param name="numpadFeature">NumpadFeature to convert</param>
        private string NumpadFeatureToString(NumpadFeatures numpadFeature)
        {
            // translate numpadFeature into string
            switch (numpadFeature)
            {
                // Maps the digit keys, star and hex to their characters. Every other feature gives
                // null, which CheckDtmf rejects.
                case NumpadFeatures.Numpad0:
                    return "0";
                case NumpadFeatures.Numpad1:
                    return "1";
                case NumpadFeatures.Numpad2:
                    return "2";
                case NumpadFeatures.Numpad3:
                    return "3";
                case NumpadFeatures.Numpad4:
                    return "4";
                case NumpadFeatures.Numpad5:
                    return "5";
                case NumpadFeatures.Numpad6:
                    return "6";
                case NumpadFeatures.Numpad7:
                    return "7";
                case NumpadFeatures.Numpad8:
                    return "8";
                case NumpadFeatures.Numpad9:
                    return "9";
                case NumpadFeatures.Star:
                    return "*";
                case NumpadFeatures.Hex:
                    return "#";
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Multitab Support (Vanity Dialing).
        /// </summary>
        /// <returns>Character for display</returns>
        private string GetVanityToken()
        {
            // Cycles the letters of a key and then the digit itself. Keys 7 and 9 have four
            // letters and wrap at count 5; keys 2–6 and 8 have three and wrap at count 4. Pressing
            // 7 five times gives p, q, r, s, 7. Keys 0 and 1 return themselves without counting.
            // Any other key or count gives null, and appending null adds nothing.
            string vanitychar = null;

            switch (lastNumberPressed)
            {
                case 0:
                    vanitychar = "0";
                    break;
                case 1:
                    vanitychar = "1";
                    break;
                case 2:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "a";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "b";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "c";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "2";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 3:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "d";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "e";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "f";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "3";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 4:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "g";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "h";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "i";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "4";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 5:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "j";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "k";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "l";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "5";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 6:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "m";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "n";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "o";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "6";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 7:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "p";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "q";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "r";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "s";
                            lastNumberPressedCount++;
                            break;
                        case 5:
                            vanitychar = "7";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 8:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "t";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "u";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "v";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "8";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
                case 9:
                    switch (lastNumberPressedCount)
                    {
                        case 1:
                            vanitychar = "w";
                            lastNumberPressedCount++;
                            break;
                        case 2:
                            vanitychar = "x";
                            lastNumberPressedCount++;
                            break;
                        case 3:
                            vanitychar = "y";
                            lastNumberPressedCount++;
                            break;
                        case 4:
                            vanitychar = "z";
                            lastNumberPressedCount++;
                            break;
                        case 5:
                            vanitychar = "9";
                            lastNumberPressedCount = 1;
                            break;
                    }
                    break;
            }

            return vanitychar;
        }

		/// Check if digit is valid DTMF digit
		private bool CheckDtmf(string dtmf)
		{
			// Accepts exactly the sixteen DTMF symbols 0–9, *, # and a–d, ignoring case. The whole
			// string must match, so "12" and null are rejected.
			if (String.IsNullOrEmpty(dtmf))
				return false;

			switch (dtmf.ToLower())
			{
				case "0":
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
				case "*":
				case "#":
				case "a":
				case "b":
				case "c":
				case "d":
					return true;
				default:
					return false;
			}
		}

		#endregion
		#endregion
    }
}
