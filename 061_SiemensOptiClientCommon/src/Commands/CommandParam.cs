/*
 * Holds one named input parameter for a command: its id, label, length limits, casing, character
 * restriction rules and password mask, all fixed at construction, plus a Value that callers may
 * set and read at any time. The short constructor leaves the limits at zero, casing and
 * restriction at their zero enum values, the two extra-character strings empty and the mask char
 * '\0'; the long constructor sets every one of them. ToString joins the type name, id, text and
 * current value into one line.
 */
using System.Text;
using System.Windows.Forms;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Common.Commands
{
    public class CommandParam
    {
        private string m_sId;
        private string m_sText;
        private int m_iMinLength;
        private int m_iMaxLength;
        private string m_sValue;
        private CharacterCasing m_eCharacterCasing;
        private CharacterRestrictions m_eCharacterRestriction;
        /// <summary>
        /// These start empty rather than null, so the short constructor yields empty strings; the
        /// long constructor stores whatever it is passed, null included.
        /// </summary>
        private string m_sCharacterRestrictionAlsoAllowed = "";
        private string m_sCharacterRestrictionAlsoRestricted = "";
        private char m_cPasswordChar;

        // default properties
        public CommandParam(string sId, string sText)
        {
            m_sId = sId;
            m_sText = sText;
        }

        //if not default properties
        public CommandParam(string sId, string sText, int iMinLength, int iMaxLength, CharacterCasing eCharacterCasing, CharacterRestrictions eCharacterRestriction, string sCharacterRestrictionAlsoAllowed, string sCharacterRestrictionAlsoRestricted, char cPasswordChar)
        {
            m_sId = sId;
            m_sText = sText;
            m_iMinLength = iMinLength;
            m_iMaxLength = iMaxLength;
            m_eCharacterCasing = eCharacterCasing;
            m_eCharacterRestriction = eCharacterRestriction;
            m_sCharacterRestrictionAlsoAllowed = sCharacterRestrictionAlsoAllowed;
            m_sCharacterRestrictionAlsoRestricted = sCharacterRestrictionAlsoRestricted;
            m_cPasswordChar = cPasswordChar;
        }

        public string Id
        {
            get { return m_sId; }
        }

        public string Text
        {
            get { return m_sText; }
        }

        public int MinLength
        {
            get { return m_iMinLength; }
        }

        public int MaxLength
        {
            get { return m_iMaxLength; }
        }

        public CharacterCasing CharacterCasing
        {
            get { return m_eCharacterCasing; }
        }

        public CharacterRestrictions CharacterRestriction
        {
            get { return m_eCharacterRestriction; }
        }

        public string CharacterRestrictionsAlsoAllowed
        {
            get { return m_sCharacterRestrictionAlsoAllowed; }
        }

        public string CharacterRestrictionsAlsoRestricted
        {
            get { return m_sCharacterRestrictionAlsoRestricted; }
        }

        public char PasswordChar
        {
            get { return m_cPasswordChar; }
        }

        public string Value
        {
            get { return m_sValue; }
            // Value is the only mutable member, and this setter does not check MinLength,
            // MaxLength or the character rules.
            set { m_sValue = value; }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // GetType().Name gives a derived type's name when subclassed, and a null Value appends
            // nothing, giving e.g. "CommandParam, ID: 'x' - Text: 'y' - Value: ''".
            builder.Append(GetType().Name);
            builder.Append(", ID: '");
            builder.Append(Id);
            builder.Append("' - Text: '");
            builder.Append(Text);
            builder.Append("' - Value: '");
            builder.Append(Value);
            builder.Append("'");
            return builder.ToString();
        }
    }
}
