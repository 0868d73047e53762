using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.PhoneService
{
    /// <summary>
    /// A phone as a provider offers it: a display of some lines, the dial pad and menu keys, and
    /// the function keys with their LEDs. Each display line is held with one leading sign that
    /// marks it inverted, then CharactersPerDisplayLine characters; DisplayLine1 and DisplayLine2
    /// are the two lines shown to the user.
    /// </summary>
    public abstract class PhoneService : Service
    {
        /// <summary>
        /// Signature of DisplayLine1Changed and DisplayLine2Changed; sText is the new line.
        /// </summary>
        public delegate void DisplayLineChangedEventHandler(object sender, string sText);

        public event DisplayLineChangedEventHandler DisplayLine1Changed;
        public event DisplayLineChangedEventHandler DisplayLine2Changed;

        private const int CHARACTERS_PER_LINE = 24;
        private const char LINE_NORMAL = ' ';
        private const char LINE_INVERTED = '*';

        private NumpadFeatures m_efNumpadFeatures;
        private MenuFeatures m_efMenuFeatures;
        private Font m_fontDisplay;
        private int m_iKeypadCols;
        private int m_iKeypadFirstRows;
        private int m_iKeypadFirstSplit;
        private int m_iKeypadNextRows;
        private Image m_imageKeypad;

        private string[] m_arrDisplayLines;
        private string m_sDisplayLine1 = "";
        private string m_sDisplayLine2 = "";
        private Dictionary<Point, LedBlinkMode> m_dictKeyLeds = new Dictionary<Point, LedBlinkMode>();

        /// <summary>
        /// A phone with the given keys, display lines and display font; the keypad has iKeypadCols
        /// columns of function keys, iKeypadFirstRows on the phone (iKeypadFirstSplit of them in
        /// its first block) and iKeypadNextRows on each key module.
        /// </summary>
        public PhoneService(Provider provider, NumpadFeatures efNumpadFeatures, MenuFeatures efMenuFeatures,
            int iDisplayLines, Font fontDisplay, int iKeypadCols, int iKeypadFirstRows, int iKeypadFirstSplit, int iKeypadNextRows)
            : this(provider, efNumpadFeatures, efMenuFeatures, iDisplayLines, fontDisplay,
                iKeypadCols, iKeypadFirstRows, iKeypadFirstSplit, iKeypadNextRows, null)
        {
        }

        /// <summary>
        /// As above, with a picture of the keypad; null for none.
        /// </summary>
        public PhoneService(Provider provider, NumpadFeatures efNumpadFeatures, MenuFeatures efMenuFeatures,
            int iDisplayLines, Font fontDisplay, int iKeypadCols, int iKeypadFirstRows, int iKeypadFirstSplit, int iKeypadNextRows,
            Image imageKeypad)
            : base(provider, "PhoneService", "PhoneService", false)
        {
            m_efNumpadFeatures = efNumpadFeatures;
            m_efMenuFeatures = efMenuFeatures;
            m_fontDisplay = fontDisplay;
            m_iKeypadCols = iKeypadCols;
            m_iKeypadFirstRows = iKeypadFirstRows;
            m_iKeypadFirstSplit = iKeypadFirstSplit;
            m_iKeypadNextRows = iKeypadNextRows;
            m_imageKeypad = imageKeypad;

            m_arrDisplayLines = new string[Math.Max(iDisplayLines, 0)];
            for (int i = 0; i < m_arrDisplayLines.Length; i++)
            {
                m_arrDisplayLines[i] = LINE_NORMAL + new string(' ', CHARACTERS_PER_LINE);
            }
        }

        #region Properties

        public NumpadFeatures NumpadFeatures
        {
            get { return m_efNumpadFeatures; }
        }

        public MenuFeatures MenuFeatures
        {
            get { return m_efMenuFeatures; }
        }

        public Font DisplayFont
        {
            get { return m_fontDisplay; }
        }

        public int KeypadCols
        {
            get { return m_iKeypadCols; }
        }

        public int KeypadFirstRows
        {
            get { return m_iKeypadFirstRows; }
        }

        public int KeypadFirstSplit
        {
            get { return m_iKeypadFirstSplit; }
        }

        public int KeypadNextRows
        {
            get { return m_iKeypadNextRows; }
        }

        public Image KeypadImage
        {
            get { return m_imageKeypad; }
        }

        public int DisplayLinesCount
        {
            get { return m_arrDisplayLines.Length; }
        }

        public int CharactersPerDisplayLine
        {
            get { return CHARACTERS_PER_LINE; }
        }

        /// <summary>
        /// The display lines, each with its leading inverted sign.
        /// </summary>
        public string[] DisplayLines
        {
            get { return m_arrDisplayLines; }
        }

        /// <summary>
        /// First line shown to the user; setting another text raises DisplayLine1Changed.
        /// </summary>
        public string DisplayLine1
        {
            get { return m_sDisplayLine1; }
            set
            {
                if (m_sDisplayLine1 == value)
                {
                    return;
                }
                m_sDisplayLine1 = value;
                if (DisplayLine1Changed != null)
                {
                    DisplayLine1Changed(this, value);
                }
            }
        }

        /// <summary>
        /// Second line shown to the user; setting another text raises DisplayLine2Changed.
        /// </summary>
        public string DisplayLine2
        {
            get { return m_sDisplayLine2; }
            set
            {
                if (m_sDisplayLine2 == value)
                {
                    return;
                }
                m_sDisplayLine2 = value;
                if (DisplayLine2Changed != null)
                {
                    DisplayLine2Changed(this, value);
                }
            }
        }

        #endregion Properties

        #region Display

        public void ChangeDisplay(int iLine, string sText)
        {
            ChangeDisplay(iLine, 0, sText, false);
        }

        /// <summary>
        /// Writes the text from the first column; bClear blanks the line first.
        /// </summary>
        public void ChangeDisplay(int iLine, string sText, bool bClear)
        {
            ChangeDisplay(iLine, 0, sText, bClear);
        }

        public void ChangeDisplay(int iLine, int iColumn, string sText)
        {
            ChangeDisplay(iLine, iColumn, sText, false);
        }

        /// <summary>
        /// Writes the text into the line from the column on, cut at the end of the line; bClear
        /// blanks the line first. A line or column outside the display changes nothing.
        /// </summary>
        public void ChangeDisplay(int iLine, int iColumn, string sText, bool bClear)
        {
            lock (m_arrDisplayLines)
            {
                if (iLine < 0 || iLine >= m_arrDisplayLines.Length || iColumn < 0 || iColumn >= CHARACTERS_PER_LINE)
                {
                    return;
                }

                char[] arrLine = m_arrDisplayLines[iLine].ToCharArray();
                if (bClear)
                {
                    for (int i = 1; i < arrLine.Length; i++)
                    {
                        arrLine[i] = ' ';
                    }
                }
                if (sText != null)
                {
                    for (int i = 0; i < sText.Length && iColumn + i < CHARACTERS_PER_LINE; i++)
                    {
                        arrLine[1 + iColumn + i] = sText[i];
                    }
                }
                m_arrDisplayLines[iLine] = new string(arrLine);
            }
        }

        /// <summary>
        /// Shows the line inverted or normal again.
        /// </summary>
        public void InvertDisplayLine(int iLine)
        {
            lock (m_arrDisplayLines)
            {
                if (iLine < 0 || iLine >= m_arrDisplayLines.Length)
                {
                    return;
                }
                string sLine = m_arrDisplayLines[iLine];
                m_arrDisplayLines[iLine] = (sLine[0] == LINE_INVERTED ? LINE_NORMAL : LINE_INVERTED) + sLine.Substring(1);
            }
        }

        /// <summary>
        /// Blanks every line and both lines shown.
        /// </summary>
        public void ClearDisplay()
        {
            lock (m_arrDisplayLines)
            {
                for (int i = 0; i < m_arrDisplayLines.Length; i++)
                {
                    m_arrDisplayLines[i] = LINE_NORMAL + new string(' ', CHARACTERS_PER_LINE);
                }
            }
            DisplayLine1 = "";
            DisplayLine2 = "";
        }

        #endregion Display

        #region Keys

        /// <summary>
        /// LED of the function key; off when never set.
        /// </summary>
        public LedBlinkMode GetKeyLed(int iCol, int iRow)
        {
            LedBlinkMode eMode;
            lock (m_dictKeyLeds)
            {
                m_dictKeyLeds.TryGetValue(new Point(iCol, iRow), out eMode);
            }
            return eMode;
        }

        public void ChangeKeyLed(int iCol, int iRow, LedBlinkMode eMode)
        {
            lock (m_dictKeyLeds)
            {
                m_dictKeyLeds[new Point(iCol, iRow)] = eMode;
            }
        }

        /// <summary>
        /// A dial pad key was pressed; providers override this to send it.
        /// </summary>
        public virtual void InvokeNumpad(NumpadFeatures eNumpadFeature)
        {
        }

        /// <summary>
        /// A menu key was pressed; providers override this to send it.
        /// </summary>
        public virtual void InvokeMenu(MenuFeatures eMenuFeature)
        {
        }

        /// <summary>
        /// A character typed on the keyboard: digits, '*' and '#' press the dial pad key.
        /// </summary>
        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (c >= '0' && c <= '9')
            {
                InvokeNumpad((NumpadFeatures)(1 << (c - '0')));
            }
            else if (c == '*')
            {
                InvokeNumpad(NumpadFeatures.Star);
            }
            else if (c == '#')
            {
                InvokeNumpad(NumpadFeatures.SquareBracket);
            }
        }

        #endregion Keys
    }
}
