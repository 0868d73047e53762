namespace Keycode
{
    /// <summary>
    /// Maps keyboard characters to the key codes of the phone's alphanumeric keyboard: the phone
    /// knows capital letters, digits, blank and printable signs.
    /// </summary>
    public class Keycode
    {
        private static byte[] s_arrKeyCodes = null;
        private static byte[] s_arrAltKeyCodes = null;

        /// <summary>
        /// Builds both tables; a character without a key gets 0.
        /// </summary>
        public static void initKeyCodes()
        {
            byte[] arrKeyCodes = new byte[256];
            byte[] arrAltKeyCodes = new byte[256];
            for (int i = 0x20; i < 0x7F; i++)
            {
                arrKeyCodes[i] = (byte)char.ToUpperInvariant((char)i);
            }
            // Alt gives the national letters (Latin-1); the phone shows their base letter.
            string sAlt = "\u00e4A\u00c4A\u00f6O\u00d6O\u00fcU\u00dcU\u00dfS\u00e9E\u00e8E\u00e0A\u00e7C";
            for (int i = 0; i < sAlt.Length; i += 2)
            {
                arrAltKeyCodes[sAlt[i]] = (byte)sAlt[i + 1];
            }
            s_arrKeyCodes = arrKeyCodes;
            s_arrAltKeyCodes = arrAltKeyCodes;
        }

        public static byte mapKeyToKeycode(byte byteKey)
        {
            if (s_arrKeyCodes == null)
            {
                initKeyCodes();
            }
            return s_arrKeyCodes[byteKey];
        }

        public static byte mapAltKeyToKeycode(byte byteKey)
        {
            if (s_arrAltKeyCodes == null)
            {
                initKeyCodes();
            }
            return s_arrAltKeyCodes[byteKey];
        }
    }
}
