/*
 * Walks the entries of an LDAP search result. On its first call MoveNext fetches the first entry
 * from m_start, later calls fetch the following entry, and each time it caches that entry's DN.
 * GetEnumerator wraps the current entry in an LdapAttribute for walking its attributes. The result
 * message itself is freed by LdapResult, not here.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Siemens.Ldaps
{
	public sealed class LdapEntry : IEnumerator, IEnumerable
	{
		private unsafe ldapmsg *m_start;
		private unsafe ldapmsg *m_current;
		private unsafe ldap *m_ldap;
		private string m_dn;

		#region Constructor
		private LdapEntry(LdapEntry r)
		{
		}
		private LdapEntry()
		{
		}
		protected internal unsafe LdapEntry(void *ldap, void *res)
		{
			m_start = (ldapmsg *)res;
			m_current = null;
			m_ldap  = (ldap *)ldap;
		}
		#endregion
		#region IEnumerable Members
		public unsafe IEnumerator GetEnumerator()
		{
			// Uses m_current, so call MoveNext first; before that a null entry pointer is passed.
			return new LdapAttribute(m_ldap, m_current);
		}
		#endregion
		#region IEnumerator Members
		
		public object Current
		{
			get{ return this; }
		}

		public string DN
		{ 
			get{ return m_dn; } 
		}

		[ return : MarshalAs(UnmanagedType.U1)]
		public unsafe bool MoveNext()
		{
			// A null cursor marks the start of the walk, which is also the state Reset restores.
			if (m_current == null)
				m_current = Module1.ldap_first_entry ( m_ldap, m_start);
			else
				m_current = Module1.ldap_next_entry ( m_ldap, m_current);

			if (m_current != null)
			{
				// Get the dn 
				sbyte *retut = Module1.ldap_get_dn( m_ldap, m_current);
				// If no DN comes back, m_dn keeps the previous entry's value.
				if (retut != null)
				{
					IntPtr p = new IntPtr(retut);
					// The DN is copied into a managed string before ldap_memfree releases the
					// native buffer.
					m_dn = Marshal.PtrToStringAnsi(p);

					Module1.ldap_memfree(retut);
				}	

				return true;
			}
			else
				return false;
		}
		
		public unsafe void  Reset()
		{
			m_current = null;
		}
		#endregion
	} // eo class
}
