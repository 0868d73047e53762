/*
 * Numeric constants for the native LDAP calls, covering authentication method, modify operation,
 * option names and values, and search scope.
 */
using System;

namespace Siemens.Ldaps.Misc
{
	public enum AuthMethod : int
	{
		LDAPAUTH_NTLM = 0x1086,
		LDAPAUTH_NEGOTIATE = 0x0486,
		LDAPAUTH_MSN = 0x0886,
		LDAPAUTH_DPA = 0x2086,
		LDAPAUTH_SIMPLE = 0x0080,
	}

	[Flags]
	public enum LDAPOperation : int
	{
		/// <summary>
		/// A bit flag combined with an operation; for example, ADD with BVALUES gives 0x80.
		/// </summary>
		LDAPMOD_BVALUES = 0x80,
		LDAPMOD_REPLACE = 2,
		LDAPMOD_DELETE = 1,
		LDAPMOD_ADD = 0,
	}

	public enum LDAPOptValues : int
	{
		LDAPVERSION3 = 3,
		LDAPVERSION2 = 2,
		LDAPNO_LIMIT = 0,
		/// <summary>
		/// Has the same value, 0, as LDAPNO_LIMIT.
		/// </summary>
		LDAPOPT_OFF = 0,
		LDAPOPT_ON = 1,
	}

	public enum LDAPOptions : int
	{
		LDAPOPT_PROTOCOL_VERSION = 0x11,
		LDAPOPT_DESC = 1,
		LDAPOPT_TIMELIMIT = 4,
		LDAPOPT_SIZELIMIT = 3,
	}

	public enum LDAPSearchScope : int
	{
		LDAPSCOPE_SUBTREE = 2,
		LDAPSCOPE_ONELEVEL = 1,
		LDAPSCOPE_BASE = 0,
	}
}
