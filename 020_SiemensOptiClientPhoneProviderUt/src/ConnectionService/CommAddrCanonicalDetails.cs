/*
 * Asks for a phone number split into country code, area code and number, filling the three boxes
 * by splitting the given text with a pattern, and on OK joins the trimmed boxes back into "+C (A)
 * N". If a pattern for valid values was given and the joined text does not match it, a warning
 * shows and the dialog stays open; otherwise the joined text becomes CanonicalNumber and the
 * dialog closes with OK.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Siemens.Runtime;

namespace Siemens.OptiClient.PhoneProviderUtils.ConnectionService
{
    /// <summary>
    /// Asks a phone number in its parts, country code, area code and number, and gives it in the
    /// canonical form "+49 (89) 7221234".
    /// </summary>
    public class CommAddrCanonicalDetails : Siemens.OptiClient.Forms.Dialog
    {
        private static readonly string s_sLngTopic = "CommAddrCanonicalDetails";

        private TextBox textboxCountry;
        private TextBox textboxArea;
        private TextBox textboxNumber;

        private readonly string m_sValidValueRegExp;
        private readonly string m_sFailureMessage;
        private string m_sCanonicalNumber;

        /// <summary>
        /// The parts are taken from sNumber where it is canonical already; otherwise the whole
        /// number goes into the number field.
        /// </summary>
        public CommAddrCanonicalDetails(string sNumber, string sValidValueRegExp, string sFailureMessage, string sCaption)
        {
            // A null number becomes "" so that the Trim and Regex.Match below need no null check,
            // and CanonicalNumber then gives "".
            m_sCanonicalNumber = sNumber == null ? "" : sNumber;
            // An empty pattern turns the check in buttonOK_Click off.
            m_sValidValueRegExp = sValidValueRegExp == null ? "" : sValidValueRegExp;
            m_sFailureMessage = sFailureMessage == null ? "" : sFailureMessage;
            Text = sCaption;

            textboxCountry = new TextBox();
            textboxCountry.Width = 60;
            textboxArea = new TextBox();
            textboxArea.Width = 80;
            textboxNumber = new TextBox();
            textboxNumber.Width = 160;
            // "+49 (89) 7221234" gives "49", "89" and "7221234"; the area may be empty, as in "+49
            // () 123"; "089 7221234" has no "+" and fails the match.
            Match match = Regex.Match(m_sCanonicalNumber.Trim(), @"^\+([0-9]+)\s*\(([0-9]*)\)\s*(.*)$");
            if (match.Success)
            {
                textboxCountry.Text = match.Groups[1].Value;
                textboxArea.Text = match.Groups[2].Value;
                textboxNumber.Text = match.Groups[3].Value;
            }
            else
            {
                // The untrimmed whole text goes into the number box.
                textboxNumber.Text = m_sCanonicalNumber;
            }

            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.ColumnCount = 2;
            panel.Padding = new Padding(8);
            panel.Controls.Add(new Label { Text = Lng.GetString(s_sLngTopic, "labelCountry", "Landeskennzahl:"), AutoSize = true });
            panel.Controls.Add(textboxCountry);
            panel.Controls.Add(new Label { Text = Lng.GetString(s_sLngTopic, "labelArea", "Ortskennzahl:"), AutoSize = true });
            panel.Controls.Add(textboxArea);
            panel.Controls.Add(new Label { Text = Lng.GetString(s_sLngTopic, "labelNumber", "Rufnummer:"), AutoSize = true });
            panel.Controls.Add(textboxNumber);
            Button buttonOK = new Button();
            buttonOK.Text = Lng.GetString(s_sLngTopic, "buttonOK", "OK");
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = Lng.GetString(s_sLngTopic, "buttonCancel", "Abbrechen");
            // Cancel closes through DialogResult alone, so m_sCanonicalNumber keeps the number
            // given to the constructor.
            buttonCancel.DialogResult = DialogResult.Cancel;
            panel.Controls.Add(buttonOK);
            panel.Controls.Add(buttonCancel);
            Controls.Add(panel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(320, 130);
        }

        /// <summary>
        /// The number in canonical form after OK; the number given before.
        /// </summary>
        public string CanonicalNumber
        {
            get { return m_sCanonicalNumber; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Boxes " 49", "89 " and "7221234" give "+49 (89) 7221234"; empty boxes give "+ () ".
            string sCanonical = "+" + textboxCountry.Text.Trim() + " (" + textboxArea.Text.Trim() + ") " + textboxNumber.Text.Trim();
            // The pattern is tested against the joined text, not against the single boxes.
            if (m_sValidValueRegExp.Length > 0 && !Regex.IsMatch(sCanonical, m_sValidValueRegExp))
            {
                Siemens.OptiClient.Forms.MessageBox.Show(m_sFailureMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textboxNumber.Focus();
                return;
            }
            // Stored only after the check passes, so a rejected entry leaves CanonicalNumber
            // unchanged.
            m_sCanonicalNumber = sCanonical;
            Close(DialogResult.OK);
        }
    }
}
