using System;
using System.Diagnostics;

namespace Elmerio.Sip {

    [Serializable]
    public class SipException : Exception {

        /// <summary>
        /// Public constructor with inner exception.
        /// </summary>
        /// <param name="meesage">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public SipException(string meesage, Exception innerException)
            : base(meesage,innerException) {
            // The trace entry is written from the constructor, so every SipException leaves a
            // trace line under the "SIP" category even if it is caught and never rethrown. A null
            // innerException makes this line throw.
            Trace.WriteLine(string.Format("exception created: {0} with innerException: {1}", this.ToString(), innerException.ToString()), "SIP");
        }
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public SipException(string message) : base(message) {
            // Only the message and type are traced here, since there is no inner exception.
            Trace.WriteLine(string.Format("exception created: {0}", this.ToString()), "SIP");
        }
    }
}
