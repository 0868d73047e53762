/*
 * Presents a conversation manager and a conversation window to the UC collaboration COM
 * interfaces. The manager reports a fixed summarizer state and serves as its own connection point
 * container. Its Advise hands out cookies from a static counter that starts at 400, separate from
 * AsyncOpenscape's counter. The window class in the UCCollaborationLib namespace satisfies
 * IConversationWindow with int-typed public members and long-typed explicit ones.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;                   // For IConnectionPointContainer and IEnumConnectionPoints
using System.Collections.Generic;                               // For dictionary

using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using olkContactCardLibrary;


using UCCollaborationLib;
using Microsoft.Win32;


namespace fenlaVik
{
    /// <summary>
    /// The following methods must be implemented by each connector.
    /// </summary>
    [ComVisible(true)]
    public class ConversationManagerOpenScape : UCCollaborationLib.ConversationManager, _IConversationManagerEvents_Event, IConnectionPointContainer, IConnectionPoint, _IConversationManagerEvents
    {


        public Conversation AddConversation()
        {
            throw new NotImplementedException();
        }

        public UCCollaborationLib.ConversationCollection Conversations
        {
            get { throw new NotImplementedException(); }
        }

      

        public Conversation JoinConference(string _conferenceUrl)
        {
            throw new NotImplementedException();
        }

        public PreviousConversationsManagerDictionary PreviousConversationsManagers
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Always answers with ucConversationSummarizerAllStates, independent of any conversation.
        /// </summary>
        public ConversationSummarizerStates SummarizerStates
        {
            get { return UCCollaborationLib.ConversationSummarizerStates.ucConversationSummarizerAllStates; }
        }

        public VoiceMailsManager VoiceMailsManager
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// These events satisfy _IConversationManagerEvents_Event, so COM clients can attach
        /// handlers to the manager.
        /// </summary>
        public event _IConversationManagerEvents_OnConversationAddedEventHandler OnConversationAdded;
        public event _IConversationManagerEvents_OnConversationRemovedEventHandler OnConversationRemoved;
        public event _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler OnSummarizerStatesChanged;


        #region IConnectionPointContainer & IConnectionPoint Members

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The requested riid is ignored: every request returns the manager itself as the
        /// connection point.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        /// <summary>
        /// Static and shared by all ConversationManagerOpenScape instances, so cookies stay
        /// distinct across them: 400, 401, 402 and on.
        /// </summary>
        private static int myCookie = 400;

        /// <summary>
        /// The sink object is not stored. Each call only takes the current counter value as its
        /// cookie and advances the counter.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region _IConnectionManagerEvents Members

        #region IConnectionManagerEvents Members

 

        /// <summary>
        /// These sink methods are implemented explicitly because the class also declares public
        /// events with the same names. C# allows only one public member per name, so the interface
        /// methods must be explicit.
        /// </summary>
        void _IConversationManagerEvents.OnConversationAdded(ConversationManager _eventSource, ConversationManagerEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IConversationManagerEvents.OnConversationRemoved(ConversationManager _eventSource, ConversationManagerEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IConversationManagerEvents.OnSummarizerStatesChanged(ConversationManager _eventSource, SummarizerStatesChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion


    }

}




namespace UCCollaborationLib
{



    /// <summary>
    /// This class encapsulates the actions that can be done by the user on a conversation inside a ConversationWindow managed by UC.
    /// </summary>
    [ComVisible(true)]
    public class ConversationWindowOpenScape : ConversationWindow, IConversationWindow, _IConversationWindowEvents_Event
    {

        #region IConversationWindow Members

        public void Close()
        {
            throw new NotImplementedException();
        }

        public void CloseExtensibilityWindow(string _applicationId)
        {
            throw new NotImplementedException();
        }

        public Conversation Conversation
        {
            get { throw new NotImplementedException(); }
        }

        public void Dock(int _parentHWND)
        {
            throw new NotImplementedException();
        }

        public void FlashExtensibilityWindow(string _applicationId, bool _flash = true)
        {
            throw new NotImplementedException();
        }

        public int Handle
        {
            get { throw new NotImplementedException(); }
        }

        public int Height
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsDocked
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsFullScreen
        {
            get { throw new NotImplementedException(); }
        }

        public int Left
        {
            get { throw new NotImplementedException(); }
        }

        public void Move(int _left, int _top)
        {
            throw new NotImplementedException();
        }

        public void MoveAndResize(int _left, int _top, int _width, int _height)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation OpenExtensibilityWindow(string _applicationId, [Optional][MarshalAs(UnmanagedType.IUnknown)]object _callback, [Optional]object _state)
        {
            throw new NotImplementedException();
        }

        public int ParentWindow
        {
            get { throw new NotImplementedException(); }
        }

        public void Resize(int _width, int _height)
        {
            throw new NotImplementedException();
        }

        public int Top
        {
            get { throw new NotImplementedException(); }
        }

        public void Undock()
        {
            throw new NotImplementedException();
        }

        public int Width
        {
            get { throw new NotImplementedException(); }
        }

        #endregion



        #region events

        /// <summary>
        /// These events satisfy _IConversationWindowEvents_Event so that clients can subscribe to
        /// the window.
        /// </summary>
        public event _IConversationWindowEvents_OnNeedsAttentionEventHandler OnNeedsAttention;

        public event _IConversationWindowEvents_OnNeedsSizeChangeEventHandler OnNeedsSizeChange;

        #endregion


        #region IConversationWindow Members

        /// <summary>
        /// This Dock overload takes a long and sits beside Dock(int). Because the parameter types
        /// differ, both can stay public under the same name.
        /// </summary>
        public void Dock(long _parentHWND)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IConversationWindow Members

        /// <summary>
        /// Handle and ParentWindow also exist above as public int properties. These long versions
        /// serve IConversationWindow and must be explicit, because C# cannot declare two properties
        /// that differ only in type.
        /// </summary>
        long IConversationWindow.Handle
        {
            get { throw new NotImplementedException(); }
        }

        long IConversationWindow.ParentWindow
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }



}
