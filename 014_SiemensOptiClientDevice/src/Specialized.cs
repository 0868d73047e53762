/*
 * Asks the user for the parameter that some device commands need before they run. GetParam picks a
 * prompt by command Id and returns the entered text. It returns null when the user cancels, or an
 * empty string when no parameter is needed. The AcdLogin and CodeLock prompts loop with an error
 * message until the input passes their check, while CosSwitch and PickupDirect accept whatever
 * comes back with OK. All prompt and error texts are read once, when the type is first used.
 */
namespace Siemens.OptiClient.Device {
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Forms;
    using Siemens.Runtime;
    using System;
    using System.Windows.Forms;

    internal class Specialized {

        private static readonly string l_sInputboxCodeText = Lng.GetString("DeviceBarControl", "inputboxCode.Text", "Bitte geben Sie die Codenummer ein:");
        private static readonly string l_sInputboxAcdNumberText = Lng.GetString("DeviceBarControl", "inputboxAcdNumber.Text", "Bitte geben Sie die ACD-Nummer ein:");
        private static readonly string l_sInputboxCosSwitchText = Lng.GetString("DeviceBarControl", "inputboxCosSwitch.Text", "Bitte geben Sie die Codenummer ein:");
        private static readonly string l_sInvalidCode = Lng.GetString("DeviceBarControl", "msgboxInvalidCodeFormat", "Die Codenummer muß eine 5-stellige Zahl sein.");
        private static readonly string l_sInvalidAcdNumber = Lng.GetString("DeviceBarControl", "msgboxInvalidAcdNumber", "Die ACD-Nummer muß mindestens aus einer Ziffer bestehen.");
        private static readonly string l_sInputboxPickupDirect = Lng.GetString("DeviceBarControl", "inputboxPickupDirect.Text", "Bitte geben Sie die Nebenstellennummer ein:");

        //
        // Konstruktor
        //
        private Specialized() {
        }

        /// <summary>
        /// The switch compares Ids case-sensitively, and an Id not listed falls through to the
        /// empty string.
        /// </summary>
        public static string GetParam(Command command, IWin32Window owner) {
            switch (command.Id) {
            case "AcdLogin":
                // A checked AcdLogin gets no prompt and an empty parameter; only an unchecked one
                // asks for a number.
                if (command.Checked == true) {
                    return "";
                } else {
                    return GetParam4AcdLogin(command.Text, owner);
                }
            case "CodeLock":
                return GetParam4CodeLock(command.Text, owner);
            case "CosSwitch":
                return GetParam4CosSwitch(command.Text, owner);
            case "PickupDirect":
                return GetParam4PickupDirect(command.Text, owner);
            }

            return "";
        }

        private static string GetParam4AcdLogin(string commandText, IWin32Window owner) {
            string s = "";
            // Blank means empty after trimming. Entering "  " shows the invalid-number message and
            // prompts again, while " 42" is returned untrimmed, space included.
            while (s.Trim() == "") {
                System.Windows.Forms.DialogResult result =
                    Inputbox.Show(owner, commandText, l_sInputboxAcdNumberText, ref s,
                    1, 12, CharacterCasing.Normal, Siemens.Windows.Forms.CharacterRestrictions.Digit, "#*", "", Char.MinValue);
                // Any result other than OK returns null at once and ends the loop. Callers must
                // tell null (cancelled) apart from "" (nothing needed).
                if (result != System.Windows.Forms.DialogResult.OK) {
                    return null;
                }
                if (s.Trim() == "") {
                    Siemens.OptiClient.Forms.MessageBox.Show(l_sInvalidAcdNumber);
                    continue;
                }
                return s;
            }
            return null;
        }

        /// <summary>
        /// Same prompt as the string overload, but it also returns an empty string when the command
        /// itself is checked.
        /// </summary>
        private static string GetParam4AcdLogin(Command command, IWin32Window owner) {
            if (command.Checked == true) {
                return "";
            }

            string s = "";
            while (s.Trim() == "") {
                System.Windows.Forms.DialogResult result =
                    Inputbox.Show(owner, command.Text, l_sInputboxAcdNumberText, ref s,
                    1, 12, CharacterCasing.Normal, Siemens.Windows.Forms.CharacterRestrictions.Digit, "#*", "", Char.MinValue);
                if (result != System.Windows.Forms.DialogResult.OK) {
                    return null;
                }
                if (s.Trim() == "") {
                    Siemens.OptiClient.Forms.MessageBox.Show(l_sInvalidAcdNumber);
                    continue;
                }
                return s;
            }
            return null;
        }

        private static string GetParam4CodeLock(string commandText, IWin32Window owner) {
            string s = "";
            while (true) {
                System.Windows.Forms.DialogResult result =
                    Inputbox.Show(owner, commandText, l_sInputboxCodeText, ref s,
                    1, 5, CharacterCasing.Normal, Siemens.Windows.Forms.CharacterRestrictions.Digit, "#*", "", '*');
                if (result != System.Windows.Forms.DialogResult.OK) {
                    return null;
                }
                // The code must be exactly five characters. "1234" shows the format message and
                // asks again, while "12345" breaks out and is returned.
                if (s.Length != 5) {
                    Siemens.OptiClient.Forms.MessageBox.Show(l_sInvalidCode);
                    continue;
                }
                break;
            }
            return s;
        }

        /// <summary>
        /// Single prompt without validation. OK with nothing typed returns an empty string, which
        /// looks the same as the empty string GetParam returns when no parameter is needed.
        /// </summary>
        private static string GetParam4CosSwitch(string commandText, IWin32Window owner) {

            string s = "";
            System.Windows.Forms.DialogResult result =
                Inputbox.Show(owner, commandText, l_sInputboxCosSwitchText, ref s,
                1, 12, CharacterCasing.Normal, Siemens.Windows.Forms.CharacterRestrictions.Digit, "#*", "", '*');
            if (result != System.Windows.Forms.DialogResult.OK) {
                return null;
            }
            return s;
        }

        /// <summary>
        /// Same single, unvalidated prompt as CosSwitch, but with its own prompt text and
        /// Char.MinValue instead of '*' as the last argument.
        /// </summary>
        private static string GetParam4PickupDirect(string commandText, IWin32Window owner) {

            string s = "";
            System.Windows.Forms.DialogResult result =
                Inputbox.Show(owner, commandText, l_sInputboxPickupDirect, ref s,
                1, 12, CharacterCasing.Normal, Siemens.Windows.Forms.CharacterRestrictions.Digit, "#*", "", Char.MinValue);
            if (result != System.Windows.Forms.DialogResult.OK) {
                return null;
            }
            return s;
        }
    }
}
