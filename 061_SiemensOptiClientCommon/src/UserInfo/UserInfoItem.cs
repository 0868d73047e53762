/*
 * Describes one user message: its state, caption, text and an optional auto-close time. It carries
 * the events UserInfoManager uses: Invoked once the message has been displayed, Closed once its
 * form has closed, and the internal Removed event. Remove raises Removed, which asks the manager
 * to close the form and drop the item from its queue.
 */
using System;

namespace Siemens.OptiClient.Common.UserInfo
{
    public class UserInfoItem
    {
        #region  Events 
        public event EventHandler Invoked;
        internal event EventHandler Removed;
        public event EventHandler TimeoutChanged;
        public event EventHandler Closed;
        #endregion

        #region  Declares/ init 

        /// <summary>
        /// UserInfoManager maps Ok to no icon, and Warning and Error to the matching message box
        /// icons.
        /// </summary>
        public enum InfoStates
        {
            Ok = 1,
            Warning = 2,
            Error = 4
        }

        InfoStates m_eInfoState = InfoStates.Ok;
        string m_sText = "";
        string m_sCaption = "";
        /// <summary>
        /// -1 means no automatic close. The manager reads this value once, when it shows the
        /// message, so later changes don't affect a form that is already open.
        /// </summary>
        int m_iTimeOut = -1;
  
        public int TimeOut 
        { 
            get { return m_iTimeOut ; }
            set 
            {
                //wenn m_iTimeOut gleich der neuen Parameter value ist, dann tue nichts
                if (m_iTimeOut == value)
                    return;
                //  Speichere Timeout 
                m_iTimeOut = value;
                //  Löst Ereignis aus 
                OnTimeOutChanged();
            }
        }  


        #endregion

        #region Constructors und destructor

        public UserInfoItem(InfoStates eInfoState, string sCaption, string sText)
        {
            m_sCaption = sCaption ;
            m_sText = sText ;
            m_eInfoState = eInfoState ;
        }

        #endregion

        #region Properties

        public InfoStates State
        {
            get { return m_eInfoState ; }
        }

        public string Caption
        {
            get { return m_sCaption ; }
        }

        public string Text
        {
            get { return m_sText ; }
        }

        private string AdditionalText
        {
            // Always empty; only ToString uses it.
            get { return ""  ; }
        }

        #endregion

        #region Methods

        protected void OnTimeOutChanged()
        {
            if (TimeoutChanged != null)
            {
                TimeoutChanged(this, EventArgs.Empty);
            }
        }

        internal void OnClosed()
        {
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }

        public void Remove()
        {
            // Without a handler, before UserInfoManager.Add or after the manager has unhooked the
            // item, this does nothing.
            if (Removed != null)
            {
                Removed(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return "UserInfoItem - Caption = '" + m_sCaption + "' - State = " + State.ToString() + " - Text = '" + Text + "' - AdditionalInfo = '" + AdditionalText + "'";
        }

        #endregion

        #region EventInvoker

        internal void Invoke()
        {
            if (Invoked != null)
            {
                Invoked(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
