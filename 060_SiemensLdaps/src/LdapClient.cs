using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Collections.Specialized;

namespace Siemens.Ldaps
{
	using LDAPOperation = Misc.LDAPOperation;
	
	/// <summary>
	/// LdpaClient - implements a LDAPClient-class
	/// </summary>
	public sealed partial class LdapClient : IDisposable
	{
		private unsafe ldap *m_ldap;

		#region Constructor
		private LdapClient( LdapClient r)
		{
		}
		private LdapClient()
		{
		}
		#endregion

		#region should-implement methods:Dispose
		/// <summary>
		/// Unbinds whatever the value of disposing is. This is safe to repeat because ldap_unbind
		/// ignores a null handle.
		/// </summary>
		private void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			// always called, in any case
			ldap_unbind();
		}
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.

			Dispose(true);
		}
		#endregion

				
		#region LDAP connect/disconnect methods
		/// <summary>
		/// Port-property
		/// </summary>
		public static uint DefaultPort
		{
			// 389 is the standard LDAP port, and 636 is LDAP over SSL.
			get{ return 389;}
		}
		
		public static uint DefaultSSLPort
		{
			get{ return 636;}
		}

		#endregion

		#region LDAP_API: Commands
		#region LDAP_API: [ldapdll.dll] LDAP modify

		/// <summary>
		/// All three wrappers pass a modify operation code to ldap_modify_s: 0 for add, 1 for
		/// delete and 2 for replace.
		/// </summary>
		public void ldap_mod_add(string dn,ListDictionary attrvals)
		{
			ldap_modify_s(dn,attrvals,(int)LDAPOperation.LDAPMOD_ADD);
		}
		public void  ldap_mod_delete (string dn,ListDictionary attrvals)
		{
			ldap_modify_s(dn,attrvals,(int)LDAPOperation.LDAPMOD_DELETE);
		}
		public void ldap_mod_replace(string dn,ListDictionary attrvals)
		{
			ldap_modify_s(dn,attrvals,(int)LDAPOperation.LDAPMOD_REPLACE);
		}
		#endregion
		#region LDAP_API: [ldapdll.dll] LDAP unbind
		public unsafe void ldap_unbind()
		{
			// we must keep attention here, as this call
			// may be done twice!
			if (m_ldap != null)
				Module1.ldap_unbind_s(m_ldap);
			// Without clearing the handle, a second call would pass an already unbound handle to
			// ldap_unbind_s.
			m_ldap = null;
		}
		#endregion

		#endregion
	}
}
