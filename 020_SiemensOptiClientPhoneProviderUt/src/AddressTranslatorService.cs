using System;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.PhoneProviderUtils
{
    /// <summary>
    /// Wraps the E164Convert conversions behind a plugin service; conversion only works when a
    /// Dialup was passed to the constructor.
    /// </summary>
    public class AddressTranslatorService : Service
    {
        #region Enums -----------------------------------------

        public enum OutputModes
        {
            /// <summary>
            /// Output mode only display (only used in displayname
            /// </summary>
            Display,

            /// <summary>
            /// Output mode for system mode
            /// </summary>
            System
        }

        public enum InputModes
        {
            /// <summary>
            /// Input mode for displaynames and calling telephony subsystem
            /// </summary>
            WithLineOut,

            /// <summary>
            /// Input mode for network calls (no telephony subsystem call because local)
            /// </summary>
            NoLineOut,

            /// <summary>
            /// Input mode for manual entered numbers (and calling telephony subsystem)
            /// </summary>
            Manual,

            /// <summary>
            /// Input mode from directory (and calling telephony subsystem)
            /// </summary>
            Directroy
        }


        #endregion Enums --------------------------------------
        #region Fields ----------------------------------------

        /// <summary>
        /// Stays null when the one-argument constructor is used, which makes both conversions
        /// return null.
        /// </summary>
        private Dialup                  m_paramDialup = null;

        #endregion Fields -------------------------------------
        #region Constructor -----------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        public AddressTranslatorService(Plugin plugin)
            :
            base(plugin, "AddressTranslatorService", "AddressTranslatorService", false)
        {
         }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="paramDialup">
        /// Parameter with the dialup
        /// </param>
        public AddressTranslatorService(Plugin plugin, Dialup paramDialup)
            :
            base(plugin, "AddressTranslatorService", "AddressTranslatorService", true)
        {
            // The last base argument is true only here, where dialing rules are supplied.
            m_paramDialup = paramDialup;
        }

        #endregion Constructor --------------------------------
        #region Virtual ---------------------------------------

        /// <summary>
        /// from local to international
        /// </summary>
        /// <param name="sId">
        /// international number with plus and opticlient dialup method
        /// (with brackets and blanks shall be possible)
        /// or divalocal number are ok and will be transformed</param>
        /// <param name="eInputMode">
        /// input for displaynames 
        /// </param>
        public virtual UriResultArgs ConvertToInternational(
            string          sId,
            InputModes      eInputMode
            )
        {
            // Without dialing rules there is no way to convert, so callers must handle a null
            // result rather than an empty URI.
            if(m_paramDialup == null)
            {
                return null;
            }

            // The input mode is not used; every mode is converted the same way.
            string sInter = E164Convert.ToInternational(sId, m_paramDialup);

            // add TEL scheme
            Siemens.Runtime.Uri uriInternational = new Siemens.Runtime.Uri(sInter, "tel", "");

            // The number is returned as a tel URI, not as a plain string like ConvertToLocal.
            return new UriResultArgs(uriInternational);
        }

        /// <summary>
        /// from international to local
        /// </summary>
        /// <param name="sId">
        /// international number with plus and opticlient dialup method
        /// (with brackets and blanks shall be possible)
        /// or divalocal number are ok and will be transformed</param>
        /// <param name="eOutputMode">
        /// output for displaynames or system
        /// </param>
        public virtual string ConvertToLocal(
            string          sId,
            OutputModes     eOutputMode
            )
        {
            // Same rule as ConvertToInternational: no dialing rules gives null.
            if (m_paramDialup == null)
            {
                return null;
            }

            // The output mode is not used; display and system output are the same string.
            string sLocal = E164Convert.ToLocal(sId, m_paramDialup);

            return sLocal;
        }

        #endregion Virtual ------------------------------------
    } //END class AddressTranslatorService
} //END namespace PhoneProviderUtils
