/*
 * Supplies the current user's SID and the local machine's SID as upper-case strings, each computed
 * on first read and cached in a static field. The machine SID first comes from a native account
 * lookup on the computer's own name. If that yields nothing, it falls back to the domain part of
 * the local Administrator account's SID. Exceptions in either step are traced and handed to
 * Failure.DoException, and if both steps fail an empty string is stored.
 */
using System;
using System.Security.Principal;
using System.Text;
using System.Runtime.InteropServices;

using Siemens.Diagnostics;

namespace Siemens.Runtime
{
    public static class SID
    {
        static string m_sMachineSID = string.Empty;

        static string m_sUserSID = string.Empty;

        private const int ERROR_INSUFFICIENT_BUFFER = 122;



        /// <summary>
        /// Resolves a name such as MACHINE\Administrator through NTAccount.Translate; an unknown
        /// name throws, and the Machine getter catches that.
        /// </summary>
        private static SecurityIdentifier GetAccountSid(string localAdminAccount)
        {
            NTAccount account = new NTAccount(localAdminAccount);
            SecurityIdentifier sid =
                (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
            return sid;
        }


        /// <summary>
        /// Get the used SID. Result value is cached for repeated calls.
        /// </summary>
        /// <returns>Current User SID which is the same as the Windows-User-ID.</returns>
        public static string User
        {
            get
            {
                // The cache check tests for emptiness, so a lookup that produced "" is repeated on
                // every read.
                if (!string.IsNullOrEmpty(m_sUserSID))
                {
                    return m_sUserSID; // return the cached value
                }

                m_sUserSID = System.Security.Principal.WindowsIdentity.GetCurrent().User.ToString().ToUpperInvariant();
                return m_sUserSID;
            }
        }  // UserSID


        /// <summary>
        /// Get the local Machine SID. Result value is cached for repeated calls.
        /// </summary>
        /// <returns>Machine SID.</returns>
        public static string Machine
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sMachineSID))
                {
                    return m_sMachineSID; // return the cached value
                }
 
                string domain = string.Empty;
                try
                {
                    string referencedDomainName, sid;
                    short sidUse;
                    // The boolean result is not checked; on failure sid stays "", so domain stays
                    // empty and the fallback below runs.
                    LookupAccountName(Environment.MachineName, Environment.MachineName, out sid, out referencedDomainName, out sidUse);

                    if (Trace.Active)
                        Trace.WriteLine(@"From LookupAccountName('" + Environment.MachineName + "',  '" + Environment.MachineName + "', ...): " + sid, "SID");

                    domain = sid;
                }
                catch (Exception exception)
                {
                    if (Trace.Active)
                        Trace.WriteLine(@"Can not get the Machine Identifier using 'LookupAccountName'", "SID");

                    Failure.DoException(exception);
                }

                // Reached when the native lookup returned false or threw.
                if (domain.Length < 1)
                {
                    string[] aparams = new string[1];
                    aparams[0] = Environment.MachineName + @"\Administrator";
                    try
                    {
                        SecurityIdentifier sid = GetAccountSid(aparams[0]);

                        // AccountDomainSid drops the trailing relative ID: for example,
                        // S-1-5-21-a-b-c-500 becomes S-1-5-21-a-b-c, the part shared by local
                        // accounts.
                        domain = sid.AccountDomainSid.ToString();

                        if (Trace.Active)
                            Trace.WriteLine(@"From GetAccountSid('" + aparams[0] + "'): " + domain, "SID");
                    }
                    catch (Exception exception)
                    {
                        if (Trace.Active)
                            Trace.WriteLine(@"Can not get the Machine Identifier using 'Administrator Sid'", "SID");

                        Failure.DoException(exception);
                    }
                }

                // An empty result is cached as "", which the emptiness check treats as not cached.
                m_sMachineSID = domain.ToUpperInvariant();
            return m_sMachineSID;
            }
        }  // MachineSID



            /// <summary>
            /// Retrieves the security identifier (SID) of the specified account on the specified system
            /// and the domain name where the account was found.
            /// </summary>
            /// <param name="strServer"></param>
            /// <param name="strAccountName"></param>
            /// <param name="accountSid"></param>
            /// <param name="strDomainName"></param>
            /// <returns>true if successful, false otherwise</returns>

        internal static bool LookupAccountName(string strServer, string strAccountName, out string accountSid, out string strDomainName, out short AccountType)
        {
            bool bSuccess = false;
            int SidSize = 256;
            int DomainSize = 256;
            accountSid = "";
            strDomainName = "";
            AccountType = 0;

            // With a null SID pointer and zero size, the first call is expected to fail with
            // ERROR_INSUFFICIENT_BUFFER and report the needed SID and domain-name sizes in SidSize
            // and DomainSize.
            SidSize = 0;
            StringBuilder DomainName;
            IntPtr pAccountSid = IntPtr.Zero;
            int retVal = Win32API.LookupAccountName(strServer, strAccountName, pAccountSid, ref SidSize, null, ref DomainSize, ref AccountType);
            // Check if the account was successfully found
            bSuccess = (retVal != 0);

            if (bSuccess == false)
            {
                // Only the buffer-too-small error leads to the second call; any other error
                // returns false with all outputs left empty.
                int errorCode = Marshal.GetLastWin32Error();
                // Check the required buffer size
                if (errorCode == ERROR_INSUFFICIENT_BUFFER)
                {
                    // Both buffers are sized from the lengths reported by the first call, and the
                    // second call fills them.
                    DomainName = new StringBuilder(DomainSize);
                    pAccountSid = Marshal.AllocHGlobal(SidSize);
                    retVal = Win32API.LookupAccountName(strServer, strAccountName, pAccountSid, ref SidSize, DomainName, ref DomainSize, ref AccountType);
                    bSuccess = (retVal != 0);
                    if (bSuccess == true)
                    {
                        // convert SID to string
                        byte[] destination = new byte[SidSize];
                        strDomainName = DomainName.ToString();
                        Marshal.Copy(pAccountSid, destination, 0, SidSize);
                        // The raw SID bytes are copied out of unmanaged memory and turned into the
                        // textual S-1-... form.
                        SecurityIdentifier sid = new SecurityIdentifier(destination, 0);
                        accountSid = sid.ToString();
                    }

                }
            }
            // Runs on every path; if the second call never happened, the pointer is still
            // IntPtr.Zero, which FreeHGlobal accepts without effect.
            Marshal.FreeHGlobal(pAccountSid);
            return bSuccess;
        }  // LookupAccountName



        
        private class Win32API
        {
            /// <summary>
            /// SetLastError = true lets Marshal.GetLastWin32Error read this call's error code
            /// afterwards.
            /// </summary>
            [DllImport("Advapi32.dll", SetLastError = true)]
            public static extern int LookupAccountName(string ServerName, string AccountName, IntPtr Sid, ref int SidSize, 
                     StringBuilder DomainName, ref int DomainNameSize, ref short SidUse);

        }
    }
}
