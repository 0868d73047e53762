/*
 * Starts Lync client conversations through the Lync automation API, and reads the registry to find
 * which client generation is installed, where it lives and whether policy allows calls. Registry
 * reads go first through readRegistry in the process's default view. On 64-bit Windows they then
 * fall back to readRegistry64, and the Wow6432Node policy paths act as a second source.
 * isLyncType2010 picks the generation, getLyncInstallPath and areMSLyncCallsAllowed branch on it,
 * and GetLyncPath joins the directory with the executable name. FireMSLync checks that path and a
 * running client first, then builds recipient URIs and a modality and starts the conversation
 * asynchronously.
 */
using Microsoft.Lync.Model;
using Microsoft.Lync.Model.Extensibility;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Forms;
using System.Windows.Forms;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The registry helpers are static and need no instance; instance members only add the Outlook
    /// integration flags, the Lync calls and tracing.
    /// </summary>
    internal class OCSModeHelper
    {
        #region Members

        /// <summary>
        /// Resource topic under which the error text below is looked up.
        /// </summary>
        private static readonly string lng_topic = "SystemTrayContactSearch";

        /// <summary>
        /// Being static readonly, the text is looked up once when the type is initialized.
        /// </summary>
        private static readonly string ERROR_LYNCISNOTRUNNING = Siemens.Runtime.Lng.GetString(lng_topic, "ERROR_LYNCISNOTRUNNING.Text", "Skype for Business is not running to perform this action. Please start it and try again.");

        /// <summary>
        /// Policy value read under the policy keys; areMSLyncCallsAllowed compares it with the
        /// IM-only value 5 to refuse calls.
        /// </summary>
        private const string REGKEY_MSLYNC_MODE_ENTRY = "TelephonyMode";
        private const string REGKEY_MSLYNC_MODE2_ENTRY = "OCTelephonyMode";
        private const int REGKEY_MSLYNC_MODE_UC = 1;
        private const int REGKEY_MSLYNC_MODE_IM_ONLY = 5;
        /// <summary>
        /// The Communicator key holds the 2010 install directory; the 15.0 keys hold the 2013 one,
        /// under InstallationDirectory or under InstallRoot's Path value.
        /// </summary>
        private static readonly string REGKEY_LYNCPATH = @"SOFTWARE\Microsoft\Communicator";
        private static readonly string REGVAL_LYNCPATH = @"InstallationDirectory";
        private static readonly string REGKEY_LYNCPATH_2013 = @"SOFTWARE\Microsoft\Office\15.0\Lync";
        private static readonly string REGKEY_LYNCPATH_2013_365 = @"SOFTWARE\Microsoft\Office\15.0\Lync\InstallRoot";
        private static readonly string REGVAL_LYNCPATH_2013_365 = @"Path";
        /// <summary>
        /// These names are appended to the install directory without a separator, so the stored
        /// directory must already end with one.
        /// </summary>
        private static readonly string MS_LYNC_2010 = "communicator.exe";
        private static readonly string MS_LYNC_2013 = "lync.exe";
        /// <summary>
        /// Policy keys checked for TelephonyMode; each Wow6432Node form is read only when its plain
        /// path gives nothing.
        /// </summary>
        private static readonly string REGKEY_MSLYNC2010_MOCE_PATH = @"SOFTWARE\Policies\Microsoft\Communicator";
        private static readonly string REGKEY_MSLYNC2013_MOCE_PATH = @"SOFTWARE\Policies\Microsoft\Office\15.0\Lync";
        private static readonly string REGKEY_MSLYNC2010_MOCE_PATH_WOW = @"SOFTWARE\Wow6432Node\Policies\Microsoft\Communicator";
        private static readonly string REGKEY_MSLYNC2013_MOCE_PATH_WOW = @"SOFTWARE\Wow6432Node\Policies\Microsoft\Office\15.0\Lync";
        #endregion

        #region Constructor

        /// <summary>
        /// Called from the conversation callbacks to bring the new conversation window to the
        /// front.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        public OCSModeHelper()
        {

        }

        #endregion


        #region public properties

        /// <summary>
        /// Reads the 32-bit HKLM view; only the exact string "1" counts as enabled, and a missing
        /// key or value gives the empty-string default and therefore false.
        /// </summary>
        public bool IsUseLyncForChat
        {
            get
            {
                bool result = false;
                try
                {
                    string value = OCSModeHelper.GetRegistryValue(RegistryHive.LocalMachine, @"Software\Siemens\UCSolutions\AppIntegration\Outlook\Config", "UseLyncForChat", string.Empty, RegistryView.Registry32).ToString();
                    result = value.Equals("1");
                }
                catch (Exception ex)
                {
                    // The failure is logged only when tracing is active, and the property still
                    // returns false.
                    if (TraceActive) TW(ex.Message.ToString());
                }
                return result;
            }
        }

        /// <summary>
        /// Same rule as IsUseLyncForChat, applied to the AllowLyncCallFromFusion value.
        /// </summary>
        public bool IsUseLyncForCall
        {
            get
            {
                bool result = false;
                try
                {
                    string value = OCSModeHelper.GetRegistryValue(RegistryHive.LocalMachine, @"Software\Siemens\UCSolutions\AppIntegration\Outlook\Config", "AllowLyncCallFromFusion", string.Empty, RegistryView.Registry32).ToString();
                    result = value.Equals("1");
                }
                catch (Exception ex)
                {
                    if (TraceActive) TW(ex.Message.ToString());
                }
                return result;

            }
        }

        #endregion

        /// <summary>
        /// Opens the hive in the requested view and returns the named value, or defaultValue when
        /// the value is absent. A missing subkey makes OpenSubKey return null, and the exception
        /// that follows is swallowed like any other, so the caller again gets defaultValue. Both
        /// keys are disposed before the method returns.
        /// </summary>
        public static object GetRegistryValue(RegistryHive hive, string key, string value, object defaultValue = null, RegistryView view = RegistryView.Default)
        {

            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, view))
                {
                    using (RegistryKey regKey = rootKey.OpenSubKey(key))
                    {
                        return regKey.GetValue(value, defaultValue);
                    }
                }
            }
            catch { }

            return defaultValue;
        }

        /*
        * Determin if OS is x64
        */
        private static bool IsOS64()
        {
            // The result depends only on Environment.Is64BitOperatingSystem, not on whether this
            // process is 64-bit.
            bool result = false;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    string str = Environment.GetEnvironmentVariable("SysWOW64");

                    result = true;
                }
                else
                {
                    string str2 = Environment.GetEnvironmentVariable("system32");

                    result = false;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            return result;
        }

        /*
        *  Read registry in Read Only mode from the 64-bit view
        */
        private static string readRegistry64(RegistryKey regKey, string subKey, string keyName)
        {
            // Reads through the 64-bit view even from a 32-bit process, so keys hidden by WOW64
            // redirection are visible. Only LocalMachine and CurrentUser are mapped; any other key
            // falls back to LocalMachine.
            string keysStored = null;

            RegistryHive hive = RegistryHive.LocalMachine;
            try
            {
                if (regKey == Registry.LocalMachine)
                    hive = RegistryHive.LocalMachine;
                else if (regKey == Registry.CurrentUser)
                    hive = RegistryHive.CurrentUser;

                RegistryKey root = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64);


                using (RegistryKey rk = root.OpenSubKey(subKey, false))
                {
                    if (rk == null)
                    {
                        return null;
                    }
                    // GetValueKind throws when the value does not exist; the catch then returns
                    // null.
                    RegistryValueKind rkValKind = rk.GetValueKind(keyName);
                    switch (rkValKind)
                    {
                        // A binary value is reduced to its first byte as a decimal string, e.g.
                        // bytes 01 00 give "1"; an empty array leaves null.
                        case RegistryValueKind.Binary:
                            byte[] chk1b = (byte[])rk.GetValue(keyName);
                            if (chk1b.Length > 0)
                            {
                                keysStored = Convert.ToString(chk1b[0]);
                            }
                            break;
                        case RegistryValueKind.DWord:
                            keysStored = rk.GetValue(keyName).ToString();
                            break;
                        case RegistryValueKind.String:
                        case RegistryValueKind.ExpandString:
                            keysStored = (string)rk.GetValue(keyName);
                            break;
                        // Only the first string of a multi-string value is returned.
                        case RegistryValueKind.MultiString:
                            string[] chk1d = (string[])rk.GetValue(keyName);
                            if (chk1d.Length > 0)
                            {
                                keysStored = chk1d[0];
                            }
                            break;
                        // Any kind not handled here, such as None, leaves the result null.
                        case RegistryValueKind.QWord:
                            ulong chk1x = (ulong)rk.GetValue(keyName);
                            keysStored = chk1x.ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                string val = ex.Message;

                return keysStored;
            }

            return keysStored;
        }

        /*
        *  Read registry in Read Only mode under WOW
        */
        private static string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            // Converts values the same way as readRegistry64, but through regKey's own view. For a
            // 32-bit process on 64-bit Windows that view is the WOW64-redirected one. A missing
            // subkey or value gives null.
            string keysStored = null;

            try
            {
                RegistryKey rk = regKey.OpenSubKey(subKey);
                if (rk == null)
                {
                    return null;
                }

                RegistryValueKind rkValKind = rk.GetValueKind(keyName);
                switch (rkValKind)
                {
                    case RegistryValueKind.Binary:
                        byte[] chk1b = (byte[])rk.GetValue(keyName);
                        if (chk1b.Length > 0)
                        {
                            keysStored = Convert.ToString(chk1b[0]);
                        }
                        break;
                    case RegistryValueKind.DWord:
                        keysStored = rk.GetValue(keyName).ToString();
                        break;
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        keysStored = (string)rk.GetValue(keyName);
                        break;
                    case RegistryValueKind.MultiString:
                        string[] chk1d = (string[])rk.GetValue(keyName);
                        if (chk1d.Length > 0)
                        {
                            keysStored = chk1d[0];
                        }
                        break;
                    case RegistryValueKind.QWord:
                        ulong chk1x = (ulong)rk.GetValue(keyName);
                        keysStored = chk1x.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                string val = ex.Message;
                return keysStored;
            }

            return keysStored;
        }

        /***********************************
         * check if we have LYNC 2010 Installed
         * ********************************/
        private static bool isLyncType2010()
        {
            // Returns false only when a 2013 install path is found. A 2010 path, or no path at
            // all, gives true. E.g. no Communicator key and no 15.0 InstallationDirectory, but an
            // InstallRoot Path: the result is false.
            string str = null;
            bool iIsOS64 = IsOS64();
            str = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);

            if (str == null)
            {
                //probably 2013
                str = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (str == null)
                {
                    str = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }

                if (str != null)
                    return false;

                // On 64-bit Windows the 2013 keys are tried again in the 64-bit view; the 2010 key
                // is never read that way.
                if (str == null)
                 if (iIsOS64)
                {
                    str = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                    if (str == null)
                    {
                        str = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                    }

                    if (str != null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool areMSLyncCallsAllowed()
        {
            string[] keysStored = new string[10] { null, null, null, null, null, null, null, null, null, null };

            // The policy path depends on the generation; the plain key is read first and the
            // Wow6432Node copy only when the first read is null or empty.
            if (isLyncType2010())
            {
                //read registry
                TW("Check if MS Lync 2010 calls are allowed");
                // A DWord policy value of 5 comes back from readRegistry as the string "5", which
                // is what the comparison below expects.
                keysStored[0] = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH, REGKEY_MSLYNC_MODE_ENTRY);
                if (string.IsNullOrEmpty(keysStored[0]))
                {
                    keysStored[0] = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH_WOW, REGKEY_MSLYNC_MODE_ENTRY);
                }

                //if key is null, lync calls are allowed
                if (String.IsNullOrEmpty(keysStored[0]))
                    return true;

                //if key is 5, lync calls are not allowed
                if ((keysStored[0]).Equals((REGKEY_MSLYNC_MODE_IM_ONLY.ToString())))
                    return false;
            }
            else //lync is 2013
            {
                //read registry
                TW("Check if MS Lync 2013 calls are allowed");
                keysStored[0] = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH, REGKEY_MSLYNC_MODE_ENTRY);
                if (string.IsNullOrEmpty(keysStored[0]))
                {
                    keysStored[0] = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH_WOW, REGKEY_MSLYNC_MODE_ENTRY);
                }

                //if key is null, lync calls are allowed
                if (String.IsNullOrEmpty(keysStored[0]))
                    return true;

                //if key is 5, lync calls are not allowed
                if ((keysStored[0]).Equals((REGKEY_MSLYNC_MODE_IM_ONLY.ToString())))
                    return false;
            }

            // Any stored value other than 5, e.g. 1 for UC mode, allows calls.
            return true;
        }

        /***********************************
         * GET LYNC INSTALL PATH STRING
         * ********************************/
        private static string getLyncInstallPath(bool lyncType2010 = true)
        {
            // For 2010 only the default view is read. For 2013 the 15.0 key is tried before
            // InstallRoot, and on 64-bit Windows both are retried in the 64-bit view. The result
            // is null when nothing is found.
            string retVal = null;
            bool iIsOS64 = IsOS64();

            if (lyncType2010)
                retVal = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            else
            {
                retVal = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (retVal == null)
                {
                    retVal = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
            }

            //if 2013 and retVal = null, check the 64 bits reg
            if ((retVal == null) && (iIsOS64 == true) && (!lyncType2010))
            {
                retVal = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);

                if (retVal == null)
                {
                    retVal = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
            }

            return retVal;
        }

        /*
        * Method to validate if LYNC has been install in the operating system
        */
        public string GetLyncPath()
        {
            string path = null;
            bool iIsLyncType2010 = false;
            string lyncInstallPath = null;

            TW("Using MS Lync");

            // The generation decides both which install key is read and which executable name is
            // appended.
            iIsLyncType2010 = isLyncType2010();

            if (iIsLyncType2010)
            {
                TW("Lync 2010 Identified");
            }
            else
            {
                TW("Lync 2013 Identified");
            }


            lyncInstallPath = getLyncInstallPath(iIsLyncType2010);

            // This is plain concatenation: a directory ending in a backslash gives that directory
            // plus lync.exe, and a null directory gives just the executable name.
            if (iIsLyncType2010)
                lyncInstallPath += MS_LYNC_2010;
            else
                lyncInstallPath += MS_LYNC_2013;


            path = lyncInstallPath;

            return path;
        }

        private bool IsValidEmail(string email)
        {
            // Constructing a MailAddress throws on malformed, empty or null input, so any
            // exception means the address is rejected.
            try
            {
                MailAddress parsedAddress = new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool IsValidPhoneNumber(string phonenumber)
        {
            try
            {
                // The pattern is an optional plus, an optional run starting with a digit, an
                // optional parenthesised group, then digits, dots, dashes or spaces ending in a
                // digit. So "+49 (89) 722-0" matches, while "5" or "user01" do not. Null input
                // throws inside IsMatch and the catch returns false.
                return Regex.IsMatch(phonenumber, @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$", RegexOptions.IgnoreCase);
            }
            catch (Exception e)
            {
                TW("Phone is invalid: "+e.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts a conversation with a single recipient. It stops with an error box when the
        /// install-path check fails or LyncClient.GetClient fails or returns null. Otherwise it
        /// only begins the asynchronous start and returns before the conversation exists.
        /// </summary>
        public void FireMSLync(MediaTypes _mode, string _param)
        {
            //check if lync is installed
            if (string.IsNullOrEmpty(GetLyncPath()))
            {
                TW("ERROR: Invalid Lync path");
                Siemens.OptiClient.Forms.MessageBox.Show(ERROR_LYNCISNOTRUNNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LyncClient client = null;
            try
            {
                client = LyncClient.GetClient();
            }
            catch
            {
                TW("ERROR: Could not get lync client");
                client = null;
            }

            if (client == null)
            {
                TW("ERROR: Lync seems not to be running");
                Siemens.OptiClient.Forms.MessageBox.Show(ERROR_LYNCISNOTRUNNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Dictionary<AutomationModalitySettings, object> dict = new Dictionary<AutomationModalitySettings, object>();
            // Input matching the phone pattern becomes a tel: URI whatever the mode. Other input
            // gets sip: for audio, chat and desktop sharing, while video input passes through
            // unchanged. E.g. "+49 89 1234" becomes "tel:+49 89 1234", and "user01" in chat mode
            // becomes "sip:user01".
            if (IsValidPhoneNumber(_param))
            {
                _param = "tel:" + _param;
            }
            else
            {
                if (_mode == MediaTypes.Audio) _param = "sip:" + _param;
                if (_mode == MediaTypes.Chat) _param = "sip:" + _param;
                if (_mode == MediaTypes.DesktopSharing) _param = "sip:" + _param;
            }

            //Define modality type to use according Call mode received
            AutomationModalities modality = AutomationModalities.Invalid;

            // A mode not matched below keeps Invalid, and that value is still passed to
            // BeginStartConversation.
            if (_mode == MediaTypes.Audio)
            {
                modality = AutomationModalities.Audio;
            }

            if (_mode == MediaTypes.Chat)
            {
                modality = AutomationModalities.InstantMessage;
            }

            if (_mode == MediaTypes.Video)
            {
                modality = AutomationModalities.Video;
            }

            if (_mode == MediaTypes.DesktopSharing)
            {
                modality = AutomationModalities.ApplicationSharing;
                // SharedDesktop is resolved from its name at run time and added with a null value,
                // so the sharing conversation targets the desktop.
                dict.Add((AutomationModalitySettings)Enum.Parse(typeof(AutomationModalitySettings), "SharedDesktop"), null);
            }

            List<string> rcpt = new List<string>();
            rcpt.Add(_param);

            // The callback finishes the start and raises the new window; an OperationException is
            // caught and logged, and the window is not raised.
            LyncClient.GetAutomation().BeginStartConversation(modality,
                                                          rcpt,
                                                          dict,
                                                          delegate(IAsyncResult ar)
                                                          {
                                                              try
                                                              {
                                                                  ConversationWindow window = LyncClient.GetAutomation().EndStartConversation(ar);
                                                                  SetForegroundWindow(window.Handle);
                                                              }
                                                              catch (OperationException e)
                                                              {
                                                                  TW("Error when starting Lync: " + e.Message);
                                                                  return;
                                                              }
                                                          },
                                                          null);
        }

        /// <summary>
        /// Starts a desktop-sharing conversation with several participants. The URIs are passed on
        /// unchanged, so callers must already include the sip: or tel: scheme. The mode argument
        /// does not influence the modality.
        /// </summary>
        public void FireMSLync(MediaTypes _mode, List<String> participantsUri)
        {
            //check if lync is installed
            if (string.IsNullOrEmpty(GetLyncPath()))
            {
                TW("ERROR: Invalid Lync path");
                Siemens.OptiClient.Forms.MessageBox.Show(ERROR_LYNCISNOTRUNNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LyncClient client = null;
            try
            {
                client = LyncClient.GetClient();
            }
            catch
            {
                TW("ERROR: Could not get lync client");
                client = null;
            }

            if (client == null)
            {
                TW("ERROR: Lync seems not to be running");
                Siemens.OptiClient.Forms.MessageBox.Show(ERROR_LYNCISNOTRUNNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Dictionary<AutomationModalitySettings, object> dict = new Dictionary<AutomationModalitySettings, object>();

            //Define modality type to use according Call mode received
            AutomationModalities modality = AutomationModalities.Invalid;            
            // Desktop sharing is used whatever _mode holds.
            modality = AutomationModalities.ApplicationSharing;           

            AutomationModalitySettings test = (AutomationModalitySettings)Enum.Parse(typeof(AutomationModalitySettings), "SharedDesktop");
            dict.Add(test, null);

            List<string> rcpt = new List<string>();
            // The caller's own list object, not a copy, goes to the automation call.
            rcpt = participantsUri;

            LyncClient.GetAutomation().BeginStartConversation(modality,
                                                          rcpt,
                                                          dict,
                                                          delegate(IAsyncResult ar)
                                                          {
                                                              try
                                                              {
                                                                  ConversationWindow window = LyncClient.GetAutomation().EndStartConversation(ar);
                                                                  SetForegroundWindow(window.Handle);
                                                              }
                                                              catch (OperationException e)
                                                              {
                                                                  TW("Error when starting Lync: " + e.Message);
                                                                  return;
                                                              }
                                                          },
                                                          null);
        }

        #region Trace
        /// <summary>
        /// Checked only by the property catch blocks; TW itself writes regardless of this flag.
        /// </summary>
        private bool TraceActive
        {
            get
            {
                return Siemens.Diagnostics.Trace.Active;
            }
        }
        #endregion

        #region Logging
        /// <summary>
        /// Category tag attached to every trace line written by TW.
        /// </summary>
        private readonly string _sCategory = "OCSMH";

        private void TW(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage, _sCategory);
        }
        #endregion

    }
}
