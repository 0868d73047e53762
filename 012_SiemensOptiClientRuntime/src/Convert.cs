using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Siemens.OptiClient.Runtime
{
    public static class Convert
    {
		/// <summary>
		/// Lowercase letters are encoded as well, so "a_1" becomes "X61-_1". Multi-byte characters
		/// give one group, e.g. "ä" (UTF-8 C3 A4) becomes "XC3A4-".
		/// </summary>
		public static string Encode(string sIn)
        {
			List<byte> lstByte = new List<byte>();
			for (int i = 0; i < sIn.Length; i++ )			     
			{
				String sChar;
				// Splits by UTF-16 code unit, so each half of a surrogate pair is passed to
				// GetBytes on its own.
				sChar = sIn.Substring(i, 1);
				byte[] abyteChar = System.Text.Encoding.UTF8.GetBytes(sChar);

				if (abyteChar != null)
				{
					if (abyteChar.Length == 1)
					{
						if ((abyteChar[0] >= (byte)'0' && abyteChar[0] <= (byte)'9') 
							|| (abyteChar[0] >= (byte)'A' && abyteChar[0] <= (byte)'Z') 
							|| (abyteChar[0] == (byte)'_'))
						{
							lstByte.Add(abyteChar[0]);
						}
						else
						{
							lstByte.AddRange(EncodeChar(abyteChar));
						}
					}
					else
					{
						lstByte.AddRange(EncodeChar(abyteChar));
					}					
				}
			}


            return System.Text.Encoding.ASCII.GetString(lstByte.ToArray());
        }

		private static byte[] EncodeChar(byte[] abyteChar)
		{
			List<byte> lstByte = new List<byte>();

			lstByte.Add((byte)'X');
			foreach (byte byteChar in abyteChar)
			{
				// Uppercase "X2" keeps the digits inside the range that CharToByte accepts.
				lstByte.AddRange(System.Text.Encoding.UTF8.GetBytes(byteChar.ToString("X2")));
			}
            lstByte.Add((byte)'-');
            return lstByte.ToArray();
		}

        /// <summary>
        /// Checks if the structure of the sInbytes is like the result from Encode function of this class (Bytes after decoding will not checked)
        /// </summary>
        /// <param name="sIn"></param>
        /// <returns></returns>
        public static bool CheckBytesBeforeDecode(String sIn)
        {
            List<byte> lstByte = new List<byte>();
            List<byte> lstDecByte = new List<byte>();

            byte[] abyte = System.Text.Encoding.ASCII.GetBytes(sIn);

            bool bXPart = false;
            int XCounter = 0;

            // Scans from the end, because '-' closes a group and the nearest 'X' before it opens
            // it. A literal 'X' outside a group is left as ordinary text.
            for (int i = abyte.Length - 1; i >= 0; i--)
            {
                if (bXPart)
                {
                    if (abyte[i] == (byte)'X')
                    {
                        // Each byte takes two hex digits, so an odd count between 'X' and '-'
                        // cannot have come from EncodeChar. The digits themselves are not checked.
                        if (XCounter % 2 != 0)
                            return false;
                        bXPart = false;
                    }
                    else
                        XCounter += 1;
                }
                else
                { 
                    if (abyte[i] == (byte)'-')
                    {
                        XCounter = 0;
                        bXPart = true;
                    }
                }
            }

            // A '-' with no 'X' before it leaves bXPart set, which means an unfinished group.
            if (!bXPart)
                return true;
            return false;
        }

		

        public static string Decode(String sIn)
        {
            List<byte> lstByte = new List<byte>();
            List<byte> lstDecByte = new List<byte>();

            // ASCII.GetBytes turns any non-ASCII character into '?', so decoding only works on
            // pure ASCII input.
            byte[] abyte = System.Text.Encoding.ASCII.GetBytes(sIn);
                     
            bool bXPart = false;

            // Walks backwards and prepends, so the output keeps the original order. Text outside
            // groups is copied byte for byte.
            for (int i = abyte.Length - 1; i >= 0; i--)
            {
                if (bXPart)
                {
                    if (abyte[i] == (byte)'X')
                    {
                        lstByte.InsertRange(0, DecodeChar(lstDecByte.ToArray()));
                        lstDecByte.Clear();
                        bXPart = false;
                    }
                    else
                        lstDecByte.Insert(0, abyte[i]);
                }
                else
                {
                    
                    if (abyte[i] == (byte)'-')
                    {
                        lstDecByte.Clear();
                        bXPart = true;
                    }
                    else
                        lstByte.Insert(0, abyte[i]);
                }
            }

            return System.Text.Encoding.UTF8.GetString(lstByte.ToArray());
        }


		/// <summary>
		/// Reads hex digits in pairs, high digit first: "C3" gives 12*16+3 = 195. A trailing odd
		/// digit is dropped.
		/// </summary>
		private static byte[] DecodeChar(byte[] abyteChar)
		{
			// Erster Char ist Hex.Value * 16
			// Recond Char ist Hex.Value
			List<byte> lstByte = new List<byte>();
			bool bFirstChar = false;
			byte byteConv = 0;

			foreach (byte byteChar in abyteChar)
			{

				if (bFirstChar)
				{
					byteConv += CharToByte(byteChar);
					lstByte.Add(byteConv);
					bFirstChar = false;
				}
				else
				{
					byteConv = (byte)(CharToByte(byteChar) * 16);
					bFirstChar = true;
				}
			}

			return lstByte.ToArray();
		}

		/// <summary>
		/// Only '0'-'9' and 'A'-'F' are read. Lowercase or any other byte counts as 0.
		/// </summary>
		private static byte CharToByte(byte byteChar)
		{
			if (byteChar >= (byte)'0' && byteChar <= (byte)'9')
			{
				return (byte)(byteChar - (byte)'0');
			}
			else if (byteChar >= (byte)'A' && byteChar <= (byte)'F')
			{
				return (byte)(byteChar + 10 - (byte)'A');
			}

			return 0;
		}

        /// <summary>
        /// Any "X-" or "x-" makes the text count as already encoded or as text that must not be
        /// changed.
        /// </summary>
        private static bool CheckX(String sIn)
        {
            // Zur Abgrenzung der Texte und um diese nicht zu codieren

            if (sIn.IndexOf("X-") != -1)
                return true;
            if (sIn.IndexOf("x-") != -1)
                return true;
            return false;
        }

        /// <summary>
        /// Encodiert den Text, wenn dieser nicht gültiger Aufbau aufweist
        /// So wird überprüft ob der Text in Encoder schonmal codiert wurde
        /// </summary>
        /// <param name="sIn"></param>
        /// <returns></returns>
        public static string EncodeCheck(String sIn)
        {
            // This check accepts lowercase letters, so lowercase text is returned as it is,
            // whereas Encode would turn it into groups.
            if (System.Text.RegularExpressions.Regex.IsMatch(sIn, "^[a-zA-Z0-9_]+$"))
            {
                return sIn;
            }
            
            if (CheckX(sIn))
            {
                return sIn;
            }

            List<byte> lstByte = new List<byte>();

			for (int i = 0; i < sIn.Length; i++)
			{
				String sChar;
				sChar = sIn.Substring(i, 1);
				byte[] abyteChar = System.Text.Encoding.UTF8.GetBytes(sChar);

				if (abyteChar != null)
				{
					if (abyteChar.Length == 1)
					{
						if ((abyteChar[0] >= (byte)'0' && abyteChar[0] <= (byte)'9')
							|| (abyteChar[0] >= (byte)'A' && abyteChar[0] <= (byte)'Z')
							|| (abyteChar[0] == (byte)'_'))
						{
							lstByte.Add(abyteChar[0]);
						}
						else
						{
							lstByte.AddRange(EncodeChar(abyteChar));
						}
					}
					else
					{
						lstByte.AddRange(EncodeChar(abyteChar));
					}
				}
			}

            return System.Text.Encoding.ASCII.GetString(lstByte.ToArray());
        }

        /// <summary>
        /// Dekodiert den Text wenn dieser gültige Struktur aufweist.
        /// Encode sollte mehrmals auf einen korrekt codierten Text angewendet werden da die Ergibnisse nahezu gleich sind
        /// Decode sollte auf diese Unterschiede reagieren bzw. alle ähnlichen Ergebnisse behandeln
        /// Diese Function versucht alle ähnlichen richtige codierten vor schon mal codierten Texten gerecht zu werden.
        /// Aus diesem Grund soll diese Function verwendet werden.
        /// </summary>
        /// <param name="sIn"></param>
        /// <returns></returns>
        public static string DecodeCheck(String sIn)
        {
            List<byte> lstByte = new List<byte>();
            List<byte> lstDecByte = new List<byte>();

            byte[] abyte = System.Text.Encoding.ASCII.GetBytes(sIn);

            // Hier muss getest werden ob der Algorythmus gültig ist
            if (!CheckBytesBeforeDecode(sIn))
                return sIn;
            
            // Zur Abgrenzung der Texte und um diese nicht zu codieren
            if (CheckX(sIn))
            {
                return sIn;
            }

            bool bXPart = false;

            for (int i = abyte.Length - 1; i >= 0; i--)
            {
                if (bXPart)
                {
                    if (abyte[i] == (byte)'X')
                    {
                        lstByte.InsertRange(0, DecodeChar(lstDecByte.ToArray()));
                        lstDecByte.Clear();
                        bXPart = false;
                    }
                    else
                        lstDecByte.Insert(0, abyte[i]);
                }
                else
                {
                    
                    if (abyte[i] == (byte)'-')
                    {
                        lstDecByte.Clear();
                        bXPart = true;
                    }
                    else
                        lstByte.Insert(0, abyte[i]);
                }
            }

            String sReturn = System.Text.Encoding.UTF8.GetString(lstByte.ToArray());
            // Results with characters other than whitespace, word characters, '.' or '-' are
            // rejected, and the input is returned instead.
            if (!System.Text.RegularExpressions.Regex.IsMatch(sReturn, "^[\\s\\w\\.-]+$")) {
                return sIn;
            }

            if (bXPart)
            {
                // Wenn der String nicht gültig ist also unvollständin bleibt der String unverändert
                return sIn;
            }
        
            return sReturn;
        }
    }
}
