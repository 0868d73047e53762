/*
 * Tests the SQLite directory provider end to end. Each test writes a contact database into its own
 * temp folder, starts the provider through the plugin manager with that file configured, and then
 * queries the resulting service by name, by number or by criteria. The provider kept in m_provider
 * is shared by StartService, the normalize test's reflection calls and Dispose, which stops and
 * destroys it before the folder is deleted. The constructor loads the configured paths and removes
 * the default outlook.db3, so each provider start creates that file anew.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;
using Directory = System.IO.Directory;

namespace Siemens.OptiClient.SQLite.Tests
{
    public class SQLiteDirectoryServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives each test its own folder
        /// for its database and settings file.
        /// </summary>
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "c1-sqlite-" + Guid.NewGuid().ToString("N"));
        private SQLiteProvider m_provider;

        public SQLiteDirectoryServiceTests()
        {
            Directory.CreateDirectory(m_sFolder);
            // As the client at its start: the data folder from the configuration.
            Assert.True(Siemens.OptiClient.Runtime.Path.ReadPathes());
            // With outlook.db3 gone from the configured data folder, the provider creates it at
            // start, which the last test relies on. File.Delete does nothing when the file is
            // absent.
            File.Delete(Path.Combine(Siemens.OptiClient.Runtime.Path.DataPath, "outlook.db3"));
        }

        public void Dispose()
        {
            if (m_provider != null)
            {
                // Stopping comes before destroying the provider, so its services no longer use the
                // database when the plugin manager releases it.
                m_provider.Stopp();
                PluginManager.ProviderPlugins.DestroyProvider(m_provider);
            }
            // Releases pooled SQLite connections that may still hold the database files open, so
            // the recursive delete that follows can remove them.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(m_sFolder, true);
        }

        private static string Rot47(string s)
        {
            // Shifts each printable ASCII character from '!' to '~' (94 characters) by 47 within
            // that range and leaves every other character as it is, so applying it twice gives
            // back the input. For example, '!' (offset 0) becomes offset 47, which is 'P', and '+'
            // (offset 10) becomes offset 57, which is 'Z'.
            return new string(s.Select(c => c >= '!' && c <= '~' ? (char)('!' + (c - '!' + 47) % 94) : c).ToArray());
        }

        /// <summary>
        /// A contact database as the sync tool writes it: lower-case names, the contact as XML
        /// with URL-encoded values, every value rot47-coded when hashed.
        /// </summary>
        private string CreateDatabase(bool bHashed, params string[][] contacts)
        {
            string sFile = Path.Combine(m_sFolder, "contacts.db3");
            // Every searchable value and the XML go through this, so a hashed database holds only
            // coded text. The uid is never coded.
            Func<string, string> store = s => bHashed ? Rot47(s) : s;
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sFile, true))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // The columns have no declared types, which SQLite accepts. contacts.uid and
                    // settings.key are unique, so a repeated id in the contacts would fail the
                    // insert.
                    command.CommandText = "create table contacts (firstname, lastname, fullname, uid unique, xml); create table numbers (number, uid); create table settings (key unique, value)";
                    command.ExecuteNonQuery();
                    command.CommandText = "insert into settings values ('IsHashed', @v)";
                    command.Parameters.AddWithValue("@v", bHashed ? "true" : "false");
                    command.ExecuteNonQuery();
                    foreach (string[] c in contacts)
                    {
                        // Each contact array is id, first name, last name, number. The user value
                        // is URL-encoded, so "+49…" is stored as "%2b49…", while the international
                        // value keeps the plain number.
                        string sXml = "<contact><externalid>" + c[0] + "</externalid><firstname>" + c[1] + "</firstname><lastname>" + c[2] + "</lastname>"
                            + "<commaddr><descr>Office</descr><uservalue>" + System.Web.HttpUtility.UrlEncode(c[3]) + "</uservalue><internationalvalue>" + c[3] + "</internationalvalue><format>tel</format><type>10</type></commaddr></contact>";
                        // Clearing is needed because the @v parameter of the settings insert, and
                        // the previous contact's parameters, would otherwise remain on the
                        // command.
                        command.Parameters.Clear();
                        // Both inserts run in one ExecuteNonQuery and share @uid, which links the
                        // number row to its contact.
                        command.CommandText = "insert into contacts values (@first, @last, @full, @uid, @xml); insert into numbers values (@number, @uid)";
                        command.Parameters.AddWithValue("@first", store(c[1].ToLower()));
                        command.Parameters.AddWithValue("@last", store(c[2].ToLower()));
                        // The full name is the first and last name joined by one space, in lower
                        // case, and is coded like the parts when hashed.
                        command.Parameters.AddWithValue("@full", store((c[1] + " " + c[2]).ToLower()));
                        command.Parameters.AddWithValue("@uid", c[0]);
                        command.Parameters.AddWithValue("@xml", store(sXml));
                        command.Parameters.AddWithValue("@number", store(c[3]));
                        command.ExecuteNonQuery();
                    }
                }
            }
            return sFile;
        }

        /// <summary>
        /// The provider as the client creates and starts it, with the database configured.
        /// </summary>
        private SQLiteDirectoryService StartService(string sFile)
        {
            // Loads the plugin type from the provider's own assembly and creates it through the
            // plugin manager, the same path the client takes.
            PluginType type = PluginType.GetTypeFromFile(typeof(SQLiteProvider).Assembly.Location, typeof(SQLiteProvider).FullName);
            SQLiteProviderParameters param = (SQLiteProviderParameters)type.CreateParameter(new XmlFileSerializer(Path.Combine(m_sFolder, "settings.xml")));
            // ExternalSource is the value later used to pick this service out of all services the
            // provider offers. It is also expected back on each found contact.
            param.SQLiteServices.Add(new SQLiteDirectoryServiceParameters { Name = "Contacts", DB_File = sFile, ExternalSource = "SQLite:test", serviceEnabled = true });
            m_provider = (SQLiteProvider)PluginManager.ProviderPlugins.CreateProvider(param, type);
            m_provider.Start();
            // Single throws if no service, or more than one, carries this config id.
            return m_provider.GetServices().Cast<SQLiteDirectoryService>().Single(s => s.ConfigId == "SQLite:test");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SearchByNameReturnsTheContactsOfTheDatabase(bool bHashed)
        {
            SQLiteDirectoryService service = StartService(CreateDatabase(bHashed,
                new[] { "id-1", "John", "Doe", "+498972212345" },
                new[] { "id-2", "Jane", "Doe", "+498972212346" },
                new[] { "id-3", "Max", "Mustermann", "+49301234567" }));

            // The hashed run expects the same contacts, so the service must decode stored values
            // before matching and building contacts.
            IList<Contact> contacts = service.SearchByName("Doe", 10);

            // The results are sorted before comparing because the test does not rely on the order
            // the service returns.
            Assert.Equal(new[] { "Jane Doe", "John Doe" }, contacts.Select(c => c.FirstName + " " + c.Name).OrderBy(s => s).ToArray());
            Contact john = contacts.Single(c => c.FirstName == "John");
            Assert.Equal("id-1", john.ExternalId);
            Assert.Equal("SQLite:test", john.ExternalSource);
            // Number and format come from the contact XML, not from the numbers table.
            Assert.Equal("+498972212345", john.CommAddrs[0].InternationalValue);
            Assert.Equal("tel", john.CommAddrs[0].Format);
        }

        [Fact]
        public void NumberLookupReturnsEveryContactWithTheNumber()
        {
            SQLiteDirectoryService service = StartService(CreateDatabase(false,
                new[] { "id-1", "John", "Doe", "+498912345" },
                new[] { "id-2", "Jane", "Roe", "+497112345" },
                new[] { "id-3", "Max", "Mustermann", "+49301234567" }));

            // The third number holds "12345" in its middle but not at its end. Since only the
            // first two contacts are expected, the lookup must match on the number's ending.
            Assert.Equal(new[] { "id-1", "id-2" }, service.Lookup("12345").Select(c => c.ExternalId).OrderBy(s => s).ToArray());
            Assert.Empty(service.Lookup("+4940999"));
        }

        [Fact]
        public void SearchJoinsTheConditionsAfterACriterionThatAddsNone()
        {
            SQLiteDirectoryService service = StartService(CreateDatabase(false,
                new[] { "id-1", "John", "Doe", "+498912345" },
                new[] { "id-2", "Jane", "Doe", "+497112345" },
                new[] { "id-3", "John", "Mustermann", "+49301234567" }));

            SearchCriterionCollection criteria = new SearchCriterionCollection();
            // A SIP criterion comes first. Only the first contact has both the last name and the
            // first name, so the single match proves the two name conditions are both applied
            // after it.
            criteria.Add(Criterions.SIP, "john.doe@example.com");
            criteria.Add(Criterions.LastName, "doe");
            criteria.Add(Criterions.FirstName, "john");

            Assert.Equal("id-1", service.Search(criteria).Single().ExternalId);
        }

        [Fact]
        public void NormalizingFillsTheNumbersBesideARowWithoutNumber()
        {
            string sFile = CreateDatabase(false, new[] { "id-1", "John", "Doe", "+498912345" });
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sFile, true))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // The new column makes the insert take three values. The added row has no
                    // number, and the test checks that normalizing still fills the other rows.
                    command.CommandText = "alter table numbers add column numberNormalized; insert into numbers values (null, 'id-0', null)";
                    command.ExecuteNonQuery();
                }
            }
            StartService(sFile);
            // The normalize timer is not started by any public path; its tick is run directly.
            typeof(SQLiteProvider).GetField("dbPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m_provider, sFile);
            // The null argument stands for the timer callback's state object.
            typeof(SQLiteProvider).GetMethod("normalizeContacts", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_provider, new object[] { null });

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sFile, true))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand("select numberNormalized from numbers where uid = 'id-1'", connection))
                {
                    // The normalized number is expected in rot47-coded form, even though this
                    // database is not hashed.
                    Assert.Equal(Rot47("+498912345"), command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void DefaultOutlookDatabaseTheProviderCreatesHoldsTheColumnsTheSearchReads()
        {
            // A database with no contacts is enough here; the test works only on the outlook.db3
            // the provider creates beside it.
            StartService(CreateDatabase(false));
            string sOutlook = Path.Combine(Siemens.OptiClient.Runtime.Path.DataPath, "outlook.db3");
            // The path is compared without regard to case because the configured path may differ
            // in case from the one built here.
            SQLiteDirectoryService outlook = m_provider.GetServices().Cast<SQLiteDirectoryService>().Single(s => string.Equals(s.ServiceParameters.DB_File, sOutlook, StringComparison.OrdinalIgnoreCase));
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sOutlook, true))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // The insert names the title, location and mail columns, so it fails unless
                    // the provider's created schema has them.
                    command.CommandText = "insert into settings values ('IsHashed', 'false'); insert into contacts (firstname, lastname, uid, title, location, mail, xml) values ('john', 'doe', 'o-1', 'engineer', 'munich', 'john.doe@example.com', '<contact><externalid>o-1</externalid></contact>')";
                    command.ExecuteNonQuery();
                }
            }
            // As the service's change timer does once the sync tool filled the database.
            outlook.ServiceParameters.LoadDataFromDB();

            foreach (Criterions eCriterion in new[] { Criterions.JobTitle, Criterions.OfficeRoom, Criterions.Email })
            {
                SearchCriterionCollection criteria = new SearchCriterionCollection();
                // Each value is a prefix or the whole of the stored field: "engin" for the title,
                // the mail's part before the @ sign, and the full location.
                criteria.Add(eCriterion, eCriterion == Criterions.Email ? "john.doe" : eCriterion == Criterions.JobTitle ? "engin" : "munich");
                Assert.Equal("o-1", outlook.Search(criteria).Single().ExternalId);
            }
        }
    }
}
