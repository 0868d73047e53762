/*
 * Exercises the lookup service as the plug-in model provides it, resolving numbers and mail
 * addresses to contact addresses through an SQLite-backed directory and the in-memory contact
 * list. The constructor reads the runtime paths, activates the lookup plug-in and fetches ILookup
 * from the service manager. It then writes a small SQLite database and starts an SQLite provider
 * on it. Each test instance gets its own temp folder. Dispose stops and destroys the provider,
 * unloads the plug-in, clears SQLite's connection pools and deletes the folder.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ILookup;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SQLite;
using Siemens.PluginModel;
using Uri = Siemens.Runtime.Uri;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;

namespace Siemens.OptiClient.Lookup.Tests
{
    public class LookupServiceTests : IDisposable
    {
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "c1-lookup-" + Guid.NewGuid().ToString("N"));
        private readonly IPluginModel m_model = Siemens.Platform.PluginModel.GetInstance();
        private SQLiteProvider m_provider;
        private ILookup.ILookup m_lookup;

        /// <summary>
        /// As in the client: the lookup plug-in activated in the plug-in model, and a directory (an
        /// SQLite database holding John Doe, office +498972212345) created and started.
        /// </summary>
        public LookupServiceTests()
        {
            System.IO.Directory.CreateDirectory(m_sFolder);
            // ReadPathes has to succeed before plug-ins are activated; the assert stops setup
            // early when it returns false.
            Assert.True(Siemens.OptiClient.Runtime.Path.ReadPathes());
            m_model.ActivatePlugin(typeof(LookupService).Assembly);
            // The lookup is taken from the service manager rather than constructed, so the tests
            // see whatever implementation the plug-in registered; the first test checks its type.
            m_lookup = (ILookup.ILookup)m_model.ServiceManager.GetService(typeof(ILookup.ILookup));

            string sFile = Path.Combine(m_sFolder, "contacts.db3");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sFile, true))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // The layout follows what the SQLite provider reads: contacts keyed by uid
                    // with the contact stored as XML, numbers mapping an international number to a
                    // uid, and a settings row saying the values are stored unhashed.
                    command.CommandText = "create table contacts (firstname, lastname, uid, xml); create table numbers (number, uid); create table settings (key, value);"
                        + "insert into settings values ('IsHashed', 'false');"
                        + "insert into contacts values ('john', 'doe', 'id-1', '<contact><externalid>id-1</externalid><firstname>John</firstname><lastname>Doe</lastname>"
                        + "<commaddr><descr>Office</descr><uservalue>089 722 12345</uservalue><internationalvalue>+498972212345</internationalvalue><format>tel</format></commaddr>"
                        + "<commaddr><descr>Mail</descr><uservalue>john.doe@example.com</uservalue><internationalvalue>john.doe@example.com</internationalvalue><format>mailto</format></commaddr></contact>');"
                        + "insert into numbers values ('+498972212345', 'id-1')";
                    command.ExecuteNonQuery();
                }
            }
            PluginType type = PluginType.GetTypeFromFile(typeof(SQLiteProvider).Assembly.Location, typeof(SQLiteProvider).FullName);
            SQLiteProviderParameters param = (SQLiteProviderParameters)type.CreateParameter(new XmlFileSerializer(Path.Combine(m_sFolder, "settings.xml")));
            // serviceEnabled is set to true so the provider creates a service for this database;
            // ExternalSource tags the contacts it returns.
            param.SQLiteServices.Add(new SQLiteDirectoryServiceParameters { Name = "Contacts", DB_File = sFile, ExternalSource = "SQLite:test", serviceEnabled = true });
            m_provider = (SQLiteProvider)PluginManager.ProviderPlugins.CreateProvider(param, type);
            m_provider.Start();
        }

        public void Dispose()
        {
            m_provider.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(m_provider);
            // The plug-in is found by matching its descriptor id to the simple name of the lookup
            // assembly.
            m_model.UnloadPlugin(Array.Find(m_model.Plugins, p => p.Descriptor.Id == typeof(LookupService).Assembly.GetName().Name));
            // Pooled connections keep the database file open, which would make the folder delete
            // fail.
            SQLiteConnection.ClearAllPools();
            System.IO.Directory.Delete(m_sFolder, true);
        }

        [Fact]
        public void NumberIsLookedUpToTheCommAddressOfADirectoryContact()
        {
            Assert.IsType<LookupService>(m_lookup);

            CommAddr[] found = m_lookup.GetCommAddrsForUri(new Uri("+498972212345", "tel", ""), false);

            // There is exactly one match: the numbers row links to id-1, whose XML carries that
            // number only on its office address.
            CommAddr office = Assert.Single(found);
            Assert.Equal("089 722 12345", office.UserValue);
            Assert.Equal("Doe", office.Contact.Name);
            // A number with no row in the numbers table yields an empty array.
            Assert.Empty(m_lookup.GetCommAddrsForUri(new Uri("+4930999", "tel", ""), false));
        }

        [Fact]
        public void AsynchronousLookupReportsTheCommAddressesFound()
        {
            LookupCommAddrsEventArgs result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // Subscribed before the call so that a completion raised before the wait still
                // sets the event.
                m_lookup.LookupCommAddrsCompleted += delegate(object sender, LookupCommAddrsEventArgs e) { result = e; done.Set(); };
                m_lookup.AsyncGetCommAddrsForUri(new Uri("john.doe@example.com", "mailto", ""), false);
                Assert.True(done.WaitOne(20000));
            }

            // Exactly one address comes back, and SearchedURI carries the requested format back
            // with the result.
            Assert.Equal("john.doe@example.com", Assert.Single(result.CommAddrs).UserValue);
            Assert.Equal("mailto", result.SearchedURI.Format);
        }

        [Fact]
        public void ContactListIsAskedBeforeTheDirectories()
        {
            Contact own = new Contact { FirstName = "Johnny", Name = "Doe" };
            CommAddr mobile = new CommAddr(-1, -1, "Mobile", "0172 4711", "+498972212345", "tel");
            own.AddCommAddr(mobile);
            // ContactManager.Contacts is shared state, so the finally block removes the added
            // contact for later tests.
            ContactManager.Contacts.Add(own);
            try
            {
                // The same number is also in the SQLite directory, yet only the contact list's own
                // CommAddr instance comes back, so the list is asked first and the directory
                // result is not added.
                Assert.Same(mobile, Assert.Single(m_lookup.GetCommAddrsForUri(new Uri("+498972212345", "tel", ""), false)));
                // Lookup takes the format as an upper-case string plus the value and returns the
                // owning contact.
                Assert.Equal(new[] { own }, m_lookup.Lookup("TEL", "+498972212345"));
            }
            finally
            {
                ContactManager.Contacts.Remove(own);
            }
        }
    }
}
