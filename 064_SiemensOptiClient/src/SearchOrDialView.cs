using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.PhoneControls.Notifications;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.Runtime;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The "search or dial" panel of the phone controls, docked left in the main window. What the
	/// user picks there (dial, mail, chat...) goes to the connection services; below the panel the
	/// notification centre opens, and while a call can be transferred its transfer popup. An
	/// incoming call that ends unanswered becomes a missed-call notification, a fired tell-me-when
	/// alert a notification with its call-back buttons.
	/// </summary>
	public class SearchOrDialView : BoxControl, IView
	{
		private static readonly string lng_topic = "SearchOrDialView";
		private static readonly string l_sTitle = Lng.GetString(lng_topic, "Title.Text", "Search or Dial");
		private static readonly string l_sNotifications = Lng.GetString(lng_topic, "Notifications.Text", "Notifications ({0})");
		private static readonly string l_sTransfer = Lng.GetString(lng_topic, "Transfer.Text", "Transfer...");
		private static readonly string l_sMissedCall = Lng.GetString(lng_topic, "MissedCall.Text", "Missed call");
		private static readonly string l_sTellMeWhen = Lng.GetString(lng_topic, "TellMeWhen.Text", "Now available");

		/// <summary>
		/// The id of the command of a call that transfers it to the number in its first parameter.
		/// </summary>
		internal const string TransferCommandId = "TransferTo";

		private readonly ContactSearchControl m_search = new ContactSearchControl();
		private readonly Panel m_bar = new Panel();
		private readonly LinkLabel m_notifications = new LinkLabel();
		private readonly Button m_transfer = new Button();
		/// <summary>
		/// Incoming calls until they end, each with whether its audio has been on (it was answered).
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<AudioConnection, bool> m_dictIncoming = new System.Collections.Generic.Dictionary<AudioConnection, bool>();
		private readonly TellMeWhenService.TellMeWhenService m_tellMeWhen = (TellMeWhenService.TellMeWhenService)PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService));

		public SearchOrDialView()
		{
			Text = l_sTitle;
			FormID = GetType().FullName;
			DockState = DockStyle.Left;
			DockSize = new Size(300, 500);
			// The panel's search field takes its keys itself; none go to the shared key input.
			KeyInputBehavior = KeyInputBehavior.Passive;

			m_bar.Dock = DockStyle.Bottom;
			m_bar.Height = 32;
			m_notifications.AutoSize = true;
			m_notifications.Location = new Point(6, 9);
			m_notifications.LinkClicked += delegate { NotificationManager.ShowNotificationDialog(); };
			m_transfer.Text = l_sTransfer;
			m_transfer.AutoSize = true;
			m_transfer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_transfer.Location = new Point(m_bar.Width - 100, 4);
			m_transfer.Visible = false;
			m_transfer.Click += new EventHandler(Transfer_Click);
			m_bar.Controls.Add(m_notifications);
			m_bar.Controls.Add(m_transfer);

			m_search.Dock = DockStyle.Fill;
			m_search.ClickEvent += new SearchEventHandler(Search_ClickEvent);
			Controls.Add(m_search);
			Controls.Add(m_bar);

			NotificationManager.NotificationDictionaryChanged += new EventHandler(Notifications_Changed);
			ConnectionManager.ConnectionAdded += new ConnectionEventHandler(Connections_Changed);
			ConnectionManager.ConnectionStateChanged += new ConnectionEventHandler(Connections_Changed);
			ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
			if (m_tellMeWhen != null)
				m_tellMeWhen.TellMeWhenTriggered += new EventHandler<TellMeWhenListEventArgs>(TellMeWhen_Triggered);
			UpdateNotifications();
		}

		public void Initialize(string secondaryId)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				NotificationManager.NotificationDictionaryChanged -= new EventHandler(Notifications_Changed);
				ConnectionManager.ConnectionAdded -= new ConnectionEventHandler(Connections_Changed);
				ConnectionManager.ConnectionStateChanged -= new ConnectionEventHandler(Connections_Changed);
				ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
				if (m_tellMeWhen != null)
					m_tellMeWhen.TellMeWhenTriggered -= new EventHandler<TellMeWhenListEventArgs>(TellMeWhen_Triggered);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The panel's search field.
		/// </summary>
		internal ContactSearchControl SearchControl
		{
			get { return m_search; }
		}

		#region Search or dial
		/// <summary>
		/// Starts what the user picked on the connection service of its media: a call, a video
		/// call, a mail, a chat, a web collaboration; a conference opens the conference dialog.
		/// </summary>
		internal static void Search_ClickEvent(SearchEventArgs e)
		{
			if (Siemens.Diagnostics.Trace.Active)
				Siemens.Diagnostics.Trace.WriteLine("SearchOrDialView: " + e.Action + " '" + e.ActionValue + "'", "CLNTV");
			switch (e.Action)
			{
				case SearchAction.dial:
				case SearchAction.lyncCall:
					Init(MediaTypes.Audio, e.ActionValue);
					break;
				case SearchAction.video:
					Init(MediaTypes.Video, e.ActionValue);
					break;
				case SearchAction.mail:
				case SearchAction.mailGroup:
					Init(MediaTypes.MailTo, e.ActionValue);
					break;
				case SearchAction.chat:
				case SearchAction.chatGroup:
					Init(MediaTypes.Chat, e.ActionValue);
					break;
				case SearchAction.appSharing:
				case SearchAction.appSharingGroup:
					Init(MediaTypes.SmartWebCollaboration, e.ActionValue);
					break;
				case SearchAction.phoneConference:
				case SearchAction.phoneConferenceCreate:
					IViewManager viewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
					if (viewManager != null && e.ConferenceSettingsParticipant != null)
						viewManager.ShowConferenceSettings(e.ConferenceSettingsParticipant.Select(p => p.SelectedPhoneNumber).Where(n => !string.IsNullOrEmpty(n)).ToArray());
					break;
			}
		}

		private static void Init(MediaTypes eMediaType, string sDestination)
		{
			if (string.IsNullOrEmpty(sDestination))
				return;
			if (!ConnectionServiceManager.InitConnection(eMediaType, sDestination) && Siemens.Diagnostics.Trace.Active)
				Siemens.Diagnostics.Trace.WriteLine("SearchOrDialView: no " + eMediaType + " service takes '" + sDestination + "'", "CLNTV");
		}
		#endregion

		#region Notifications
		private void Notifications_Changed(object sender, EventArgs e)
		{
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(UpdateNotifications));
			else
				UpdateNotifications();
		}

		private void UpdateNotifications()
		{
			m_notifications.Text = string.Format(l_sNotifications, NotificationManager.MissedNotificationToasters.Length);
		}

		/// <summary>
		/// An incoming call that leaves without its audio ever having been on was missed.
		/// </summary>
		private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
		{
			AudioConnection call = e.Connection as AudioConnection;
			bool bAnswered;
			bool bMissed;
			lock (m_dictIncoming)
			{
				bMissed = call != null && m_dictIncoming.TryGetValue(call, out bAnswered) && !bAnswered;
				if (call != null)
					m_dictIncoming.Remove(call);
			}
			if (bMissed)
				RegisterMissedCall(call);
			Connections_Changed(sender, e);
		}

		internal static void RegisterMissedCall(AudioConnection call)
		{
			Siemens.Runtime.Uri uri = call.Remote == null ? null : call.Remote.Uri;
			string sNumber = uri == null ? "" : uri.Address;
			Contact contact = new Contact();
			contact.Name = uri == null || string.IsNullOrEmpty(uri.Text) ? sNumber : uri.Text;
			contact.Address = sNumber;
			MissedCallNotificationPanel panel = new MissedCallNotificationPanel(call.Guid.ToString(), l_sMissedCall, new Point(77, 12),
				null, new Point(10, 12), new Size(55, 55), contact.Name, new Point(77, 32), sNumber, new Point(77, 52),
				DateTime.Now.ToString(), contact, "", call.Guid.ToString());
			NotificationManager.RegisterToast(panel.NotificationKey, panel);
		}

		/// <summary>
		/// Each fired alert is a notification of its own, about the alert's contact.
		/// </summary>
		private static void TellMeWhen_Triggered(object sender, TellMeWhenListEventArgs e)
		{
			foreach (TellMeWhenInfo alert in e.TellMeWhenList)
			{
				Contact contact = alert.ContactInfo;
				TellMeWhenNotificationPanel panel = new TellMeWhenNotificationPanel(Guid.NewGuid().ToString(), l_sTellMeWhen, new Point(77, 12),
					null, new Point(10, 12), new Size(55, 55), contact.DisplayName, new Point(77, 32), contact.Address, new Point(77, 52),
					DateTime.Now.ToString(), alert);
				NotificationManager.RegisterToast(panel.NotificationKey, panel);
			}
		}
		#endregion

		#region Transfer
		/// <summary>
		/// Follows the calls: the transfer button shows while a call offers its transfer command;
		/// incoming calls are watched until they end.
		/// </summary>
		private void Connections_Changed(object sender, ConnectionEventArgs e)
		{
			AudioConnection call = e.Connection as AudioConnection;
			if (call != null && call.Direction == "I")
			{
				lock (m_dictIncoming)
				{
					if (!m_dictIncoming.ContainsKey(call) && call.State != ConnectionState.Disconnected && ConnectionManager.Connections.Contains(call))
					{
						m_dictIncoming[call] = false;
						call.AudioStateChanged += new EventHandler(Call_AudioStateChanged);
					}
				}
				Call_AudioStateChanged(call, EventArgs.Empty);
			}
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(UpdateTransfer));
			else
				UpdateTransfer();
		}

		/// <summary>
		/// A call is answered once its audio runs, also when its state changed before its audio
		/// (as the HFA provider's calls do); audio that stops (as a SIP call's does when it ends)
		/// never ran.
		/// </summary>
		private void Call_AudioStateChanged(object sender, EventArgs e)
		{
			AudioConnection call = (AudioConnection)sender;
			lock (m_dictIncoming)
			{
				if (call.AudioState != AudioConnection.AudioConnectionState.Idle && call.AudioState != AudioConnection.AudioConnectionState.Stopped && m_dictIncoming.ContainsKey(call))
					m_dictIncoming[call] = true;
			}
		}

		private static AudioConnection TransferableCall()
		{
			return AudioConnectionManager.AudioConnections.FirstOrDefault(c => c.CommandManager.GetCommand(TransferCommandId) != null);
		}

		private void UpdateTransfer()
		{
			m_transfer.Visible = TransferableCall() != null;
			m_transfer.Left = m_bar.Width - m_transfer.Width - 6;
		}

		/// <summary>
		/// Opens the transfer popup of the call above the button.
		/// </summary>
		private void Transfer_Click(object sender, EventArgs e)
		{
			AudioConnection call = TransferableCall();
			if (call == null)
				return;
			TransferFusion transfer = new TransferFusion(call, call.CommandManager.GetCommand(TransferCommandId));
			transfer.InitializeDialog();
			transfer.ShowPopup(m_transfer, FindForm(), Siemens.Windows.Forms.PopupFormStartPositon.Above);
		}
		#endregion
	}
}
