/*
 * Defines an LDAP error type based on ApplicationException and a sealed subtype that also carries
 * a count of partial results.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Siemens.Ldaps.Exceptions
{
    [Serializable()]
    public class LDAPException : ApplicationException
    {
        /// <summary>
        /// Used when the exception is rebuilt from serialized data.
        /// </summary>
        protected LDAPException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public LDAPException(string message, Exception innerException) : base(message, innerException) { }
        public LDAPException(string message) : base(message) { }
        public LDAPException() : base() { }
    }

    [Serializable()]
    public sealed class LDAPExceptionPartialResult : LDAPException, ISerializable
    {
        /// <summary>
        /// Stays zero unless the int constructor is used, because the message-based constructors
        /// never set it.
        /// </summary>
        public int partial_count;

        /// <summary>
        /// Chains to the parameterless base constructor, so the exception has the default message.
        /// </summary>
        public LDAPExceptionPartialResult(int count)
        {
            this.partial_count = count;
        }

        public LDAPExceptionPartialResult(string message, Exception innerException) : base(message, innerException) { }
        public LDAPExceptionPartialResult(string message) : base(message) { }
        public LDAPExceptionPartialResult() : base() { }
    }
}
