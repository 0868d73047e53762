/*
 * Queues UserInfoItems and displays each one as a modeless message box, driven by one background
 * worker thread. Add appends the item, hooks its Removed event, starts the worker on the first
 * call and signals an AutoResetEvent. The worker waits until an owner form exists, shows the
 * queued items one by one (switching to the owner's UI thread when needed), then sleeps on the
 * event again. A dictionary maps each shown item to its form so that Remove, a timeout or the user
 * can close it; the form's Closed event cleans up and raises the item's Closed. Application
 * shutdown sets the abort flag and wakes the worker so it ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Common.UserInfo
{
    public static class UserInfoManager
    {
        private delegate void ShowMessageDelegate(Form formOwner, UserInfoItem userInfoItem, MessageBoxIcon messageBoxIcon);

        /// <summary>
        /// Created by Start and null until the first Add, which is why Add checks it before
        /// signalling.
        /// </summary>
        static private AutoResetEvent m_NewItemAutoResetEvent = null;
        /// <summary>
        /// True means no worker is running. Start only proceeds while it is true, and Stopp sets it
        /// back to tell the worker to exit.
        /// </summary>
        static private bool m_bAbortThread = true;
        /// <summary>
        /// Once set it stays true, even after Stopp, so Add calls Start at most once.
        /// </summary>
        static private bool m_bStarted = false;
        static readonly private List<UserInfoItem> m_listUserInfo = new List<UserInfoItem>();
        /// <summary>
        /// Maps each displayed item to its message form; ShowMessage fills it and
        /// MessageForm_Closed empties it.
        /// </summary>
        static readonly private Dictionary<UserInfoItem, Form> m_dictUserInfoForm = new Dictionary<UserInfoItem, Form>();

        static private Thread m_threadUserInfo = null;

        static public bool Add(UserInfoItem userinfoitemAdd)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager.Add (E)", "SOCUI");
            }
            lock (m_listUserInfo)
            {
                m_listUserInfo.Add(userinfoitemAdd);
            }
            userinfoitemAdd.Removed += new EventHandler(UserInfoItem_Removed);
            if (m_bStarted == false)
            {
                Start();
            }
            if (m_NewItemAutoResetEvent != null)
            {
                // An AutoResetEvent stays signalled until a wait consumes it, so a signal sent
                // while the worker is busy still wakes its next WaitOne.
                m_NewItemAutoResetEvent.Set();
            }
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager.Add (L)", "SOCUI");
            }
            return true;
        }

        static private void Start()
        {
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager Start UserInfoThread (E)", "SOCUI");
            }
            if (m_bAbortThread == false)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine("UserInfoManager Start UserInfoThread (L) - m_bAbortThread == false", "SOCUI");
                }
                return;
            }
            m_bStarted = true;
            m_NewItemAutoResetEvent = new AutoResetEvent(false);
            m_bAbortThread = false;
            m_threadUserInfo = new Thread(DoUserInfo); 
            // Background, so it doesn't keep the process alive. STA because ShowMessage creates a
            // form directly on this thread whenever no owner Invoke is needed.
            m_threadUserInfo.IsBackground = true;
            m_threadUserInfo.Priority = ThreadPriority.BelowNormal;
            m_threadUserInfo.Name = "UserInfoThread";
			m_threadUserInfo.SetApartmentState(ApartmentState.STA);
            m_threadUserInfo.Start();
            // Subscribed once, together with the single worker start.
            Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged +=new EventHandler(Application_ShutingDownStateChanged);
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager Start UserInfoThread (L)", "SOCUI");
            }
        }

        static private void Stopp()
        {
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager Stop UserInfoThread", "SOCUI");
            }
            m_bAbortThread = true;
            // Wakes the worker from its wait so it reaches the loop condition and sees the abort
            // flag.
            m_NewItemAutoResetEvent.Set();
        }

        static private void DoUserInfo()
        {
            try
            {
                if (Trace.Active)
                {
                    Trace.WriteLine("DoUserInfo (E)", "SOCUI");
                }
                do
                {
                    Form formOwner = GetOwnerForm();
                    // Polls every second until WindowManager offers a master or main form, or
                    // until shutdown aborts the thread.
                    while (formOwner == null && !m_bAbortThread)
                    {
                        Thread.Sleep(1000);
                        formOwner = GetOwnerForm();
                        if (formOwner != null)
                        {
                            break;
                        }
                    }
                    if (m_bAbortThread)
                    {
                        break;
                    }
                    while (true)
                    {
                        UserInfoItem userInfoItem;
                        // The first item is only read under the lock and stays queued while it is
                        // shown. It is removed afterwards, and the lock is not held during the
                        // display.
                        lock (m_listUserInfo)
                        {
                            if (m_listUserInfo.Count == 0)
                            {
                                break;
                            }
                            userInfoItem = m_listUserInfo[0];
                        }
                        MessageBoxIcon mbi = MessageBoxIcon.None;
                        // Example: Warning gives MessageBoxIcon.Warning; any value other than the
                        // three named ones gets no icon.
                        switch (userInfoItem.State)
                        {
                            case UserInfoItem.InfoStates.Ok:
                                mbi = MessageBoxIcon.None;
                                break;
                            case UserInfoItem.InfoStates.Warning:
                                mbi = MessageBoxIcon.Warning;
                                break;
                            case UserInfoItem.InfoStates.Error:
                                mbi = MessageBoxIcon.Error;
                                break;
                            default:
                                mbi = MessageBoxIcon.None;
                                break;
                        }
                        // When the owner lives on another thread, Invoke runs ShowMessage there
                        // and blocks until it returns. Otherwise ShowMessage runs on this thread
                        // with a null owner.
                        if (formOwner != null && !formOwner.IsDisposed && formOwner.InvokeRequired)
                        {
                            if (Trace.Active)
                            {
                                Trace.WriteLine("DoUserInfo changes to formOwner thread", "SOCUI");
                            }
                            formOwner.Invoke(new ShowMessageDelegate(ShowMessage), new object[] { formOwner, userInfoItem, mbi });
                        }
                        else
                        {
                            ShowMessage(null, userInfoItem, mbi);
                        }
                        lock (m_listUserInfo)
                        {
                            m_listUserInfo.Remove(userInfoItem);
                        }
                    }
                    formOwner = null;
                    // Waits with no timeout for the next Add or Stopp. Reset may clear a signal
                    // that arrived just after the wait ended, but the following pass drains the
                    // whole list anyway.
                    m_NewItemAutoResetEvent.WaitOne(-1, false);
                    m_NewItemAutoResetEvent.Reset();
                } while (!m_bAbortThread);
                if (Trace.Active)
                {
                    Trace.WriteLine("DoUserInfo (L)", "SOCUI");
                }
            }
            catch (Exception e)
            {
                // Any exception is reported, and the worker thread then ends.
                Failure.DoException(e);
            }
        }

        static private void ShowMessage(Form formOwner, UserInfoItem userInfoItem, MessageBoxIcon messageBoxIcon)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("DoUserInfo ShowMessageBox - Text: " + userInfoItem.Text, "SOCUI");
            }
            // The form is created on the calling thread, which is the owner's UI thread when
            // DoUserInfo used Invoke.
            Form messageForm = Siemens.OptiClient.Forms.MessageBox.ShowModalless(formOwner, userInfoItem.Text, MessageBoxButtons.OK, messageBoxIcon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, userInfoItem.Caption);
            if (messageForm != null)
            {
                // Holds one entry per item; an item that is already present makes Add throw.
                m_dictUserInfoForm.Add(userInfoItem, messageForm);
                messageForm.Closed += new EventHandler(MessageForm_Closed);
                messageForm.BringToFront();
                // TimeOut is an interval in milliseconds, so 5000 closes the form after 5 s, and
                // -1 skips the timer. The Interval setter rejects 0 and negative values.
                if (userInfoItem.TimeOut != -1)
                {
                    System.Timers.Timer ExitTimer = new System.Timers.Timer();
                    // AutoReset false makes the timer fire once. SynchronizingObject makes Elapsed
                    // run on the form's thread, where calling Close is allowed.
                    ExitTimer.AutoReset = false;
                    ExitTimer.SynchronizingObject = messageForm;
                    ExitTimer.Interval = userInfoItem.TimeOut;
                    ExitTimer.Elapsed += new System.Timers.ElapsedEventHandler(timerCloseForm_Elapsed);
                    ExitTimer.Start();
                }
            }
            // Raised after the attempt to show, even when no form came back.
            userInfoItem.Invoke();
        }

        static private void timerCloseForm_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Timers.Timer src = sender as System.Timers.Timer;
            src.Elapsed -= new System.Timers.ElapsedEventHandler(timerCloseForm_Elapsed);
            // The timer knows its form only through SynchronizingObject.
            Form formOfTimer = src.SynchronizingObject as Form;
            if (formOfTimer != null)
            {
                formOfTimer.Close();
            }
        }

        static private void UserInfoItem_Removed(object sender, EventArgs e)
        {
            UserInfoItem userInfoItem = sender as UserInfoItem;
            if (userInfoItem == null)
            {
                return;
            }
            //Der User möchte das MessageFormular schließen
            if (m_dictUserInfoForm.ContainsKey(userInfoItem))
            {
                Form messageForm = m_dictUserInfoForm[userInfoItem];
                if (messageForm != null)
                {
                    // Close has to run on the form's thread. Invoke re-enters this handler there,
                    // and that inner call also does the list cleanup below, so the outer call then
                    // finds the item gone. Closing fires MessageForm_Closed, which drops the
                    // dictionary entry.
                    if (messageForm.InvokeRequired)
                    {
                        messageForm.Invoke(new EventHandler(UserInfoItem_Removed), new object[] { sender, e });
                    }
                    else
                    {
                        messageForm.Close();
                    }
                }
            }
            lock (m_listUserInfo)
            {
                // An item that is still queued is dropped and unhooked here; one that has already
                // been shown is unhooked later by MessageForm_Closed.
                if (m_listUserInfo.Contains(userInfoItem))
                {
                    m_listUserInfo.Remove(userInfoItem);
                    userInfoItem.Removed -= new EventHandler(UserInfoItem_Removed);
                }
            }
        }

        static private void MessageForm_Closed(object sender, EventArgs e)
        {
            Form messageForm = sender as Form;
            if (messageForm == null)
            {
                return;
            }
            // Reverse lookup by form. Returning right after Remove means the enumeration never
            // continues over the changed dictionary.
            foreach (UserInfoItem uii in m_dictUserInfoForm.Keys)
            {
                if ((Form)m_dictUserInfoForm[uii] == messageForm)
                {
                    messageForm.Closed -= new EventHandler(MessageForm_Closed);
                    uii.Removed -= new EventHandler(UserInfoItem_Removed);
                    m_dictUserInfoForm.Remove(uii);
                    // Raised last, after the item is unhooked and out of the map.
                    uii.OnClosed();
                    return;
                }
            }
        }

        static private Form GetOwnerForm()
        {
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager.GetOwnerForm (E)", "SOCUI");
            }
            // The master form is preferred over the main form; the result is null when neither
            // exists yet.
            if (Siemens.Windows.Forms.WindowManager.MasterForm != null)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine("UserInfoManager.GetOwnerForm (L) - MasterForm", "SOCUI");
                }
                return Siemens.Windows.Forms.WindowManager.MasterForm;
            }
            if (Siemens.Windows.Forms.WindowManager.MainForm != null)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine("UserInfoManager.GetOwnerForm (L) - MainForm", "SOCUI");
                }
                return Siemens.Windows.Forms.WindowManager.MainForm;
            }
            if (Trace.Active)
            {
                Trace.WriteLine("UserInfoManager.GetOwnerForm (L)", "SOCUI");
            }
            return null;
        }

        static private void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            // Only a change into shutdown stops the worker; leaving shutdown has no effect.
            if (Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                Stopp();
            }
        }
    }
}
