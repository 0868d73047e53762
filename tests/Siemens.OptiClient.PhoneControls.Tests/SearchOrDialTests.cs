/*
 * Tests what the search-or-dial panel shows for typed text and what Enter or the make-call window
 * dials. Each test builds a fresh panel on a shown form, with four contacts added to the shared
 * ContactManager.Contacts. The phone provider from PhoneFixture records every dialled destination.
 * Searches type into tbSearchText, wait out the delayed search, then read the sorted names of the
 * contact tiles. Tests that need the collaboration server or the SQLite directory create and start
 * that provider themselves and destroy it in finally. Dispose removes exactly the contacts this
 * instance added.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SQLite;
using Siemens.PluginModel;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;

namespace Siemens.OptiClient.PhoneControls.Tests
{
    /// <summary>
    /// The client's "search or dial" view with the user's contacts: what the panel shows for a
    /// typed text, and what Enter on a number starts.
    /// </summary>
    public class SearchOrDialTests : IDisposable
    {
        /// <summary>
        /// Its DialService records the destinations that the dialling tests compare against.
        /// </summary>
        private readonly PhoneFixture m_fixture = new PhoneFixture();
        /// <summary>
        /// ContactManager.Contacts is reached statically and outlives the test, so the added
        /// contacts are tracked here for removal in Dispose.
        /// </summary>
        private readonly List<Contact> m_listContacts = new List<Contact>();
        private readonly Form m_form = new Form();
        private readonly SearchOrDialView m_view;

        public SearchOrDialTests()
        {
            // Müller and Mueller feed the umlaut test. "Schmidt (Sales)" feeds the regex test.
            // None of the four numbers contains the digits searched for in the server test.
            Add("c-1", "Anna", "Müller", "+4989722100");
            Add("c-2", "Bernd", "Mueller", "+4989722200");
            Add("c-3", "Carla", "Schmidt (Sales)", "+4989722300");
            Add("c-4", "Dieter", "Weber", "+4930123456");
            m_view = new SearchOrDialView();
            m_view.Dock = DockStyle.Fill;
            m_form.Size = new System.Drawing.Size(320, 700);
            m_form.Controls.Add(m_view);
            // The constructor then pumps until all four contacts appear for empty text, so no test
            // starts before the panel has loaded the directory.
            m_form.Show();
            // The panel takes the contacts once it finds the directory connected.
            Assert.True(PhoneFixture.Pump(() => Shown("").Count == 4));
        }

        public void Dispose()
        {
            m_form.Dispose();
            foreach (Contact contact in m_listContacts)
                ContactManager.Contacts.Remove(contact);
            m_fixture.Dispose();
        }

        private void Add(string sId, string sFirstName, string sLastName, string sNumber)
        {
            Contact contact = new Contact { ExternalId = sId, FirstName = sFirstName, LastName = sLastName };
            // Each contact gets a single business telephone address, with the number as both its
            // values.
            CommAddr commAddr = new CommAddr(-1, -1, "business", sNumber, sNumber, "tel");
            contact.AddCommAddr(commAddr);
            ContactManager.Contacts.Add(contact);
            m_listContacts.Add(contact);
        }

        /// <summary>
        /// The names of the contact tiles the panel shows for the text, once it searched.
        /// </summary>
        private List<string> Shown(string sText)
        {
            // Names are "First Last" sorted with the default string order, so expected arrays are
            // written in that order, e.g. Anna Müller before Bernd Mueller.
            return PhoneFixture.Find<UserContactEx>(m_view).Where(c => c.Parent != null && c.ContactInfo != null)
                .Select(c => c.ContactInfo.FirstName + " " + c.ContactInfo.LastName).OrderBy(s => s).ToList();
        }

        private List<string> Search(string sText)
        {
            // Keys.None only sets the text and raises no key event, so nothing is dialled.
            PhoneFixture.Type(m_view, "tbSearchText", sText, Keys.None);
            // The search runs 500 ms after the last key.
            DateTime end = DateTime.Now.AddSeconds(2);
            // The result of Pump is ignored. It simply keeps the message loop running for 2 s,
            // four times the 500 ms search delay, so the delayed search can fire on the user
            // interface thread.
            PhoneFixture.Pump(() => DateTime.Now > end);
            return Shown(sText);
        }

        /// <summary>
        /// The provider as the client creates it with its parameters; started after the test's
        /// setup.
        /// </summary>
        private static Provider Create(Type type, Func<PluginType, Siemens.OptiClient.Serialization.Parameter> parameter)
        {
            PluginType pluginType = PluginType.GetTypeFromFile(type.Assembly.Location, type.FullName);
            // The callback receives the PluginType and returns the parameter. This lets a test
            // prepare files, such as the Outlook database, before the provider exists.
            return PluginManager.ProviderPlugins.CreateProvider(parameter(pluginType), pluginType);
        }

        private static void Destroy(Provider provider)
        {
            // The provider is stopped before it is destroyed.
            provider.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(provider);
        }

        [Fact]
        public void TheDigitsOfANumberFindTheServersContactWithIt()
        {
            System.IO.File.WriteAllText(System.IO.Path.Combine(Siemens.Runtime.Application.AppPath, "collaboration.xml"),
                "<collaboration user='me@example.com' name='Me' number='+49897221000'><contact id='ben@example.com' name='Ben Cramer' number='+49897221002' status='away'/></collaboration>");
            // The store written just above has Ben as the server's only contact. Searching
            // "7221002", digits inside his +49897221002, must find him and none of the local
            // contacts.
            Provider server = Create(typeof(CollaborationServer.ServerProvider), type => type.CreateParameter(new XmlFileSerializer(System.IO.Path.GetTempFileName())));
            server.Start();
            try
            {
                Assert.Equal(new[] { "Ben Cramer" }, Search("7221002"));
            }
            finally
            {
                Destroy(server);
            }
        }

        [Fact]
        public void AContactOfTheOutlookDatabaseIsFoundByNameAndNumberOnceTheOptionPageWasApplied()
        {
            // As the client at its start: the data folder, where the Outlook database is kept.
            Assert.True(Siemens.OptiClient.Runtime.Path.ReadPathes());
            // Path.ReadPathes must succeed first, since the Outlook database is kept in the data
            // folder it sets up.
            Provider sqlite = Create(typeof(SQLiteProvider), type =>
            {
                SQLiteProviderParameters param = (SQLiteProviderParameters)type.CreateParameter(new XmlFileSerializer(System.IO.Path.GetTempFileName()));
                // The user leaves the options dialog with OK: its SQLite page registers the
                // Outlook database and applies its list.
                param.CreateOptionControls()[0].ApplyChanges();
                // After ApplyChanges the SQLite parameters hold a directory named "Outlook".
                // Single throws if it is missing or duplicated, and its DB_File is the file filled
                // below.
                string sOutlook = param.SQLiteServices.Cast<SQLiteDirectoryServiceParameters>().Single(p => p.Name == "Outlook").DB_File;
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sOutlook, true))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The name columns are lower case while the xml holds "Olga" and "Lind".
                        // The expected "Olga Lind" shows that the tile's name comes from the xml.
                        command.CommandText = "insert or replace into settings values ('IsHashed', 'false'); insert or replace into contacts (firstname, lastname, fullname, uid, xml) values ('olga', 'lind', 'olga lind', 'o-1', @xml); insert or replace into numbers (number, uid) values ('+4989722199', 'o-1')";
                        command.Parameters.AddWithValue("@xml", "<contact><externalid>o-1</externalid><firstname>Olga</firstname><lastname>Lind</lastname></contact>");
                        command.ExecuteNonQuery();
                    }
                }
                return param;
            });
            sqlite.Start();
            try
            {
                Assert.Equal(new[] { "Olga Lind" }, Search("Olga"));
                // The stored number is +4989722199. A search with a space between "89" and
                // "722199" must still find it.
                Assert.Equal(new[] { "Olga Lind" }, Search("89 722199"));
            }
            finally
            {
                Destroy(sqlite);
                // Drops pooled SQLite connections so none stay open on the database files after
                // the test.
                SQLiteConnection.ClearAllPools();
            }
        }

        [Fact]
        public void AnUmlautFindsTheNameWrittenWithAndWithoutIt()
        {
            // The match is one-way: "Mül" also finds "Mueller", but "Mue" does not find "Müller".
            Assert.Equal(new[] { "Anna Müller", "Bernd Mueller" }, Search("Mül"));
            Assert.Equal(new[] { "Bernd Mueller" }, Search("Mue"));
        }

        [Fact]
        public void FirstAndLastNameFindThePersonInEitherOrder()
        {
            Assert.Equal(new[] { "Anna Müller" }, Search("anna mü"));
            // The word order is reversed and case differs, yet the same person is found. A leading
            // comma makes the following word a last name.
            Assert.Equal(new[] { "Dieter Weber" }, Search("weber dieter"));
            // A last name alone after the comma.
            Assert.Equal(new[] { "Dieter Weber" }, Search(", weber"));
        }

        [Fact]
        public void TextWithRegexCharactersIsSearchedAsTyped()
        {
            // As regular expressions, "sales)" has an unbalanced parenthesis and "c++" a nested
            // quantifier. Both must be matched as literal text instead.
            Assert.Equal(new[] { "Carla Schmidt (Sales)" }, Search("sales)"));
            Assert.Empty(Search("c++"));
        }

        [Fact]
        public void TheMakeCallHotKeyOffersTheNumberAndItsCallDialsIt()
        {
            IServiceManager services = Siemens.Platform.PluginModel.GetInstance().ServiceManager;
            using (MainForm mainForm = new MainForm())
            {
                ViewManager viewManager = new ViewManager(mainForm);
                services.AddService(typeof(IViewManager), viewManager);
                try
                {
                    using (SearchOrDialView view = new SearchOrDialView())
                    {
                        // Opens the make-call window for the number. The window is a singleton,
                        // fetched next with getInstance.
                        viewManager.ShowMakeOutgoingCall("0897333");

                        MakeOutgoingCall window = MakeOutgoingCall.getInstance();
                        Assert.True(window.Visible);
                        Label from = (Label)window.Controls.Find("labelOutgoingDevice", true).Single();
                        // A click on the outgoing-device label starts the call. It must dial the
                        // number exactly as given and hide the window.
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(from, new object[] { EventArgs.Empty });

                        Assert.Equal(new[] { "0897333" }, m_fixture.Phone.Dial.Destinations.ToArray());
                        Assert.False(window.Visible);
                    }
                }
                finally
                {
                    services.RemoveService(typeof(IViewManager));
                }
            }
        }

        [Fact]
        public void EnterOnANumberDialsItOnThePhoneLine()
        {
            // Surrounding and inner spaces are typed, then Enter.
            PhoneFixture.Type(m_view, "tbSearchText", " 089 7221 ", Keys.Enter);

            // Spaces are removed before comparing, so only the digits and a single dial are
            // checked, not the exact spacing passed to the line.
            Assert.Equal(new[] { "0897221" }, m_fixture.Phone.Dial.Destinations.Select(d => d.Replace(" ", "")).ToArray());
        }
    }
}
