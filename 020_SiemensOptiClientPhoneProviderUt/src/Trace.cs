using System;

namespace Siemens.OptiClient.PhoneProviderUtils
{
    /// <summary>
    /// Trace control backend
    /// </summary>
    internal sealed class Trace
    {
        #region Constructor -----------------------------------

        /// <summary>
        /// Private constructor
        /// </summary>
        private Trace()
        {
        }

        #endregion Constructor --------------------------------
        #region Public methods --------------------------------

        /// <summary>
        /// Writes trace output
        /// </summary>
        /// <param name="message">
        /// Message to be displayed
        /// </param>
        public static void WriteLine(String message)
        {
            // Every message goes out under the "PHPUT" category so this assembly's output can be
            // filtered.
            Siemens.Diagnostics.Trace.WriteLine(message, "PHPUT");
        }

        #endregion Public methods -----------------------------
        #region Properties ------------------------------------

        /// <summary>
        /// Active trace flag
        /// </summary>
        public static Boolean IsActive
        {
            get
            {
                // Callers can check this before building costly messages, since the flag is the
                // one shared by the diagnostics library.
                return Siemens.Diagnostics.Trace.Active;
            }
        }
        #endregion Properties ---------------------------------
    } //END class TRACE
} //END namespace PhoneProviderUtils
