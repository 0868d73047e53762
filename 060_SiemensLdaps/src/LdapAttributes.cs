/*
 * Wraps one LDAP entry as an attribute enumerator: the constructor stores the connection and entry
 * pointers, and m_current holds a BER cursor for the iteration position. Reset and Dispose both
 * free that cursor with ber_free and then null it, so either can be called repeatedly without
 * freeing it twice, and the next pass starts from a clean state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Siemens.Ldaps
{
	public sealed partial class LdapAttribute : IDisposable, IEnumerator
	{
		private unsafe ldapmsg *m_start;
		/// <summary>
		/// Owned by this object; null means no cursor is currently held.
		/// </summary>
		private unsafe berelement *m_current;
		private unsafe ldap *m_ldap;
		private string m_attribname;

		#region Constructor
		private LdapAttribute(LdapAttribute r)
		{
		}
		private LdapAttribute()
		{
		}
		protected internal unsafe LdapAttribute(void *ldap, void *entry)
		{
			m_start = (ldapmsg *)entry;
			m_current = null;
			m_ldap  = (ldap *)ldap;
		}
		#endregion
		#region IDisposable Members
        private unsafe void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if (m_current != null)
				Module1.ber_free( m_current, (int)0);
			m_current = null;
		}
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.

			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IEnumerator Members

		public object Current
		{
			// Returns the enumerator itself, so callers read Name from the same object they step
			// through.
			get{ return this; }
		}

		public string Name
		{
			get{ return m_attribname; }
		}
		
		public unsafe void  Reset()
		{
			if (m_current != null)
				Module1.ber_free( m_current, (int)0);
			m_current = null;
		}

		#endregion

  } // eo class LdapAttribute
}
