/*
 * PresenceStatus holds an id, a display text, a user text and an image, and raises Changed only
 * when a setter really changes a value. Its strings are kept as "" for null, so null and empty
 * count as equal. PresenceStatusManager keeps one shared list, locked on the list itself, replaces
 * entries by Id and hands out sorted copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// A presence status, e.g. Id "available" with Text "Available", plus a text of the user's
    /// own and an image. Changed follows every change.
    /// </summary>
    public class PresenceStatus
    {
        public event EventHandler Changed;

        private string m_sId = "";
        private string m_sText = "";
        private string m_sUserText = "";
        private Image m_image;

        /// <summary>
        /// All texts stay "" and Image stays null.
        /// </summary>
        public PresenceStatus()
        {
        }

        public PresenceStatus(string sId, string sText)
        {
            m_sId = sId == null ? "" : sId;
            m_sText = sText == null ? "" : sText;
        }

        public string Id
        {
            get { return m_sId; }
            // Set turns null into "" and raises Changed only when the stored text differs.
            set { Set(ref m_sId, value); }
        }

        public string Text
        {
            get { return m_sText; }
            set { Set(ref m_sText, value); }
        }

        public string UserText
        {
            get { return m_sUserText; }
            set { Set(ref m_sUserText, value); }
        }

        public Image Image
        {
            get { return m_image; }
            set
            {
                // This compares references, so a different Image object with the same pixels still
                // raises Changed.
                if (m_image == value)
                {
                    return;
                }
                m_image = value;
                OnChanged();
            }
        }

        public override string ToString()
        {
            // Gives the display text, not the Id, wherever the status is shown as text.
            return m_sText;
        }

        private void Set(ref string sField, string sValue)
        {
            sValue = sValue == null ? "" : sValue;
            // String == compares values, so setting Text to "Away" twice raises Changed once.
            if (sField == sValue)
            {
                return;
            }
            sField = sValue;
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The presence states the client offers, sorted by Id.
    /// </summary>
    public static class PresenceStatusManager
    {
        private static readonly List<PresenceStatus> s_listStati = new List<PresenceStatus>();

        public static PresenceStatus[] PresenceStati
        {
            get
            {
                lock (s_listStati)
                {
                    // Each read sorts a fresh copy, so callers can neither reorder nor change the
                    // shared list.
                    PresenceStatus[] stati = s_listStati.ToArray();
                    Array.Sort(stati, new PresenceStatusComparer());
                    return stati;
                }
            }
        }

        /// <summary>
        /// Adds a status; one with the same Id is replaced.
        /// </summary>
        public static void Add(PresenceStatus status)
        {
            lock (s_listStati)
            {
                // The Id comparison is ordinal and case-sensitive, so "away" does not replace
                // "Away"; the replacement goes to the end of the list.
                s_listStati.RemoveAll(delegate(PresenceStatus s) { return s.Id == status.Id; });
                s_listStati.Add(status);
            }
        }
    }
}
