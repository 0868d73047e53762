using System;
using System.Collections.Generic;
using System.Drawing;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The client's view manager: a view is a box control of the main window, named by its type
	/// (or form id) and its extended id. The extended view (the external call control) is a window
	/// of its own. The client has no web conference page, so the members about that and the others
	/// it lacks do nothing and answer no. The "search or dial" panel is a view of its own.
	/// </summary>
	public class ViewManager : IViewManager
	{
		private MainForm m_mainForm;
		private ExtendedView m_extendedView;

		public ViewManager(MainForm mainForm)
		{
			m_mainForm = mainForm;
			// The make-call hot key offers the number on the clipboard.
			m_mainForm.KeyPreview = true;
			m_mainForm.KeyDown += delegate(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if (e.KeyData == MakeOutgoingCallHotKey)
				{
					e.Handled = true;
					ShowMakeOutgoingCall(System.Windows.Forms.Clipboard.GetText().Trim());
				}
			};
		}

		/// <summary>
		/// The key that opens the make-call window.
		/// </summary>
		public const System.Windows.Forms.Keys MakeOutgoingCallHotKey = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.D;

		#region Events
		public event ViewEventHandler ViewClosed;
		public event ViewEventHandler ViewShown;
		public event EventHandler ViewNotification;
		public event EventHandler CloseNotification;
		public event HandoverToSoftphoneEventHandler ShowHandoverToaster;
		public event EventHandler ConferenceListAdded;
		public event EventHandler ConferenceUpdated;
		public event SetSettingsPaneStateEventHandler SetSettingsPaneState;
		public event EventHandler ExtendedView_Activated;
		public event EventHandler ActionToolBar_TaskBarIconPressed;
		public event EventHandler ActionToolBar_TaskBarIconPressedWithNotification;
		public event EventHandler ExtendedView_Hide;
		public event EventHandler ExtendedView_Pin;
		public event EventHandler ExtendedView_Unpin;
		public event EventHandler HotKey_SearchOrDial;
		public event NumberToDialEventHandler HotKey_ShowMakeOutgoingCall;
		public event EventHandler HotKey_OpenFusionBar;
		public event EventHandler HotKey_RepeatAnnouncement;
		public event OutOfOfficeMessageEventHandler SendOutOfOfficeMessageEvent;
		public event OutOfOfficeMessageToWCEventHandler SendOutOfOfficeMessageToWCEvent;
		public event OfficeIntegrationLoginStatusToWCEventHandler SendOfficeIntegrationLoginStatusToWCEvent;
		public event SendMyContactsFoundEventHandler SendMyContactsFoundEvent;
		#endregion

		#region Views
		public void ShowView(string viewId)
		{
			ShowView(viewId, null, false, false, false);
		}

		public void ShowView(string viewId, bool bForceExpand)
		{
			ShowView(viewId, null, bForceExpand, false, false);
		}

		public void ShowView(string viewId, string secondaryId)
		{
			ShowView(viewId, secondaryId, false, false, false);
		}

		public void ShowView(string viewId, string secondaryId, bool bForceExpand)
		{
			ShowView(viewId, secondaryId, bForceExpand, false, false);
		}

		public void ShowView(string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow)
		{
			ShowView(viewId, secondaryId, bForceExpand, bSingleWindow, false);
		}

		/// <summary>
		/// Brings the view to the front; a view not shown yet is created when its type is a box
		/// control that is an <see cref="IView"/>. The window layout flags are not used.
		/// </summary>
		public void ShowView(string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow, bool bMinimized)
		{
			BoxControl box = m_mainForm.FindBox(viewId, secondaryId);
			if (box == null)
			{
				Type type = FindViewType(viewId);
				if (type == null)
				{
					if (Siemens.Diagnostics.Trace.Active)
						Siemens.Diagnostics.Trace.WriteLine("ShowView: no view '" + viewId + "'", "CLNTV");
					return;
				}
				box = (BoxControl)Activator.CreateInstance(type);
				box.ExtendedId = secondaryId == null ? "" : secondaryId;
				((IView)box).Initialize(secondaryId);
				m_mainForm.AddView(box);
			}
			m_mainForm.ShowBox(box);
			if (ViewShown != null)
				ViewShown(this, new ViewEventArgs(viewId, secondaryId));
		}

		public void CloseView(string viewId)
		{
			CloseView(viewId, null);
		}

		public void CloseView(string viewId, string secondaryViewId)
		{
			BoxControl box = m_mainForm.FindBox(viewId, secondaryViewId);
			if (box == null)
				return;
			m_mainForm.CloseBox(box);
			if (ViewClosed != null)
				ViewClosed(this, new ViewEventArgs(viewId, secondaryViewId));
		}

		public bool IsViewShown(string viewId)
		{
			return IsViewShown(viewId, null);
		}

		public bool IsViewShown(string viewId, string secondaryViewId)
		{
			return m_mainForm.FindBox(viewId, secondaryViewId) != null;
		}

		/// <summary>
		/// The public box control type of that name that is a view, from the loaded assemblies.
		/// </summary>
		private static Type FindViewType(string viewId)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.ReflectionOnly ? null : assembly.GetType(viewId, false);
				if (type != null && typeof(BoxControl).IsAssignableFrom(type) && typeof(IView).IsAssignableFrom(type) && !type.IsAbstract)
					return type;
			}
			return null;
		}
		#endregion

		#region Phone controls
		/// <summary>
		/// Shows the "search or dial" panel.
		/// </summary>
		public void ShowSearchOrDial()
		{
			ShowView(typeof(SearchOrDialView).FullName);
		}

		/// <summary>
		/// Raises the make-call hot key event: the panel opens its make-call window for the number.
		/// </summary>
		public void ShowMakeOutgoingCall(string numberToDial)
		{
			if (HotKey_ShowMakeOutgoingCall != null)
				HotKey_ShowMakeOutgoingCall(this, new NumberToDialEventArgs(numberToDial));
		}
		#endregion

		#region Notifications
		public void OnNotificationShown()
		{
			if (ViewNotification != null)
				ViewNotification(this, EventArgs.Empty);
		}

		public void OnCloseNotification()
		{
			if (CloseNotification != null)
				CloseNotification(this, EventArgs.Empty);
		}

		public void OnShowHandoverToaster(string callID)
		{
			if (ShowHandoverToaster != null)
				ShowHandoverToaster(this, new HandoverToSoftphoneEventArgs(callID));
		}
		#endregion

		#region Exchange
		/// <summary>
		/// Whether the Exchange account with that e-mail (the configured one) is connected, as the
		/// connection status holds it; the status is set again so that its ConnectionChanged tells
		/// the settings page.
		/// </summary>
		public bool GetExchangeConnectionStatus(string email)
		{
			bool bConnected = ExchangeConnection.ConnectionStatus;
			ExchangeConnection.ConnectionStatus = bConnected;
			return bConnected && email == OptiClient.Params.ExchangeConfig.Email;
		}
		#endregion

		#region Conferences
		/// <summary>
		/// Opens the conference dialog on a new conference of the conference service with these
		/// participants: one that is an address of a contact joins as that contact, any other as
		/// an external member with that number.
		/// </summary>
		public void ShowConferenceSettings(string[] participants)
		{
			ConferenceService.ConferenceService service = PluginManager.GetService(typeof(ConferenceService.ConferenceService)) as ConferenceService.ConferenceService;
			if (service == null)
				return;
			ConferenceService.Conference conference = service.NewTemplate();
			foreach (string participant in participants)
			{
				CommAddr commAddr = Array.Find(Base.Contacts.ContactManager.CommAddrs.Items, delegate(CommAddr c) { return string.Equals(c.Address, participant, StringComparison.OrdinalIgnoreCase); });
				Siemens.Runtime.ResultArgs result = commAddr != null && commAddr.Contact != null
					? conference.ContactMembersManager.AddContactMemberRequest(commAddr.Contact)
					: (Siemens.Runtime.ResultArgs)conference.ExternalMembersManager.AddExternalMemberRequest(participant, participant, "");
				if (!result.Successful)
					Forms.MessageBox.Show(m_mainForm, participant + ": " + result.ProblemText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			new WorkgroupUtils.ConferenceDialog(conference).Show(m_mainForm);
		}
		#endregion

		#region Extended view
		/// <summary>
		/// The handle of the extended view's window; zero before it was opened.
		/// </summary>
		public IntPtr ExternalAppCallControlWindowHandle
		{
			get { return m_extendedView == null ? IntPtr.Zero : m_extendedView.Handle; }
		}

		/// <summary>
		/// The title of the extended view's window; empty before it was opened.
		/// </summary>
		public string ExternalAppCallControlWindowTitle
		{
			get { return m_extendedView == null ? "" : m_extendedView.Text; }
		}

		public void CreateExternalCallControl()
		{
			CreateExternalCallControl(null, Rectangle.Empty);
		}

		public void CreateExternalCallControl(string tab)
		{
			CreateExternalCallControl(tab, Rectangle.Empty);
		}

		/// <summary>
		/// Opens the extended view on the tab, or brings it to the front showing that tab; a
		/// rectangle that is not empty gives its place.
		/// </summary>
		public void CreateExternalCallControl(string tab, Rectangle rec)
		{
			if (m_mainForm.InvokeRequired)
			{
				// Remote callers read the window's handle right after, so the window is made first.
				m_mainForm.Invoke(new System.Windows.Forms.MethodInvoker(delegate { CreateExternalCallControl(tab, rec); }));
				return;
			}
			if (m_extendedView == null || m_extendedView.IsDisposed)
			{
				m_extendedView = new ExtendedView(m_mainForm);
				// The user's closing only hides it, so that it stays the one extended view.
				m_extendedView.FormClosing += delegate(object sender, System.Windows.Forms.FormClosingEventArgs e)
				{
					if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
					{
						e.Cancel = true;
						HideExtendedView();
					}
				};
			}
			if (!rec.IsEmpty)
				m_extendedView.Bounds = rec;
			m_extendedView.ShowTab(tab);
		}

		public void HideExtendedView()
		{
			if (m_extendedView != null)
				m_extendedView.Hide();
		}

		/// <summary>
		/// Docks the extended view at the right edge of the main window, or sets it free.
		/// </summary>
		public void SetExtendedViewDockUndock(bool dock)
		{
			if (m_extendedView != null)
				m_extendedView.Docked = dock;
		}

		public bool IsExtendedViewMinimized()
		{
			return IsExtendedViewShown() && m_extendedView.WindowState == System.Windows.Forms.FormWindowState.Minimized;
		}

		public bool IsExtendedViewShown()
		{
			return m_extendedView != null && m_extendedView.Visible;
		}
		#endregion

		#region Not in this client
		public void CreateChat(string[] imAddress) { }
		public void HideChatBoard() { }
		public void SetChatBoardDockUndock(bool dock) { }
		public bool IsChatBoardVisible() { return false; }
		public void HideWindow_Hide() { }
		public void ShowConferenceSettings(string fullURL) { }
		public void ShowFusionToolBar() { }
		public void PickupTeamCall() { }
		public void RepeatAnnouncement() { }
		public void CreateExternalCallControlWithToolBar() { }
		public void ConvertToRichConference() { }
		public void FormGroupChatSettings(string[] imAddress) { }
		public void ShowContactList() { }
		public void ShowSearchOrDialOutlook(Point location) { }
		public void InvokeScriptOnExternalAppCallControl(string method, object[] args) { }
		public object InvokeScriptOnExternalAppCallControl(string method, object[] args, string returnType, bool showLog) { return null; }
		public void ShowVideoView_UserRequest() { }
		public bool IsThereVideoConference() { return false; }
		public bool IsModerator() { return false; }
		public bool IsModerated() { return false; }
		public bool RequestOOOStatus(string email) { return false; }
		public void OfficeIntegrationProcessLogin(bool processLogin) { }
		public void OfficeIntegrationLoginStatus() { }
		public void RequestMyContacts(string searchValue) { }
		public void SendOutOfOfficeMessage(string email, bool OOOStatus, string OOOMessage) { }
		public void SendOutOfOfficeMessageToWC(string OutOfOffice) { }
		public void SendOfficeIntegrationLoginStatusToWC(bool loginStatus, string account) { }
		public void SendMyContactsFound(List<string> contactsFound, string searchValue) { }
		#endregion
	}
}
