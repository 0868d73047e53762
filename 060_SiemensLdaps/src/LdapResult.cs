/*
 * Owns an LDAP search result message together with its connection handle. Enumerating it yields an
 * LdapEntry over the same message. Dispose frees the message with ldap_msgfree and nulls the
 * pointer, so a second Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.VisualC;

namespace Siemens.Ldaps
{
	public sealed class LdapResult : IDisposable, IEnumerable
	{
		private unsafe ldapmsg *m_res;
		private unsafe ldap *m_ldap;

		#region Constructor
		private LdapResult(LdapResult r)
		{
		}
		private LdapResult()
		{
		}
		protected internal unsafe LdapResult(void *ldap, void *res)
		{
			m_res = (ldapmsg *)res;
			m_ldap  = (ldap *)ldap;
		}
		#endregion
		
		#region IDisposable Members
		private unsafe void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if (m_res != null)
				Module1.ldap_msgfree(m_res);
			m_res = null;
		}
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.

			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IEnumerable Members
		public unsafe IEnumerator GetEnumerator()
		{
			// Each call starts a fresh entry walk, but the entry holds the raw message pointer, so
			// it must not be used after Dispose.
			return new LdapEntry(m_ldap, m_res);
		}
		#endregion
	} // eo class LdapResult
}
