namespace Siemens.OptiClient.Hfa
{
    using System;

    /// <summary>
    /// This class implements the Change Key Pressed Send-Event Argument Type
    /// </summary>
    public class KeyPressedInfo
    {
        /// <summary>
        /// A single byte holds the key code, so only values from 0 to 255 can be carried.
        /// </summary>
        private Byte m_byteKeyChar;

        public KeyPressedInfo(Byte byteKeyChar) 
        { 
            m_byteKeyChar = byteKeyChar;
        }

        /// <summary>
        /// Returns a code (char-value) of the key which has been pressed
        /// </summary>
        public Byte KeyChar { get { return m_byteKeyChar; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The code prints as a decimal number, not as a character.
            return "KeyPressedInfo" + " - KeyChar = " + m_byteKeyChar.ToString();
        }
    }
}
