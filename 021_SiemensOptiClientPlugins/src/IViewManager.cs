/*
 * Delegate types for view, dialing, out-of-office, login-status, contact and settings-pane events,
 * plus the view manager service contract. Views are addressed by id and an optional secondary id
 * through ShowView, CloseView and IsViewShown. Several On... and Send... methods share names with
 * events declared in the same interface. Chat board, extended view, conference, external call
 * control and hotkey members make up the rest.
 */
using System;
using Siemens.OptiClient.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;


using Siemens.PluginModel;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Each delegate takes the sender and its own event-args type.
	/// </summary>
	public delegate void ViewEventHandler( object sender, ViewEventArgs e );
    public delegate void NumberToDialEventHandler(object sender, NumberToDialEventArgs e);
    public delegate void OutOfOfficeMessageEventHandler(object sender, OutOfOfficeMessageEventArgs e);
    public delegate void OutOfOfficeMessageToWCEventHandler(object sender, OutOfOfficeMessageToWCEventArgs e);
    public delegate void OfficeIntegrationLoginStatusToWCEventHandler(object sender, OfficeIntegrationLoginStatusToWCEventArgs e);
    public delegate void SendMyContactsFoundEventHandler(object sender, SendMyContactsFoundEventArgs e);
    public delegate void SetSettingsPaneStateEventHandler(object sender, SetSettingsPaneStateEventArgs e);
    
	public interface IViewManager : IService
	{
		event ViewEventHandler ViewClosed;
		event ViewEventHandler ViewShown;
        /// <summary>
        /// Notifies the viewManager of the fact a notification is shown for an incoming call
        /// </summary>
        event EventHandler ViewNotification;
        /// <summary>
        /// Will be called whenever the notification has to be closed because of some reason.
        /// </summary>
        event EventHandler CloseNotification;
        /// <summary>
        /// Notifies the viewManager of the fact a notification is shown for a possibility to transfer call on a Softphone
        /// </summary>
        event HandoverToSoftphoneEventHandler ShowHandoverToaster;

        /// <summary>
        /// Takes an array of IM addresses, so one call can name several participants.
        /// </summary>
        void CreateChat(string[] imAddress);
        void HideChatBoard();
        void SetChatBoardDockUndock(bool dock);        
        bool IsChatBoardVisible();
        void HideWindow_Hide();
        void ShowSearchOrDial();
        event EventHandler ConferenceListAdded;
        event EventHandler ConferenceUpdated;

        /// <summary>
        /// ShowConferenceSettings has two overloads: one takes a full URL, the other a participant
        /// array.
        /// </summary>
        void ShowConferenceSettings(string fullURL);
        void ShowMakeOutgoingCall(string numberToDial);
        void ShowFusionToolBar();

        void PickupTeamCall();
        void RepeatAnnouncement();

        /// <summary>
        /// Each overload adds one more argument: first a tab name, then a Rectangle.
        /// </summary>
        void CreateExternalCallControl();
        void CreateExternalCallControl(string tab);
        void CreateExternalCallControl(string tab, System.Drawing.Rectangle rec);

        event SetSettingsPaneStateEventHandler SetSettingsPaneState;

        void ConvertToRichConference();
        void FormGroupChatSettings(string[] imAddress);

        void CreateExternalCallControlWithToolBar();

        /// <summary>
        /// These are plain EventHandler events. Only the make-outgoing-call hotkey carries a
        /// number, through NumberToDialEventHandler.
        /// </summary>
        event System.EventHandler ExtendedView_Activated;
        event System.EventHandler ActionToolBar_TaskBarIconPressed;
        event System.EventHandler ActionToolBar_TaskBarIconPressedWithNotification;
        event System.EventHandler ExtendedView_Hide;
        event System.EventHandler ExtendedView_Pin;
        event System.EventHandler ExtendedView_Unpin;
        event System.EventHandler HotKey_SearchOrDial;
        event NumberToDialEventHandler HotKey_ShowMakeOutgoingCall;
        event System.EventHandler HotKey_OpenFusionBar;
        event System.EventHandler HotKey_RepeatAnnouncement;
        event OutOfOfficeMessageEventHandler SendOutOfOfficeMessageEvent;
        event OutOfOfficeMessageToWCEventHandler SendOutOfOfficeMessageToWCEvent;
        event OfficeIntegrationLoginStatusToWCEventHandler SendOfficeIntegrationLoginStatusToWCEvent;
        event SendMyContactsFoundEventHandler SendMyContactsFoundEvent;

        void ShowContactList();

        void ShowSearchOrDialOutlook(System.Drawing.Point location);

        /// <summary>
        /// Two forms: one returns nothing, the other returns an object and also takes a return type
        /// name and a log flag.
        /// </summary>
        void InvokeScriptOnExternalAppCallControl(string method, object[] args);

        object InvokeScriptOnExternalAppCallControl(string method, object[] args, string returnType, bool showLog);
        void ShowConferenceSettings(string[] participants);

        void HideExtendedView();
        void SetExtendedViewDockUndock(bool dock);
        bool IsExtendedViewMinimized();

        /// <summary>
        /// The ShowView overloads extend one parameter order: view id, secondary id, force-expand,
        /// single-window, minimized. One overload skips the secondary id.
        /// </summary>
        void ShowView(string viewId);
        void ShowView(string viewId, bool bForceExpand);
        void ShowView( string viewId, string secondaryId  );
        void ShowView( string viewId, string secondaryId, bool bForceExpand  );
        void ShowView( string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow );
        void ShowView( string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow, bool bMinimized );

        void ShowVideoView_UserRequest();

        /// <summary>
        /// CloseView and IsViewShown address a view by id alone or by id plus secondary id, as
        /// ShowView does.
        /// </summary>
        void CloseView(string viewId);
        void CloseView(string viewId, string secondaryViewId);

        bool IsViewShown(string viewId);
        bool IsExtendedViewShown();
        bool IsViewShown(string viewId, string secondaryViewId);

        bool IsThereVideoConference();

        bool IsModerator();

        bool IsModerated();

        /// <summary>
        /// These three share names with the ViewNotification, ShowHandoverToaster and
        /// CloseNotification events; the handover method takes a call id string.
        /// </summary>
        void OnNotificationShown();
        void OnShowHandoverToaster(string callID);
        void OnCloseNotification();

        /// <summary>
        /// RequestOOOStatus and GetExchangeConnectionStatus take an email address and return a
        /// bool. The Send methods below share names with the Send...Event events declared above.
        /// </summary>
        bool RequestOOOStatus(string email);
        void OfficeIntegrationProcessLogin(bool processLogin);
        void OfficeIntegrationLoginStatus();
        void RequestMyContacts(string searchValue);
        bool GetExchangeConnectionStatus(string email);
        void SendOutOfOfficeMessage(string email, bool OOOStatus, string OOOMessage);
        void SendOutOfOfficeMessageToWC(string OutOfOffice);
        void SendOfficeIntegrationLoginStatusToWC(bool loginStatus, string account);
        /// <summary>
        /// Passes the search value along with the contacts found; it is the same kind of string
        /// that RequestMyContacts takes.
        /// </summary>
        void SendMyContactsFound(System.Collections.Generic.List<string> contactsFound, string searchValue);
	}
}
