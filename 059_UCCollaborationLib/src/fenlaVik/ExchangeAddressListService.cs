using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace fenlaVik
{
    /// <summary>
    /// Binding to the Active Directory of the logged-on user; fails when there is none.
    /// </summary>
    public class ActiveDirectoryConnection
    {
        public ActiveDirectoryConnection()
        {
            using (DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE"))
            {
                ConfigurationNamingContext = (string)rootDse.Properties["configurationNamingContext"][0];
                DefaultNamingContext = (string)rootDse.Properties["defaultNamingContext"][0];
            }
        }

        public string ConfigurationNamingContext { get; private set; }

        public string DefaultNamingContext { get; private set; }

        public DirectoryEntry GetEntry(string distinguishedName)
        {
            return new DirectoryEntry("LDAP://" + distinguishedName);
        }
    }

    /// <summary>
    /// The address lists Exchange keeps in the configuration partition of the directory.
    /// </summary>
    public class ExchangeAddressListService
    {
        private ActiveDirectoryConnection _connection;

        public ExchangeAddressListService(ActiveDirectoryConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// The global address lists: the address book containers under "All Global Address Lists".
        /// </summary>
        public IEnumerable<AddressList> GetGlobalAddressLists()
        {
            List<AddressList> lists = new List<AddressList>();
            using (DirectoryEntry exchange = _connection.GetEntry("CN=Microsoft Exchange,CN=Services," + _connection.ConfigurationNamingContext))
            using (DirectorySearcher searcher = new DirectorySearcher(exchange, "(objectClass=addressBookContainer)"))
            {
                searcher.PropertiesToLoad.Add("distinguishedName");
                foreach (SearchResult result in searcher.FindAll())
                {
                    string dn = (string)result.Properties["distinguishedName"][0];
                    if (dn.IndexOf(",CN=All Global Address Lists,", StringComparison.OrdinalIgnoreCase) > 0)
                        lists.Add(new AddressList(_connection, dn));
                }
            }
            return lists;
        }
    }

    /// <summary>
    /// One address list; its members are the directory objects shown in it.
    /// </summary>
    public class AddressList
    {
        private ActiveDirectoryConnection _connection;
        private string _distinguishedName;

        public AddressList(ActiveDirectoryConnection connection, string distinguishedName)
        {
            _connection = connection;
            _distinguishedName = distinguishedName;
        }

        /// <summary>
        /// Members whose name resolves ambiguously (anr) to the given text.
        /// </summary>
        public IEnumerable<SearchResult> GetMembers(string name)
        {
            using (DirectoryEntry domain = _connection.GetEntry(_connection.DefaultNamingContext))
            using (DirectorySearcher searcher = new DirectorySearcher(domain, "(&(showInAddressBook=" + _distinguishedName + ")(anr=" + name + "))"))
            {
                foreach (SearchResult result in searcher.FindAll())
                    yield return result;
            }
        }
    }
}
