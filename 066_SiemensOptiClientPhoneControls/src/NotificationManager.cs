/*
 * Keeps a process-wide registry of notification panels, keyed by a caller-chosen name, and drives
 * the single notification dialog that displays them. Registering, unregistering and updating
 * change the dictionary under a lock on the dictionary itself, then raise
 * NotificationDictionaryChanged and ask any open dialog to refresh. Remove raises nothing, which
 * leaves the event to callers that remove several panels at once. Missed-call panels are capped by
 * the MaxMissedCalls registry value; at the cap the panel with the earliest parsed date is dropped
 * to make room. The dialog and a blinking chat form are created on demand and shown through
 * BeginInvoke when called off their UI thread. The dialog field is cleared when the dialog closes,
 * and the chat form is closed when it is replaced or when the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.ConferenceService;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.OptiClient.PhoneControls.Notifications;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Forms;
using String = System.String;
using Form = System.Windows.Forms.Form;
using Convert = System.Convert;
using Registry = Siemens.OptiClient.Runtime.Registry;

namespace Siemens.OptiClient.PhoneControls
{
    public static class NotificationManager
    {
        /// <summary>
        /// Registered panels, keyed by the name passed to RegisterToast. The same object is the
        /// lock target for every change, so nested calls such as Remove from
        /// ClearAllMissedNotifications re-enter the lock on the same thread without blocking.
        /// </summary>
        private static Dictionary<string, NotificationPanel> m_NotificationDictionary = new Dictionary<string, NotificationPanel>();
        /// <summary>
        /// The one notification dialog, or null when none has been created or the last one has
        /// closed. NotificationDialog_Closed sets it back to null so that the next
        /// ShowNotificationDialog builds a new one.
        /// </summary>
        private static NotificationDialog m_notificationDialog = null;

        /// <summary>
        /// Zuletzt verwendet
        /// </summary>
        private static BlinkingFormForChat m_formForChat = null;

                #region private delegates
        /// <summary>
        /// Parameterless delegate types used to post a method back to itself through BeginInvoke,
        /// so that it runs again on the thread that owns the form.
        /// </summary>
        private delegate void FindFormAndShowDelegate();
        private delegate void ShowDialogDelegate();
        private delegate void ShowFormForChatDelegate();
        private delegate void ShowFormForChatDialogDelegate();
        #endregion
        #region public event
        /// <summary>
        /// Raised after the registry changes, with the live dictionary rather than a copy as
        /// sender. Handlers run on the thread that made the change, often while the dictionary lock
        /// is still held.
        /// </summary>
        public static event EventHandler NotificationDictionaryChanged;

        #endregion

        public static void ShowNotificationDialogAtToolBar(Rectangle rec)
        {

        }

        /// <summary>
        /// Returns the window handle of the form found for the dialog, but only while the dialog
        /// exists, is visible and FindForm resolves to a NotificationDialog. In every other case it
        /// returns IntPtr.Zero.
        /// </summary>
        public static IntPtr GetNotificationHandle()
        {
            if ((m_notificationDialog != null) && (m_notificationDialog.Visible == true))
            {
                Form form = m_notificationDialog.FindForm() as Form;
                if (form is NotificationDialog)
                {
                    return ((NotificationDialog)form).Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Visible is checked as well as existence because a dialog made by
        /// CreateNotificationDialog exists before it is shown.
        /// </summary>
        public static bool IsNotificationDialogOpened()
        {
            if ((m_notificationDialog != null) && (m_notificationDialog.Visible == true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The first call creates the dialog, hooks its Closed event and shows it. While a dialog
        /// already exists, including one made by CreateNotificationDialog but never shown, the call
        /// only brings its form to the front.
        /// </summary>
        public static void ShowNotificationDialog()
        {
            Trace.WriteLine("ShowNotificationDialog - Enter");

            if (m_notificationDialog == null)
            {
                m_notificationDialog = new NotificationDialog();
                m_notificationDialog.Closed += new EventHandler(NotificationDialog_Closed);
                ShowDialog();
            }
            else
            {
                FindFormAndShow();
            }
            Trace.WriteLine("ShowNotificationDialog - Leave");

        }

        /// <summary>
        /// Creates and wires the dialog without showing it, so that later refreshes have a target;
        /// a second call while one exists does nothing.
        /// </summary>
        public static void CreateNotificationDialog()
        {

            Trace.WriteLine("CreateNotificationDialog - Enter");

            if (m_notificationDialog == null)
            {
                m_notificationDialog = new NotificationDialog();
                m_notificationDialog.Closed += new EventHandler(NotificationDialog_Closed);
                
            }
            Trace.WriteLine("CreateNotificationDialog - Leave");

        }

        /// <summary>
        /// Removes every missed-call panel whose recordId matches any of the given ids. It iterates
        /// the snapshot array from MissedNotificationToasters so that Remove can change the
        /// dictionary during the loop. The change event is raised once at the end, even when
        /// nothing matched.
        /// </summary>
        public static void ShouldDeleteJournal (String[] recordIds)
        {
            Trace.WriteLine("ShouldDeleteJournal - Enter");

            foreach (NotificationPanel toaster in MissedNotificationToasters)
            {
                if (toaster is MissedCallNotificationPanel)
                {
                    MissedCallNotificationPanel missedCall = (toaster as MissedCallNotificationPanel);
                    foreach (string recordId in recordIds)
                    {
                        if (missedCall.recordId == recordId)
                        {
                            Remove(missedCall.NotificationKey);
                        }
                    }
                }
            }
            // benachrichtigen Sie die Liste, dass die Benachrichtigung gelöscht wurde, oder eine neue mit dem gleichen key enthält
            OnNotificationDictionaryChanged();
            Trace.WriteLine("ShouldDeleteJournal - Leave");
        }

        /// <summary>
        /// Brings the existing dialog's form to the front. When called off the dialog's UI thread
        /// it re-posts itself with BeginInvoke and returns at once, so the work happens later on
        /// the owning thread.
        /// </summary>
        private static void FindFormAndShow()
        {
            Trace.WriteLine("FindFormAndShow - Enter");

            if (m_notificationDialog.InvokeRequired)
            {
                m_notificationDialog.BeginInvoke(new FindFormAndShowDelegate(FindFormAndShow));
            }
            else
            {
                Form form = m_notificationDialog.FindForm() as Form;
                if (form != null)
                {
                    WindowManager.BringFormToFront(form);
                }
                Trace.WriteLine("FindFormAndShow - Leave");
            }
        }

        /// <summary>
        /// Shows the dialog on its UI thread, re-posting itself via BeginInvoke when needed, and
        /// then closes the last blinking chat form. A chat form that is already disposed is left
        /// alone and stays in the field.
        /// </summary>
        private static void ShowDialog()
        {
            if (m_notificationDialog.InvokeRequired)
            {
                m_notificationDialog.BeginInvoke(new ShowDialogDelegate(ShowDialog));
            }
            else
            {
                m_notificationDialog.Show();

                Trace.WriteLine("Close m_formForChat");

                if (m_formForChat != null)
                {
                    if (!m_formForChat.IsDisposed)
                    {
                        m_formForChat.Close();
                        m_formForChat = null;
                    }
                }
            }
        }

        /// <summary>
        /// A ThreadAbortException from a handler is only traced here, and the runtime raises it
        /// again at the end of the catch. Any other handler exception goes to Failure.DoException
        /// instead of reaching the caller.
        /// </summary>
        private static void OnNotificationDictionaryChanged()
        {
            Trace.WriteLine("OnNotificationDictionaryChanged - Enter");

            if (NotificationDictionaryChanged != null)
            {
                try
                {
                    NotificationDictionaryChanged(m_NotificationDictionary, new EventArgs());
                }
                catch (System.Threading.ThreadAbortException abortWhileClosing)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        Siemens.Diagnostics.Trace.WriteLine("OnNotificationDictionaryChanged ThreadAbortException: " + abortWhileClosing.Message);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex, "");
                }
            }
        }

        /// <summary>
        /// Asks the dialog's form to rebuild its view from the current registry; does nothing when
        /// no dialog exists.
        /// </summary>
        private static void UpdateNotificationDialog()
        {
            if (m_notificationDialog != null)
            {
                NotificationDialog notificationDialog = m_notificationDialog.FindForm() as NotificationDialog;
                if (notificationDialog != null)
                {
                    notificationDialog.UpdateInterface();
                }
            }
        }

        /// <summary>
        /// Unhooks this handler and clears the field, so the next ShowNotificationDialog creates a
        /// fresh dialog. A new delegate for the same static method compares equal, so -= finds the
        /// one added earlier.
        /// </summary>
        private static void NotificationDialog_Closed(object sender, EventArgs e)
        {
            Trace.WriteLine("NotificationDialog_Closed - Enter");
            m_notificationDialog.Closed -= new EventHandler(NotificationDialog_Closed);
            m_notificationDialog = null;
            Trace.WriteLine("NotificationDialog_Closed - Leave");
        }


        /// <summary>
        /// Returns a copy, taken under the lock, of all registered panels of every type, not only
        /// missed-call ones. Callers can loop over it while the dictionary changes.
        /// </summary>
        public static NotificationPanel[] MissedNotificationToasters
        {
            get
            {
                lock (m_NotificationDictionary)
                {
                    NotificationPanel[] array = new NotificationPanel[m_NotificationDictionary.Count];
                    m_NotificationDictionary.Values.CopyTo(array, 0);
                    return array;
                }
            }
        }

        /// <summary>
        /// Entfernt alle im Daten-Manager enthaltenen NotificationToasters
        /// </summary>
        public static void ClearAll()
        {
            // The change event fires inside the lock, so handlers see the emptied dictionary
            // before any other thread can refill it.
            lock (m_NotificationDictionary)
            {
                m_NotificationDictionary.Clear();
                OnNotificationDictionaryChanged();
            }
        }

        /// <summary>
        /// Collects first and removes afterwards, because removing from a Dictionary while
        /// enumerating its Values throws InvalidOperationException. The targets are all missed-call
        /// panels plus the link panel keyed "callhistory". The event is raised only if at least one
        /// was removed.
        /// </summary>
        public static void ClearAllMissedNotifications()
        {
            lock (m_NotificationDictionary)
            {
                List<NotificationPanel> notificationPanelsToDelete = new List<NotificationPanel>();

                foreach (NotificationPanel panel in m_NotificationDictionary.Values)
                {
                    if (panel is MissedCallNotificationPanel)
                    {
                        notificationPanelsToDelete.Add(panel);
                    }
                    if (panel is NotificationPanelWithLink)
                    {
                        if (panel.NotificationKey == "callhistory")
                        {
                            notificationPanelsToDelete.Add(panel);
                        }
                    }
                }

                if (notificationPanelsToDelete.Count > 0)
                {
                    foreach (NotificationPanel panel in notificationPanelsToDelete)
                    {
                        Remove(panel.NotificationKey);
                    }

                    OnNotificationDictionaryChanged();
                }
            }
        }

        // sTypeName Es muss eindeutig sein.
        public static NotificationPanel RegisterToast(string sTypeName, NotificationPanel notificationPanel)
        {
            // With a null key nothing is stored and no event is raised, but the panel is still
            // returned. A key already present makes Dictionary.Add throw ArgumentException, which
            // the catch passes to Failure.DoException, again without raising the event.
            Trace.WriteLine("RegisterToast - Enter");

            string newMessageKey = sTypeName;
            // The missed-call cap is read from the registry value MaxMissedCalls on every call.
            int numberMaxMissedNotifications = Convert.ToInt32(Registry.ReadInt32("MaxMissedCalls", 5));
            try
            {
                lock (m_NotificationDictionary)
                {
                    // Wenn key nicht registriert ist, registriert es, andernfalls wird einfach aktualisiert
                    if (newMessageKey != null)
                    {
                        // The call-history panel is recognised by its own NotificationKey, not by
                        // sTypeName. It goes through RemoveOldestMissedNotification, which counts
                        // missed-call panels against the cap.
                        if (notificationPanel.NotificationKey == "callhistory")
                        {
                            RemoveOldestMissedNotification(newMessageKey, notificationPanel, numberMaxMissedNotifications);
                        }
                        else
                        {
                            if (notificationPanel is MissedCallNotificationPanel)
                            {
                                // Only MissedCallNotificationPanel entries count toward the cap.
                                // With a cap of 5, four stored missed-call panels mean the new one
                                // is simply added, and five mean the oldest is replaced.
                                int missedNotificationspanelCount = 0;

                                foreach (NotificationPanel panel in m_NotificationDictionary.Values)
                                {
                                    if (panel is MissedCallNotificationPanel)
                                    {
                                        missedNotificationspanelCount++;
                                    }
                                }
                                // At the cap (5 by default) the oldest missed-call panel makes
                                // room for the new one.
                                if (missedNotificationspanelCount >= numberMaxMissedNotifications)
                                {
                                    RemoveOldestMissedNotificationAndUpdateCallHistoryNotificationDate(newMessageKey, notificationPanel);
                                }
                                else
                                {
                                    m_NotificationDictionary.Add(newMessageKey, notificationPanel);
                                }
                            }
                            else
                            {
                                m_NotificationDictionary.Add(newMessageKey, notificationPanel);
                            }
                        }

                        // Listeners and the open dialog are notified after whichever branch ran,
                        // as long as it did not throw.
                        OnNotificationDictionaryChanged();
                        UpdateNotificationDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }
            Trace.WriteLine("RegisterToast - Leave");

            return notificationPanel;
        }

        /// <summary>
        /// At most one blinking chat form is tracked: any previous one is closed and dropped before
        /// a new one is created and shown.
        /// </summary>
        public static void ShowFormForChat()
        {
            Trace.WriteLine("ShowFormForChat - Enter");

            if (m_formForChat != null)
            {
                m_formForChat.Close();
                m_formForChat = null;
            }
            m_formForChat = new BlinkingFormForChat();
            ShowFormForChatDialog();

            Trace.WriteLine("ShowFormForChat - Leave");
        }

        /// <summary>
        /// Shows the chat form, re-posting itself through BeginInvoke when the form belongs to a
        /// different thread than the caller's.
        /// </summary>
        private static void ShowFormForChatDialog()
        {
            if (m_formForChat.InvokeRequired)
            {
                m_formForChat.BeginInvoke(new ShowFormForChatDialogDelegate(ShowFormForChatDialog));
            }
            else
            {
                m_formForChat.Show();
            }
        }

        /// <summary>
        /// Used by RegisterToast once the missed-call cap is reached, with the dictionary lock
        /// already held. It picks the missed-call panel with the earliest parsed DateTime and
        /// copies that date onto the panel keyed "callhistory". It then removes that oldest panel
        /// and adds the new panel under newMessageKey.
        /// </summary>
        private static void RemoveOldestMissedNotificationAndUpdateCallHistoryNotificationDate(string newMessageKey, NotificationPanel notificationPanel)
        {
            List<NotificationPanel> notificationPanelList = new List<NotificationPanel>();
            int missedNotificationspanelCount = 0;

            foreach (NotificationPanel panel in m_NotificationDictionary.Values)
            {
                if (panel is MissedCallNotificationPanel)
                {
                    missedNotificationspanelCount++;
                    notificationPanelList.Add(panel);
                }
            }
            NotificationPanel pwl = null;
            // A linear minimum search in which the strict < keeps the first of two equal dates.
            // For example, dates 10:00, 09:30 and 11:00 select the 09:30 panel. A date string that
            // DateTime.Parse cannot read throws FormatException, which reaches the caller's catch.
            foreach (NotificationPanel panel in notificationPanelList)
            {
                if (pwl == null)
                {
                    pwl = panel;
                }
                else
                {
                    DateTime d = DateTime.Parse(pwl.DateTime);
                    if (DateTime.Parse(panel.DateTime).Ticks < d.Ticks)
                    {
                        pwl = panel;
                    }
                }
            }
            // Only a property of the panel changes in this loop, not the dictionary, so the
            // enumeration stays valid. Every panel keyed "callhistory" takes the removed panel's
            // date.
            foreach (NotificationPanel panel in m_NotificationDictionary.Values)
            {
                if (panel.NotificationKey == "callhistory")
                {
                    panel.DateTime = pwl.DateTime;
                }
            }
            // Removal uses the panel's NotificationKey, so it only finds the entry if the panel
            // was registered under that same key.
            m_NotificationDictionary.Remove(pwl.NotificationKey);

            m_NotificationDictionary.Add(newMessageKey, notificationPanel);
        }

        /// <summary>
        /// Handles an incoming call-history panel while RegisterToast holds the dictionary lock. It
        /// changes the dictionary only when the number of missed-call panels has reached the cap.
        /// In that case the incoming panel takes over the oldest missed-call panel's date, that
        /// panel is removed, and the incoming one is added under newMessageKey.
        /// </summary>
        private static void RemoveOldestMissedNotification(string newMessageKey, NotificationPanel notificationPanel,  int numberMaxMissedNotifications)
        {
            List<NotificationPanel> notificationPanelList = new List<NotificationPanel>();
            int missedNotificationspanelCount = 0;

            foreach (NotificationPanel panel in m_NotificationDictionary.Values)
            {
                if (panel is MissedCallNotificationPanel)
                {
                    missedNotificationspanelCount++;
                    notificationPanelList.Add(panel);
                }
            }

            if (missedNotificationspanelCount >= numberMaxMissedNotifications)
            {
                NotificationPanel pwl = null;
                // Uses the same earliest-date search as
                // RemoveOldestMissedNotificationAndUpdateCallHistoryNotificationDate. With a cap
                // of at least one, the list is not empty here.
                foreach (NotificationPanel panel in notificationPanelList)
                {
                    if (pwl == null)
                    {
                        pwl = panel;
                    }
                    else
                    {
                        DateTime d = DateTime.Parse(pwl.DateTime);
                        if (DateTime.Parse(panel.DateTime).Ticks < d.Ticks)
                        {
                            pwl = panel;
                        }
                    }
                }
                notificationPanel.DateTime = pwl.DateTime;
                m_NotificationDictionary.Remove(pwl.NotificationKey);

                m_NotificationDictionary.Add(newMessageKey, notificationPanel);
            }
        }

        /// <summary>
        /// Removes the entry for sTypeName, then raises the change event and refreshes the dialog.
        /// An unknown key, or a null value stored under it, changes nothing and raises nothing.
        /// </summary>
        public static void UnregisterToast(string sTypeName)
        {
            Trace.WriteLine("Enter - UnregisterToast - Key: " + sTypeName);
            try
            {
                // Hier werden die Registrierung der Toast aufgehoben
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(sTypeName))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[sTypeName];
                        if (notificationWindow != null)
                        {
                            if (Siemens.Diagnostics.Trace.Active)
                            {
                                Siemens.Diagnostics.Trace.WriteLine("UnregisterToast: " + sTypeName);
                            }
                            // entferne string aus der Dictionary
                            m_NotificationDictionary.Remove(sTypeName);
                            OnNotificationDictionaryChanged();
                            UpdateNotificationDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }
            Trace.WriteLine("UnregisterToast - Leave");
        }

        /// <summary>
        /// Removes the entry for sTypeName and, in the same locked step, every missed-call panel.
        /// If sTypeName is not registered, nothing at all is removed.
        /// </summary>
        public static void UnregisterAllMissedToast(string sTypeName)
        {
            Trace.WriteLine("UnregisterAllMissedToast - Leave");
            try
            {
                // Hier werden die Registrierung der Toast aufgehoben
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie, ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(sTypeName))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[sTypeName];
                        if (notificationWindow != null)
                        {
                            if (Siemens.Diagnostics.Trace.Active)
                            {
                                Siemens.Diagnostics.Trace.WriteLine("UnregisterToast: " + sTypeName);
                            }
                            // entferne string aus der Dictionary
                            m_NotificationDictionary.Remove(sTypeName);

                            // Panels are gathered into a list first, since removing from the
                            // dictionary while enumerating Values would throw.
                            List<NotificationPanel> notificationPanelList = new List<NotificationPanel>();

                            foreach (NotificationPanel panel in m_NotificationDictionary.Values)
                            {
                                if (panel is MissedCallNotificationPanel)
                                {
                                    notificationPanelList.Add(panel);
                                }
                            }

                            foreach (NotificationPanel panel in notificationPanelList)
                            {
                                m_NotificationDictionary.Remove(panel.NotificationKey);
                            }

                            OnNotificationDictionaryChanged();
                            UpdateNotificationDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }
            Trace.WriteLine("UnregisterAllMissedToast - Leave");
        }

        /// <summary>
        /// Forwards to the stored panel's own UpdateDateAndTime. Unlike the other updates, it
        /// neither raises the change event nor refreshes the dialog; an unknown key is ignored.
        /// </summary>
        public static void UpdateDateAndTime(string sTypeName)
        {
            Trace.WriteLine("UpdateDateAndTime - Enter");

            try
            {
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(sTypeName))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[sTypeName];
                        if (notificationWindow != null)
                        {
                            notificationWindow.UpdateDateAndTime();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }
            Trace.WriteLine("UpdateDateAndTime - Leave");



        }

        public static bool ContainsNotification(string sTypeName)
        {
            if (m_NotificationDictionary.ContainsKey(sTypeName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes one entry without raising the change event or refreshing the dialog, so callers
        /// that remove several panels, such as ShouldDeleteJournal, raise the event once
        /// afterwards. It takes the lock itself, and when called from inside a held lock it
        /// re-enters without blocking.
        /// </summary>
        public static void Remove(string sTypeName)
        {
            Trace.WriteLine("Notification Manager - Remove - Enter");

            try
            {
                // Hier werden die Registrierung der Toast aufgehoben
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(sTypeName))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[sTypeName];
                        if (notificationWindow != null)
                        {
                            // entferne string aus der Dictionary
                            m_NotificationDictionary.Remove(sTypeName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }


            Trace.WriteLine("Notification Manager - Remove - Leave");

        }

        /// <summary>
        /// Only a ChatNotificationPanel is updated; the as-cast yields null for any other panel
        /// type under the key, which is then ignored. The dialog is refreshed, but no change event
        /// is raised, since the set of entries stays the same.
        /// </summary>
        public static void UpdateMessage(string notificationKey, string message)
        {
            Trace.WriteLine("Notification Manager - UpdateMessage - Enter");

            try
            {
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(notificationKey))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[notificationKey] as ChatNotificationPanel;
                        if (notificationWindow != null)
                        {
                            notificationWindow.UpdateMessage(message);
                            UpdateNotificationDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }

            Trace.WriteLine("Notification Manager - UpdateMessage - Leave");
        }

        /// <summary>
        /// Asks the dialog's form to close itself. This method does not clear m_notificationDialog;
        /// that happens in NotificationDialog_Closed when the dialog raises Closed.
        /// </summary>
        public static void Close()
        {
            try
            {
                lock (m_NotificationDictionary)
                {
                    if (m_notificationDialog != null)
                    {
                        NotificationDialog notificationDialog = m_notificationDialog.FindForm() as NotificationDialog;
                        if (notificationDialog != null)
                        {
                            notificationDialog.CloseNotificationDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }
        }

        /// <summary>
        /// Adds the link panel under its own NotificationKey, and only when sTypeName is already
        /// registered with a non-null panel; sTypeName is the precondition, not the new key. No
        /// event is raised. A duplicate NotificationKey throws inside Dictionary.Add, and the
        /// exception is passed to Failure.DoException.
        /// </summary>
        internal static void Add(string sTypeName, NotificationPanelWithLink newNotificationPanelWithLink2)
        {
            Trace.WriteLine("Notification Manager - Add - Enter");
            try
            {
                lock (m_NotificationDictionary)
                {
                    // Überprüfen Sie ob der Typ registriert ist
                    if (m_NotificationDictionary.ContainsKey(sTypeName))
                    {
                        // lies NotificationWindow fuer den Key aus
                        NotificationPanel notificationWindow = m_NotificationDictionary[sTypeName];
                        if (notificationWindow != null)
                        {
                            m_NotificationDictionary.Add(newNotificationPanelWithLink2.NotificationKey, newNotificationPanelWithLink2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "");
            }

            Trace.WriteLine("Notification Manager - Add - Leave");
        }

        /// <summary>
        /// Haben wir noch Informationen für den Benachrichtigungsdialog
        /// </summary>
        internal static bool CloseNotificationDialogWithZeroWebCollab()
        {
            // Returns true only when the registry holds no panels of any type, web collaboration
            // or otherwise.
            if (m_NotificationDictionary.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
