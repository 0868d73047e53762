/*
 * Runs the address-book directory provider against a names.nsf copied next to a generated
 * notes.ini in a temp folder, through the same plug-in loading path as the other provider tests.
 * Book builds one address-book configuration from a name, a name view and an enabled flag. Start
 * adds the books to the provider parameters, points the provider at the test's ini file, starts it
 * and returns its services as directory services. Dispose stops and destroys the started provider
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;

namespace Siemens.OptiClient.NotesDirectory.Tests
{
    public class NotesDirectoryServiceTests : IDisposable
    {
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "c1-notes-" + Guid.NewGuid().ToString("N"));
        private NotesDirectoryProvider m_provider;

        public NotesDirectoryServiceTests()
        {
            System.IO.Directory.CreateDirectory(Path.Combine(m_sFolder, "data"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "names.nsf"), Path.Combine(m_sFolder, "data", "names.nsf"));
            // The ini points Directory at the data folder that holds the copied names.nsf; Start
            // makes the provider read this file instead of a default one.
            File.WriteAllText(Path.Combine(m_sFolder, "notes.ini"), "[Notes]\nDirectory=data\nMailServer=Mail01/Example\n");
        }

        public void Dispose()
        {
            if (m_provider != null)
            {
                m_provider.Stopp();
                PluginManager.ProviderPlugins.DestroyProvider(m_provider);
            }
            System.IO.Directory.Delete(m_sFolder, true);
        }

        private static paramNotesDirectory Book(string sName, string sNameView, bool bEnabled)
        {
            paramNotesDirectory book = new paramNotesDirectory(true);
            book.ConfigurationName = sName;
            book.DatabaseName = "names.nsf";
            book.ViewNameNameResolution = sNameView;
            // Every book uses the same number view; only the name view varies between tests, and
            // the missing-view test names one that is absent.
            book.ViewAliasNumberResolution = "($Numbers)";
            book.serviceEnabled = bEnabled;
            return book;
        }

        /// <summary>
        /// The provider as the client creates and starts it, on the test's notes.ini.
        /// </summary>
        private List<DirectoryService.DirectoryService> Start(params paramNotesDirectory[] books)
        {
            PluginType type = PluginType.GetTypeFromFile(typeof(NotesDirectoryProvider).Assembly.Location, typeof(NotesDirectoryProvider).FullName);
            NotesDirectoryParameters param = (NotesDirectoryParameters)type.CreateParameter(new XmlFileSerializer(Path.Combine(m_sFolder, "settings.xml")));
            // Both settings together send the provider to the test ini; they are set before
            // CreateProvider so they apply when it starts.
            param.UseCustomNotesIniPath = true;
            param.NotesIniPath = Path.Combine(m_sFolder, "notes.ini");
            foreach (paramNotesDirectory book in books)
            {
                param.NotesServices.Add(book);
            }
            m_provider = (NotesDirectoryProvider)PluginManager.ProviderPlugins.CreateProvider(param, type);
            m_provider.Start();
            // The Cast throws if any service is not a DirectoryService.
            return m_provider.GetServices().Cast<DirectoryService.DirectoryService>().ToList();
        }

        [Fact]
        public void SearchByNameReturnsTheEntriesOfTheAddressBookWithTheDefaultMapping()
        {
            DirectoryService.DirectoryService service = Start(Book("Company", "People", true)).Single();

            IList<Contact> contacts = service.SearchByName("Doe", 10);

            Assert.Equal(new[] { "Jane", "John" }, contacts.Select(c => c.FirstName).OrderBy(s => s).ToArray());
            // The panel keys its rows by ExternalId: the two Does need ids of their own.
            Assert.Equal(2, contacts.Select(c => c.ExternalId).Where(s => !string.IsNullOrEmpty(s)).Distinct().Count());
            Contact john = contacts.Single(c => c.FirstName == "John");
            Assert.Equal("Doe", john.Name);
            Assert.Equal("Example Corp", john.Company);
            Assert.Equal("Hofmannstr. 51", john.Address);
            Assert.Equal("81379", john.ZipCode);
            Assert.Equal("Munich", john.City);
            // ExternalSource is the configuration name with an LN- prefix, the same value the
            // disabled-book test sees as ConfigId.
            Assert.Equal("LN-Company", john.ExternalSource);
            Assert.Equal("john.doe@example.com", john.CommAddrs.Single(a => a.Format == CommAddr.PredefinedFormats.Mail).InternationalValue);
            Assert.Equal("+498972212345", john.CommAddrs.Single(a => a.Format == CommAddr.PredefinedFormats.PhoneNumber).UserValue);
        }

        [Fact]
        public void SearchWithAnEmptyNameIsNotRun()
        {
            DirectoryService.DirectoryService service = Start(Book("Company", "People", true)).Single();
            SearchCriterionCollection empty = new SearchCriterionCollection();
            empty.Add(Criterions.Name, "");
            SearchCriterionCollection prefix = new SearchCriterionCollection();
            prefix.Add(Criterions.Name, "Mu");

            // An empty name value yields no results instead of matching every entry, while the
            // prefix Mu matches a single entry by surname.
            Assert.Empty(service.Search(empty));
            Assert.Equal("Mustermann", service.Search(prefix).Single().Name);
        }

        [Fact]
        public void DisabledAddressBookIsNotSearched()
        {
            List<DirectoryService.DirectoryService> services = Start(Book("Company", "People", true), Book("Old", "People", false));

            // Only the enabled book gets a service, while GetDirectoryServiceInfos still lists
            // both configured books in order with their flags.
            Assert.Equal(new[] { "LN-Company" }, services.Select(s => s.ConfigId).ToArray());
            Assert.Equal(new[] { true, false }, ((NotesDirectoryParameters)m_provider.Parameter).GetDirectoryServiceInfos().Select(i => i.Enabled).ToArray());
        }

        [Fact]
        public void MissingViewIsReportedAndFindsNothing()
        {
            // Staff is not a view in the copied database, so the service is created but finds
            // nothing.
            DirectoryService.DirectoryService service = Start(Book("Company", "Staff", true)).Single();

            Assert.Empty(service.SearchByName("Doe", 10));
            // The failure is recorded in the shared ComponentInfoManager.Errors with both the
            // configuration name and the view name in its text; Contains tolerates errors left
            // there by other tests.
            Assert.Contains(ComponentInfoManager.Errors, e => e.AdditionalText.Contains("Company") && e.AdditionalText.Contains("Staff"));
        }
    }
}
