/*
 * Reads and writes the client's startup settings through Config, one static property per key under
 * "siemens.opticlient/startup", so no instance is needed or allowed. Each getter supplies a
 * default when nothing is stored. LinMode and AdminMode turn the stored text back into an enum,
 * LastLanguage falls back to the thread culture, and ColorScheme and LastColorScheme share a
 * default picked once from the schemas OptiClientSchema lists. The getter and setter of each
 * property use the same key literal, so a key's spelling and casing must change in both places
 * together.
 */
using System;
using System.Text;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;
using System.Threading;
using System.Collections.Generic;


namespace Siemens.OptiClient.Params
{
    /// <summary>
    /// Contains startup related configuration information.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Administration mode.
        /// </summary>
        public enum AdminModes
        {
            /// <summary>
            /// AdminMode stores and matches these by member name, not by number, so renaming a
            /// member changes what stored values the getter recognises.
            /// </summary>
            None = 0,
            Settings = 1,
            Full = 9
        };

        /// <summary>
        /// Private so the class is never instantiated; every member is static.
        /// </summary>
        private Startup()
        {
        }
        /// <summary>
        /// Modes for linear structure initialization.
        /// </summary>
        public enum LinModes
        {
            None = 0,
            OptionalEmpty = 1,
            /// <summary>
            /// LinMode stores the member name and parses it back, so renaming a member, including
            /// this spelling, makes older stored values fall back to None.
            /// </summary>
            OptionalPrevisous = 2,
            RecommendedEmpty = 3,
            RecommendedPrevisous = 4
        };

        /// <summary>
        /// Mode of linear structure initialization.
        /// </summary>
        public static LinModes LinMode
        {
            get
            {
                try
                {
                    // Parsing ignores case, so "optionalempty" gives OptionalEmpty. Enum.Parse
                    // also accepts numbers: "3" gives RecommendedEmpty, and "7" gives an undefined
                    // (LinModes)7 without throwing.
                    return (LinModes)Enum.Parse(typeof(LinModes),
                        Config.GetString("siemens.opticlient/startup/linmode",
                        LinModes.None.ToString()),
                        true);
                }
                catch
                {
                    // A stored value that is neither a member name nor a number makes Enum.Parse
                    // throw, and the setting then reads as None.
                    return LinModes.None;
                }
            }
            set
            {
                // Stores the name, e.g. "OptionalPrevisous", which the getter parses back.
                Config.SetString("siemens.opticlient/startup/linmode",
                    value.ToString(), false, false, true);
            }
        }

        /// <summary>
        /// The lin of the last client started.
        /// </summary>
        public static string LastLin
        {
            get
            {
                // Reads as an empty string until a value has been set.
                return Config.GetString("siemens.opticlient/startup/lastlin", "");
            }
            set
            {
                Config.SetString("siemens.opticlient/startup/lastlin",
                    value, false, false, true);
            }
        }
        /// <summary>
        /// Windows login indicator.
        /// </summary>
        public static bool UseWindowsLogin
        {
            get
            {
                // Defaults to false; note that this key is spelled "Startup" with a capital S.
                return Config.GetBoolean(
                    "siemens.opticlient/Startup/UseWindowsLogin", false);
            }
            set
            {
                Config.SetBoolean("siemens.opticlient/Startup/UseWindowsLogin",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Username of the previous user
        /// </summary>
        public static string LastUser
        {
            get
            {
                return Config.GetString("siemens.opticlient/startup/lastuser", "");
            }
            set
            {
                Config.SetString("siemens.opticlient/startup/lastuser",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// List User indicator
        /// </summary>
        public static bool ListUsers
        {
            get
            {
                // Defaults to false when the key is missing.
                return Config.GetBoolean(
                    "siemens.opticlient/Startup/ListUsers", false);
            }
            set
            {
                Config.SetBoolean("siemens.opticlient/Startup/ListUsers",
                    value, false, false, true);
            }
        }
        /// <summary>
        /// Location selection indicator.
        /// </summary>
        public static bool LocationSelection
        {
            get
            {
                // Defaults to true, unlike UseWindowsLogin and ListUsers.
                return Config.GetBoolean(
                    "siemens.opticlient/Startup/LocationSelection", true);
            }
            set
            {
                Config.SetBoolean("siemens.opticlient/Startup/LocationSelection",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Last job location.
        /// </summary>
        public static string LastLocation
        {
            get
            {
                // Uppercased on every read but stored as given, so setting "abc" reads back as
                // "ABC".
                return Config.GetString("siemens.opticlient/startup/lastlocation", "").ToUpper();
            }
            set
            {
                Config.SetString("siemens.opticlient/startup/lastlocation",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Language selection indicator.
        /// </summary>
        public static bool LanguageSelection
        {
            get
            {
                // Defaults to true when the key is missing.
                return Config.GetBoolean(
                    "siemens.opticlient/Startup/LanguageSelection", true);
            }
            set
            {
                Config.SetBoolean("siemens.opticlient/Startup/LanguageSelection",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Last language used.
        /// </summary>
        public static string LastLanguage
        {
            get
            {
                string sLanguage = Config.GetString(
                    "siemens.opticlient/startup/lastlanguage", "");

                // A stored non-empty value always wins. The culture fallback below is never
                // written back, so it is worked out again on each read and follows culture
                // changes.
                if (sLanguage != "")
                {
                    return sLanguage;
                }

                // Maps the two-letter code of the current thread's culture. For example, culture
                // "de-AT" gives "de" and returns "D", while an unlisted code such as "sv" returns
                // "EN".
                switch (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "de":
                        return "D";
                    case "es":
                        return "E";
                    case "fr":
                        return "F";
                    case "it":
                        return "I";
                    case "nl":
                        return "NL";
                    case "pt":
                        return "P";
                    default:
                        return "EN";
                }
            }
            set
            {
                Config.SetString("siemens.opticlient/startup/lastlanguage",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Administration mode.
        /// </summary>
        public static AdminModes AdminMode
        {
            get
            {
                // A missing key reads as "Full". The match is lowercase, so "SETTINGS" gives
                // Settings, and any other text, e.g. "readonly", also falls to Full.
                switch (Config.GetString(
                    "siemens.opticlient/Startup/AdminMode", "Full").ToLower())
                {
                    case "none":
                        return AdminModes.None;
                    case "settings":
                        return AdminModes.Settings;
                    case "full":
                    default:
                        return AdminModes.Full;
                }
            }
            set
            {
                // Writes the member name. An undefined value such as (AdminModes)5 is written as
                // "5", which the getter then reads back as Full.
                Config.SetString("siemens.opticlient/Startup/AdminMode",
                    value.ToString(), false, false, true);
            }
        }

        /// <summary>
        /// Color scheme.
        /// </summary>
        public static string ColorScheme
        {
            get
            {
                // DefaultColorScheme is evaluated as the argument on every read, even when a value
                // is stored; its result is cached after the first successful pick.
                return Config.GetString(
                    "siemens.opticlient/startup/colorscheme", DefaultColorScheme);
            }
            set
            {
                // Passes flags different from every other setter in this class (false, true, false
                // instead of false, false, true).
                Config.SetString("siemens.opticlient/startup/colorscheme",
                    value, false, true, false);
            }
        }
        /// <summary>
        /// Cache for the default scheme; an empty string means no scheme has been picked yet.
        /// </summary>
        private static string m_sDefaultColorScheme = "";
        private static string DefaultColorScheme
        {
            get
            {
                // Recomputed for as long as the cache is empty. If no schemes exist, it stays
                // empty and GetColorSchemes is called again on each later read.
                if (m_sDefaultColorScheme.Length == 0)
                {
                    string[] sColorSchemes = OptiClientSchema.GetColorSchemes();
                    foreach (string sColorScheme in sColorSchemes)
                    {
                        // Exact, case-sensitive match. With {"Classic", "BlueOcean"} this picks
                        // "BlueOcean"; "blueocean" would not match.
                        if (sColorScheme == "BlueOcean")
                        {
                            m_sDefaultColorScheme = sColorScheme;
                            break;
                        }
                    }
                    // Takes the first listed scheme only when "BlueOcean" is absent. For example,
                    // {"Classic", "Night"} gives "Classic", and an empty list leaves "".
                    if (sColorSchemes.Length > 0 
                        && m_sDefaultColorScheme.Length == 0)
                    {
                        m_sDefaultColorScheme = sColorSchemes[0];
                    }
                }
                return m_sDefaultColorScheme;
            }
        }
        /// <summary>
        /// Last color scheme.
        /// </summary>
        public static string LastColorScheme
        {
            get
            {
                // Shares ColorScheme's default, so both read the same scheme until one of them is
                // set.
                return Config.GetString(
                    "siemens.opticlient/startup/lastcolorscheme", DefaultColorScheme);
            }
            set
            {
                Config.SetString("siemens.opticlient/startup/lastcolorscheme",
                    value, false, false, true);
            }
        }

        /// <summary>
        /// Resolution warning indicator.
        /// </summary>
        public static bool ResolutionWarning
        {
            get
            {
                // Defaults to true when the key is missing.
                return Config.GetBoolean(
                    "siemens.opticlient/Startup/ResolutionWarning", true);
            }
            set
            {
                Config.SetBoolean("siemens.opticlient/Startup/ResolutionWarning",
                    value, false, false, true);
            }
        }
    }
}
