/*
 * Wraps a Participant for the conference settings view, keeping an editable display name and the
 * phone number chosen for dialing. The wrapped Participant is set once by a constructor. Two
 * constructors derive the selected number through SetSelectedPhoneNumber, while the
 * name-and-number constructor builds a new Participant and takes both values as given.
 * PhoneNumbers then offers the participant's phones, or a one-item list when there are none.
 */
using System.Linq;

namespace Siemens.OptiClient.PhoneControls
{
    public class ConferenceSettingsParticipant
    {
        private readonly Participant m_participant;
        private string m_displayName;
        private string m_selectedPhoneNumber;

        public enum ParticipantRole
        {
            PARTICIPANT,
            MODERATOR,
            CREATOR
        }

       
        
        public ConferenceSettingsParticipant(Participant participant)
        {
            m_participant = participant;
            m_displayName = participant.DisplayName;

            SetSelectedPhoneNumber();
        }

        public ConferenceSettingsParticipant(string displayName, string selectedPhoneNumber)
        {
            m_participant = new Participant(displayName, selectedPhoneNumber, "");
            m_displayName = displayName;
            m_selectedPhoneNumber = selectedPhoneNumber;
        }

        /// <summary>
        /// If no address is given, or the lookup returns null, a new Participant is built with the
        /// address as the first argument, the slot the name-and-number constructor fills with the
        /// display name.
        /// </summary>
        public ConferenceSettingsParticipant(string imaddress)
        {
           Participant participant = null;

            if (!string.IsNullOrEmpty(imaddress))
            {
                participant = Utils.getInstance().GetParticipantByImAddress(imaddress);
            }

            if (participant == null)
                participant = new Participant(imaddress, string.Empty, "");

            m_participant = participant;
            m_displayName = participant.DisplayName;

            SetSelectedPhoneNumber();
        }

        /// <summary>
        /// Prefers Dial, then the first entry of GetPhones, then an empty string, so this method
        /// never leaves the field null. Example: Dial empty and phones {"100","200"} selects "100".
        /// </summary>
        private void SetSelectedPhoneNumber()
        {
            if (System.String.IsNullOrEmpty(m_participant.Dial) == false)
            {
                m_selectedPhoneNumber = m_participant.Dial;
            }
            else
            {
                string[] phoneNumbers = m_participant.GetPhones();
                if (phoneNumbers.Count() > 0)
                {
                    m_selectedPhoneNumber = phoneNumbers[0];
                }
                else
                {
                    m_selectedPhoneNumber = string.Empty;
                }
            }
        }

        public Participant Participant => m_participant;

        public string DisplayName
        {
            get { return m_displayName;}
            set
            {
                m_displayName = value;
            }
        }

        public string[] PhoneNumbers
        {get 
            { 
                string[] phoneNumbers = m_participant.GetPhones();

                if (phoneNumbers.Count() > 0)
                {
                    return phoneNumbers;
                }
                else
                {
                    // With no phones, a single-entry array is returned so callers always get one
                    // item: the selected number, or an empty string.
                    phoneNumbers = new string[1];

                    if (!string.IsNullOrEmpty(m_selectedPhoneNumber))
                    {
                        phoneNumbers[0] = m_selectedPhoneNumber;
                    }
                    else
                    {
                        phoneNumbers[0] = string.Empty;
                    }
                    return phoneNumbers;
                }
            }
        }

        /// <summary>
        /// These setters change only this wrapper's fields; the wrapped Participant keeps its own
        /// values.
        /// </summary>
        public string SelectedPhoneNumber
        {
            get { return m_selectedPhoneNumber; }
            set { 
                m_selectedPhoneNumber = value; 
            }
        }
    }
}
