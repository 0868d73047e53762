/*
 * Runs the LDAP provider's directory service against the slapd server from SlapdFixture, which
 * xUnit shares across the tests of this class, while each test instance gets its own settings
 * file. StartService builds the provider through the plug-in loader with one directory pointing at
 * the fixture's port and search base, then starts it. SearchNames issues an asynchronous OR search
 * and blocks until SearchCompleted fires. Dispose stops and destroys whatever provider the test
 * started and removes the settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Ldap.Param;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;

namespace Siemens.OptiClient.Ldap.Tests
{
    public class LdapDirectoryServiceTests : IClassFixture<SlapdFixture>, IDisposable
    {
        private readonly SlapdFixture m_slapd;
        /// <summary>
        /// A new GUID per test instance keeps the settings files of successive tests apart; Dispose
        /// deletes it.
        /// </summary>
        private readonly string m_sSettingsFile = Path.Combine(Path.GetTempPath(), "c1-ldap-" + Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// Set only by StartService, so it stays null when a test never starts a provider, which
        /// Dispose checks.
        /// </summary>
        private LdapProvider m_provider;

        public LdapDirectoryServiceTests(SlapdFixture slapd)
        {
            m_slapd = slapd;
        }

        public void Dispose()
        {
            if (m_provider != null)
            {
                m_provider.Stopp();
                PluginManager.ProviderPlugins.DestroyProvider(m_provider);
            }
            File.Delete(m_sSettingsFile);
        }

        /// <summary>
        /// The provider as the client creates it, with one directory: the test server.
        /// </summary>
        private LdapDirectoryService StartService(int iSizeLimit)
        {
            PluginType type = PluginType.GetTypeFromFile(typeof(LdapProvider).Assembly.Location, typeof(LdapProvider).FullName);
            LdapParameters param = (LdapParameters)type.CreateParameter(new XmlFileSerializer(m_sSettingsFile));
            // The search base is the people branch under the fixture's suffix; SizeLimit is the
            // per-test cap that the size-limit test sets to 1.
            param.Directories.Add(new Param.Directory { Text = "Example", Server = "127.0.0.1", Port = m_slapd.Port, Searchbase = "ou=people," + SlapdFixture.Suffix, SizeLimit = iSizeLimit });
            m_provider = (LdapProvider)PluginManager.ProviderPlugins.CreateProvider(param, type);
            m_provider.Start();
            // Single also asserts that the provider exposes exactly one service for the one
            // configured directory.
            return (LdapDirectoryService)m_provider.GetServices().Single();
        }

        private static SearchResultEventArgs SearchNames(LdapDirectoryService service, string sName)
        {
            // An OR of first name and last name, so a surname alone is enough for an entry to
            // match.
            SearchCriteria criteria = new SearchCriteria(Operation.Or);
            criteria.Add(Criterions.FirstName, sName);
            criteria.Add(Criterions.Name, sName);
            SearchResultEventArgs result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The handler captures the event args and releases the wait; it is subscribed
                // before Search so that a fast completion is not missed.
                service.SearchCompleted += delegate(object sender, SearchResultEventArgs e) { result = e; done.Set(); };
                // The 7 is a search id that comes back in the result, which the first test checks.
                service.Search(new SearchFilter(Operation.Or, criteria), service.Directories[0], 7);
                // Fails the test after 20 seconds instead of hanging when no completion arrives.
                Assert.True(done.WaitOne(20000));
            }
            return result;
        }

        [Fact]
        public void SearchOfTheDirectoryReturnsItsEntriesAsContacts()
        {
            LdapDirectoryService service = StartService(50);

            SearchResultEventArgs result = SearchNames(service, "Doe");

            Assert.Equal(7, result.SearchId);
            Assert.False(result.IsThreadAbort);
            Contact john = result.Contacts.Single(c => c.FirstName == "John");
            Assert.Equal("Doe", john.Name);
            Assert.Equal("Example Corp", john.Company);
            Assert.Equal("Hofmannstr. 51", john.Address);
            Assert.Equal("81379", john.ZipCode);
            Assert.Equal("LdapDirectoryService", john.ExternalSource);
            Assert.Contains("cn=John Doe", john.ExternalId, StringComparison.OrdinalIgnoreCase);
            CommAddr mail = john.CommAddrs.Single(a => a.Format == "mailto");
            Assert.Equal("john.doe@example.com", mail.InternationalValue);
            Assert.Equal(new[] { "+491701234567", "+498972212345" }, john.CommAddrs.Where(a => a.Format == "tel").Select(a => a.InternationalValue).OrderBy(s => s).ToArray());
            Assert.Equal("+49 89 7221 2345", john.CommAddrs.Single(a => a.InternationalValue == "+498972212345").UserValue);
            // Both Does come back here, which the size-limit test relies on: with a limit of 1,
            // one of these two is left out.
            Assert.Equal(new[] { "Jane", "John" }, result.Contacts.Select(c => c.FirstName).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void SearchBeyondTheSizeLimitReturnsTheLimitAndSaysSo()
        {
            LdapDirectoryService service = StartService(1);

            SearchResultEventArgs result = SearchNames(service, "Doe");

            Assert.Single(result.Contacts);
            // With SizeLimit 1 and two matching entries, only one contact is returned and the
            // service flags that the limit was hit.
            Assert.True(service.IsSizeLimitExceeded);
        }

        [Fact]
        public void WithoutALicenceTheServiceStaysUnlicensedAndItsSearchesFindNothing()
        {
            LdapDirectoryService service = StartService(50);

            // StartService sets up no licence, so even with a running server the service reports
            // neither licensed nor connected, and SearchByName returns an empty list.
            Assert.False(service.IsLicensed);
            Assert.False(service.IsConnected);
            Assert.Empty(service.SearchByName("Doe", 10));
        }
    }
}
