/*
 * Checks two pieces of the serialization layer. First, a Parameter subclass keeps its attributed
 * Dictionary and List properties through Write to an XML file and Read into a fresh object.
 * Second, an OptionControl runs HideControls for its CurrentSwitch once its form is shown.
 * DirectoryParameters and SwitchOptionControl are small subclasses for these checks, and the
 * second records what HideControls saw.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Xunit;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;

namespace Siemens.OptiClient.Serialization.Tests
{
    /// <summary>
    /// Both properties lack a setter and hand out the collections created with the object.
    /// </summary>
    public class DirectoryParameters : Parameter
    {
        private readonly Dictionary<string> m_columns = new Dictionary<string>();
        private readonly List<string> m_servers = new List<string>();

        /// <summary>
        /// Columns is stored for user and profile settings under the explicit name columns. Servers
        /// is stored only as roaming data and gives no name.
        /// </summary>
        [Serialize(StorageRelevancy.UserSettings | StorageRelevancy.ProfileSettings, "columns")]
        public Dictionary<string> Columns
        {
            get { return m_columns; }
        }

        [Serialize(StorageRelevancy.RoamingData)]
        public List<string> Servers
        {
            get { return m_servers; }
        }
    }

    public class SwitchOptionControl : OptionControl
    {
        /// <summary>
        /// HideControls overwrites this with CurrentSwitch, so finding SL here shows the call
        /// happened.
        /// </summary>
        public OptionSwitch HiddenFor = (OptionSwitch)(-1);

        protected override void HideControls()
        {
            HiddenFor = CurrentSwitch;
            // labelWarning is inherited. It is made visible only for SL, and WarningShown reads it
            // back.
            labelWarning.Visible = CurrentSwitch == OptionSwitch.SL;
        }

        public bool WarningShown
        {
            get { return labelWarning.Visible; }
        }
    }

    public class SerializationTests
    {
        [Fact]
        public void ParameterKeepsItsDictionaryAndListThroughTheSerializer()
        {
            // A GUID-named temp file keeps runs apart, and the finally block removes it even when
            // an assertion fails.
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "f3-serialization-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                DirectoryParameters written = new DirectoryParameters { Name = "ldap", Serializer = new XmlFileSerializer(sFile) };
                written.Columns["firstname"] = "givenName";
                // Setting the same key twice must leave only the last value, gn, as the read-back
                // checks.
                written.Columns["firstname"] = "gn";
                written.Columns.Add("surname", "sn");
                written.Servers.Add("ldap1");
                written.Servers.Add("ldap2");
                written.Write();

                // A second object on the same file and Name can only get its values by reading the
                // file.
                DirectoryParameters read = new DirectoryParameters { Name = "ldap", Serializer = new XmlFileSerializer(sFile) };
                read.Read();
                Assert.True(read.Columns.Contains("surname"));
                Assert.Equal("gn", read.Columns["firstname"]);
                // Sorting the keys keeps the check independent of the order the dictionary returns
                // them in.
                Assert.Equal(new[] { "firstname", "surname" }, System.Linq.Enumerable.OrderBy(read.Columns.Keys, k => k));
                // The list keeps its order ldap1, ldap2 through the file.
                Assert.Equal(new[] { "ldap1", "ldap2" }, read.Servers.Items);
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup also works if Write
                // never created it.
                File.Delete(sFile);
            }
        }

        [Fact]
        public void OptionPageHidesItsControlsForTheSwitchWhenLoaded()
        {
            using (Form form = new Form())
            {
                // CurrentSwitch is set before the page is added and shown, so HideControls sees
                // SL.
                SwitchOptionControl page = new SwitchOptionControl { CurrentSwitch = OptionSwitch.SL };
                form.Controls.Add(page);
                form.Show();
                // Checked right after Show, so HideControls is expected to have run while the form
                // was being shown.
                Assert.Equal(OptionSwitch.SL, page.HiddenFor);
                Assert.True(page.WarningShown);
            }
        }
    }
}
