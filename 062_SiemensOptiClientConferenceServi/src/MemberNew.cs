using System;
using System.Text;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a Member <see cref="MemberNew"/> Object.
    /// </summary>
    public class MemberNew
    {
        /// <summary>
        /// Creates an instance of the <see cref="MemberNew"/>
        /// class.
        /// </summary>
        public MemberNew(Conference conference)
        {
            m_conference = conference;
        }

        /// <summary>
        /// Gets the command manager
        /// </summary> 
        public CommandManager CommandManager
        {
            get
            {
                return m_managerCommands;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the member's dial in option is on or off.
        /// </summary> 
        public virtual bool DialIn
        {
            get
            {
                return m_bDialIn;
            }
            protected set
            {
                // Setting the same value returns early, so DialInChanged fires only on a real
                // change.
                if (m_bDialIn == value) return;
                m_bDialIn = value;
                TW("DialIn of member '" + m_sText + "' is changed to " + m_bDialIn);
                if (DialInChanged != null) DialInChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of DialIn
        /// is changed.
        /// </summary>
        public event EventHandler DialInChanged;

        public bool Active
        {
            get
            {
                // None, Connecting and Failed are inactive states; every other state counts as
                // active.
                return (MemberState != Member.MemberStates.None && MemberState != Member.MemberStates.Failed && MemberState != Member.MemberStates.Connecting);
            }
        }
        public event EventHandler ActiveChanged;
        public virtual void OnActiveChanged()
        {
            if (ActiveChanged != null) ActiveChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets the state of the member.
        /// </summary> 
        public Member.MemberStates MemberState
        {
            get
            {
                return m_eMemberState;
            }
            protected set
            {
                if (m_eMemberState == value) return;
                // Active is read before the state changes so that a flip can be detected
                // afterwards.
                bool bActive = Active;
                m_eMemberState = value;
                TW("MemberState of member '" + Text + "' is changed to " + m_eMemberState);
                // MemberStateChanged always fires first, and ActiveChanged only when the state
                // crosses between active and inactive, for example from Connecting to Connected.
                OnMemberStateChanged();

                if (bActive != Active)
                {
                    TW("Active property of member '" + Text + "' is changed to " + Active);
                    OnActiveChanged();
                }
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of the member
        /// is changed.
        /// </summary>
        public event EventHandler MemberStateChanged;
        /// <summary>
        /// Called whenever the member state is changed.
        /// </summary>
        public virtual void OnMemberStateChanged()
        {
            if (MemberStateChanged != null) MemberStateChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// Gets value which if the DialIn option can be changed
        /// </summary>
        public bool DialInChangable
        {
            get
            {
                return m_bDialInChangable;
            }
            // There is no equality check here, so setting the same value still raises the event.
            protected set
            {
                TW("DialInChangable of member '" + Text + "' is changed to " + value);
                m_bDialInChangable = value;
                OnDialInChangableChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of the DialIn-Changable
        /// is changed.
        /// </summary>
        public event EventHandler DialInChangableChanged;
        /// <summary>
        /// Called whenever the DialIn-Changable is changed.
        /// </summary>
        protected void OnDialInChangableChanged()
        {
            if (DialInChangableChanged != null) DialInChangableChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets the Conference of a conference member
        /// </summary> 
        public Conference Conference
        {
            get
            {
                return m_conference;
            }
            set
            {
                m_conference = value;
            }
        }

        /// <summary>
        /// Adds a command to the member
        /// </summary>
        /// <param name="command">Command</param>
        protected void AddCommand(Command command)
        {
            m_managerCommands.AddCommand(command);
        }

        /// <summary>
        /// Removes a command from the member
        /// </summary>
        /// <param name="command">Command</param>
        protected void RemoveCommand(Command command)
        {
            m_managerCommands.RemoveCommand(command);
        }

        /// <summary>
        /// Changes the DialIn option of a member
        /// </summary>
        public virtual ResultArgs ChangeDialInRequest(bool bDialIn)
        {
            return new ResultArgs("Method 'ChangeDialInRequest' is not implemented.", "");
        }

        public virtual ResultArgs ChangeStatusDescriptionTextRequest(string sStatusDescriptionText)
        {
            // Applied locally and reported as success at once; the internal setter suppresses
            // repeated values.
            StatusDescriptionText = sStatusDescriptionText;
            return new ResultArgs(true);
        }

        /// <summary>
        /// Gets the name of this member
        /// </summary>
        public string Text
        {
            get
            {
                return m_sText;
            }
            internal set
            {
                // Setting the same text returns early, so TextChanged fires only on a real change.
                if (m_sText == value) return;
                m_sText = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the text
        /// is changed
        /// </summary>
        public event EventHandler TextChanged;
        /// <summary>
        /// Called whenever the text is changed.
        /// </summary>
        protected internal void OnTextChanged()
        {
            if (TextChanged != null) TextChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// Gets StatusDescriptionText
        /// </summary>
        public string StatusDescriptionText
        {
            get
            {
                return m_sStatusDescriptionText;
            }
            internal set
            {
                if (m_sStatusDescriptionText == value) return;
                // The change is traced before the field is updated.
                TW("StatusDescriptionText of member '" + Text + "' is changed to " + value);
                m_sStatusDescriptionText = value;
                OnStatusDescriptionTextChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the StatusDescriptionText
        /// is changed
        /// </summary>
        public event EventHandler StatusDescriptionTextChanged;
        /// <summary>
        /// Called whenever the StatusDescriptionText is changed.
        /// </summary>
        protected internal void OnStatusDescriptionTextChanged()
        {
            if (StatusDescriptionTextChanged != null) StatusDescriptionTextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the <see cref="System.String">string</see> representation 
        /// of the <see cref="Member">Object</see>.
        /// </summary>
        /// <returns>The <see cref="System.String">string</see> representation 
        /// of the <see cref="Member">Object</see></returns>
        public override string ToString()
        {
            var strb = new StringBuilder("Member - ");

            // The output contains two separators in a row ("Member -  - DialIn").
            strb.Append(" - DialIn = ");
            strb.Append(m_bDialIn.ToString());
            return strb.ToString();
        }

        //=== private ===========================================================
        private void TW(string sText)
        {
            // Returns early when tracing is off, so the message is never written.
            if (!Trace.Active) return;
            Trace.WriteLine(sText, "SOCSM");
        }

        private CommandManager m_managerCommands = new CommandManager();
        private bool m_bDialIn = false;
        private bool m_bDialInChangable = true;
        private Conference m_conference;
        private Member.MemberStates m_eMemberState = Member.MemberStates.None;
        string m_sText = "";
        string m_sStatusDescriptionText = "";
    }
}
