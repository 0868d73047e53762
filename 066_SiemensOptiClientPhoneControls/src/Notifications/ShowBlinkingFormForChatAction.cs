/*
 * Shows the chat notification form by posting Run through Application.SyncContext when the action
 * is constructed, and exposes a Visible flag that raises VisibleChanged.
 */
using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.PhoneControls.Notifications
{
    public class ShowBlinkingFormForChatAction : IAction
    {
        /// <summary>
        /// time when this event is fired 
        /// </summary>
        private int _iTickCountStart = Environment.TickCount;
        public ShowBlinkingFormForChatAction()
        {
            UpdateProperties();
        }
        #region methods

        private void UpdateProperties()
        {
            // TickCount is in milliseconds, so 120000 is the two-minute window; past it, nothing
            // is posted.
            if (Environment.TickCount < _iTickCountStart + 120000)//do not display after more than 2 mins after the event arrive to the OC
                Application.SyncContext.Post(this.ShowBlinkingFormForChatDialog, null);
        }


        private void ShowBlinkingFormForChatDialog(object state)
        {
            Run();
        }
        #endregion
        #region IAction Members

        public void Run()
        {
            try
            {
                // Exceptions from showing the form go to Diagnostics.Failure rather than escaping
                // into the posting context.
                NotificationManager.ShowFormForChat();
            }
            catch (Exception ex)
            {
                Diagnostics.Failure.DoException(ex);
            }
        }

        bool _bVisible = true;
        public bool Visible
        {
            get { return _bVisible; }
            set
            {
                // Assigning the current value returns early, so VisibleChanged fires only on a
                // real change.
                if (_bVisible == value)
                    return;

                _bVisible = value;
                OnVisibleChanged();
            }
        }

        void OnVisibleChanged()
        {
            if (VisibleChanged != null)
                VisibleChanged(this, EventArgs.Empty);
        }

        public event EventHandler VisibleChanged;

        #endregion

    }
}
