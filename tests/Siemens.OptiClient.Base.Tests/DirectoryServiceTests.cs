/*
 * Tests the directory search base class through MemoryDirectoryService, a subclass that keeps two
 * directories in memory. The base class chooses the directories a search visits, builds the
 * SearchCriteria and merges the results. The subclass answers one directory per SearchOnDirectory
 * call and logs each call in Searched as config id, operation and criterion numbers, so the tests
 * can check which directories were asked and with which criteria. SearchMilliseconds delays each
 * answer, which lets the asynchronous test run past the abort timeout.
 */
using System.Collections.Generic;
using System.Threading;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Xunit;

namespace Siemens.OptiClient.Base.Tests
{
    /// <summary>
    /// Two directories in memory; a contact matches a term when its field starts with it.
    /// </summary>
    public class MemoryDirectoryService : DirectoryService.DirectoryService
    {
        /// <summary>
        /// One line per SearchOnDirectory call, with the criteria written as their integer values
        /// joined by commas.
        /// </summary>
        public readonly List<string> Searched = new List<string>();
        public readonly Dictionary<string, List<Contact>> Entries = new Dictionary<string, List<Contact>>();
        /// <summary>
        /// The sleep before each directory answer; it is 0 until a test sets it.
        /// </summary>
        public int SearchMilliseconds;

        public MemoryDirectoryService() : base(null, "MemoryDirectoryService", "Memory", true)
        {
            // The config ids "dir-a" and "dir-b" are also the keys of Entries, looked up in
            // SearchOnDirectory.
            AddDirectory("dir-a", "A");
            AddDirectory("dir-b", "B");
            Entries["dir-a"] = new List<Contact> { New("John", "Doe", "Sales", "+498911"), New("Jane", "Doe", "Support", "+498912") };
            Entries["dir-b"] = new List<Contact> { New("Joe", "Doe", "Sales", "+498921") };
        }

        public override Contact[] Search(Contact contactFilter)
        {
            return new Contact[0];
        }

        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory)
        {
            Searched.Add(directory.ConfigId + " " + searchCriteria.Operation + " " + string.Join(",", new List<Criterions>(searchCriteria.Keys).ConvertAll(c => ((int)c).ToString()).ToArray()));
            Thread.Sleep(SearchMilliseconds);
            return Entries[directory.ConfigId].FindAll(contact =>
            {
                List<bool> matches = new List<bool>();
                foreach (KeyValuePair<Criterions, string> term in searchCriteria)
                {
                    matches.Add(Field(contact, term.Key).StartsWith(term.Value));
                }
                // And needs every term to be a prefix of its field, and Or needs any one. For
                // example, Or over Name and FirstName with "Doe" matches every entry here by Name.
                return searchCriteria.Operation == Operation.And ? matches.TrueForAll(b => b) : matches.Exists(b => b);
            });
        }

        private static string Field(Contact contact, Criterions eCriterion)
        {
            switch (eCriterion)
            {
                case Criterions.Name: return contact.Name;
                case Criterions.FirstName: return contact.FirstName;
                case Criterions.Department: return contact.Department;
                // The phone number is matched against the first address's international value,
                // such as "+498921".
                case Criterions.PhoneNumber: return contact.CommAddrs[0].InternationalValue;
                // Any other criterion compares against "", which StartsWith matches only for an
                // empty term.
                default: return "";
            }
        }

        private static Contact New(string sFirstName, string sName, string sDepartment, string sNumber)
        {
            Contact contact = new Contact { FirstName = sFirstName, Name = sName, Department = sDepartment };
            contact.AddCommAddr(new CommAddr(-1, -1, "Phone", sNumber, sNumber, "tel"));
            return contact;
        }
    }

    public class DirectoryServiceTests
    {
        /// <summary>
        /// Builds the same comma-joined integer form that SearchOnDirectory writes into Searched.
        /// </summary>
        private static string Key(params Criterions[] criterions)
        {
            return string.Join(",", System.Array.ConvertAll(criterions, c => ((int)c).ToString()));
        }

        [Fact]
        public void NamesOfTheSameFieldAreOneCriterion()
        {
            Assert.Equal(Criterions.Name, Criterions.LastName);
            Assert.Equal(Criterions.Zip, Criterions.ZIP);
            Assert.Equal(Criterions.Zip, Criterions.ZipCode);
            Assert.Equal(Criterions.Email, Criterions.Mail);
            Assert.Equal(Criterions.Email, Criterions.Email1);
            Assert.Equal(Criterions.Street, Criterions.PostalAddress);
            Assert.Equal(Criterions.Company, Criterions.CompanyName);
            Assert.Equal(Criterions.OfficePhone, Criterions.Telephone);
            Assert.NotEqual(Criterions.OfficePhone, Criterions.OfficeFax);

            // A mapping written with one name is read with the other.
            Dictionary<Criterions, string> mapping = new Dictionary<Criterions, string> { { Criterions.LastName, "LastName" }, { Criterions.ZIP, "OfficeZip" } };
            // Intersecting with Displayable keeps both mapped criteria, which read back under the
            // names Name and Zip.
            CriterionCollection mapped = CriterionCollection.Displayable.Intersection(new CriterionCollection(mapping));
            Assert.Equal(new[] { Criterions.Name, Criterions.Zip }, new List<Criterions>(mapped).ToArray());
            Assert.Equal(ColumnNames.GetColumnName(Criterions.LastName), ColumnNames.GetColumnName(Criterions.Name));
        }

        [Fact]
        public void SearchesRunOverTheDirectoriesUpToTheLimit()
        {
            MemoryDirectoryService service = new MemoryDirectoryService();
            // Until IsLicensed is set, a search returns nothing and no directory is asked.
            Assert.Empty(service.SearchByName("Doe", 10, false));
            Assert.Empty(service.Searched);

            service.IsLicensed = true;
            // SearchByName searches Name or FirstName in both directories in turn, so dir-a's
            // results come before dir-b's.
            Assert.Equal(new[] { "John", "Jane", "Joe" }, new List<Contact>(service.SearchByName("Doe", 10, false)).ConvertAll(c => c.FirstName));
            Assert.Equal(new[] { "dir-a Or " + Key(Criterions.Name, Criterions.FirstName), "dir-b Or " + Key(Criterions.Name, Criterions.FirstName) }, service.Searched);

            service.Searched.Clear();
            // With true as third argument only dir-a is asked, which gives its two entries.
            Assert.Equal(2, service.SearchByName("Doe", 10, true).Count);
            // With a limit of 1, dir-a's single Sales match is enough and dir-b isn't asked.
            Assert.Single(service.SearchByDepartment("Sales", 1, false));
            Assert.Equal(new[] { "dir-a Or " + Key(Criterions.Name, Criterions.FirstName), "dir-a And " + Key(Criterions.Department) }, service.Searched);

            service.Searched.Clear();
            // Lookup ANDs the phone number criterion in every directory; only dir-b's Joe matches.
            Assert.Equal("Joe", service.Lookup("+498921")[0].FirstName);
            Assert.Equal(new[] { "dir-a And " + Key(Criterions.PhoneNumber), "dir-b And " + Key(Criterions.PhoneNumber) }, service.Searched);
        }

        [Fact]
        public void AsynchronousSearchReportsItsResultOrItsAbort()
        {
            MemoryDirectoryService service = new MemoryDirectoryService();
            List<SearchResultEventArgs> results = new List<SearchResultEventArgs>();
            AutoResetEvent done = new AutoResetEvent(false);
            // SearchCompleted is raised on another thread, so results are locked and the test
            // waits on done.
            service.SearchCompleted += (s, e) => { lock (results) results.Add(e); done.Set(); };
            SearchCriteria criteria = new SearchCriteria(Operation.And);
            criteria.Add(Criterions.LastName, "Doe");
            criteria.Add(Criterions.FirstName, "Ja");

            // The last argument is the search id, handed back in the result's SearchId.
            service.Search(new SearchFilter(Operation.And, criteria), service.Directories[0], 7);
            Assert.True(done.WaitOne(5000));
            Assert.Equal(7, results[0].SearchId);
            Assert.False(results[0].IsThreadAbort);
            Assert.False(results[0].IsPending);
            Assert.Equal("Jane", results[0].Contacts[0].FirstName);

            // With a 100 ms abort timeout and a 3 s search, the result arrives within the 2 s
            // wait, flagged as aborted and holding no contacts.
            service.ThreadAbortTimeout = 100;
            service.SearchMilliseconds = 3000;
            service.Search(new SearchFilter(Operation.And, criteria), service.Directories[1], 8);
            Assert.True(done.WaitOne(2000));
            Assert.Equal(8, results[1].SearchId);
            Assert.True(results[1].IsThreadAbort);
            Assert.Empty(results[1].Contacts);
        }
    }
}
