/*
 * Takes a provider through the whole life of a found plug-in: found through a registry folder,
 * parameters read from XML, created, started, stopped, destroyed, and parameters written back. The
 * constructor adds a LocalMachine registry value that points the plug-in search at this assembly's
 * folder, so the tests need write access to that key. Dispose removes the value and the settings
 * file. StartCount counts the starts and shows whether the write-back happened.
 */
using System;
using System.IO;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Serialization;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using Xunit;

namespace Siemens.OptiClient.Plugins.Tests
{
    /// <summary>
    /// Only the properties marked for user settings are stored. Name comes from the base class, and
    /// the test sets it to the provider's full type name before each write or read.
    /// </summary>
    public class TestProviderParameters : Siemens.OptiClient.Serialization.Parameter
    {
        [Serialize(StorageRelevancy.UserSettings)]
        public string Server { get; set; } = "";

        [Serialize(StorageRelevancy.UserSettings)]
        public int StartCount { get; set; }
    }

    [PluginDescription("Test provider", "A provider the plug-in search finds in the test DLL")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(TestProviderParameters))]
    public class TestProvider : Provider
    {
        private readonly TestProviderParameters m_param;

        public TestProvider(TestProviderParameters param) : base(param)
        {
            m_param = param;
        }

        public override void Start()
        {
            // Counted before the base start, so a stored count of 2 becomes 3 after one start.
            m_param.StartCount++;
            base.Start();
        }
    }

    public class PluginLifecycleTests : IDisposable
    {
        private const string LoadingKey = "PluginPath4Loading";
        /// <summary>
        /// A value name of its own, so Dispose deletes only the value this instance added.
        /// </summary>
        private readonly string m_sValueName = "F3Test" + Guid.NewGuid().ToString("N");
        private readonly string m_sSettingsFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "f3-plugins-" + Guid.NewGuid().ToString("N") + ".xml");

        public PluginLifecycleTests()
        {
            // CreateSubKey opens the key if it exists and creates it otherwise.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Siemens.OptiClient.Runtime.Registry.RegistryPath + "\\" + LoadingKey))
            {
                key.SetValue(m_sValueName, System.IO.Path.GetDirectoryName(typeof(TestProvider).Assembly.Location));
            }
        }

        public void Dispose()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Siemens.OptiClient.Runtime.Registry.RegistryPath + "\\" + LoadingKey, true))
            {
                // The false argument means no exception is thrown if the value is already gone.
                key.DeleteValue(m_sValueName, false);
            }
            File.Delete(m_sSettingsFile);
        }

        [Fact]
        public void FoundPluginIsCreatedWithItsStoredParametersAndWritesThemBackWhenDestroyed()
        {
            // Written first, so the parameters created below have something to read.
            TestProviderParameters stored = new TestProviderParameters { Name = typeof(TestProvider).FullName, Server = "pbx.example", StartCount = 2 };
            new XmlFileSerializer(m_sSettingsFile).Write(stored);

            // Array.Find returns null when the search found no such type, and the NotNull check
            // catches that.
            PluginType type = Array.Find(PluginManager.GetDefaultLoadingPlugins(), t => t.FullTypeName == typeof(TestProvider).FullName);
            Assert.NotNull(type);
            Assert.True(type.IsDefaultLoaded);

            TestProviderParameters param = (TestProviderParameters)type.CreateParameter(new XmlFileSerializer(m_sSettingsFile));
            Assert.Equal("pbx.example", param.Server);

            Provider provider = PluginManager.ProviderPlugins.CreateProvider(param, type);
            Assert.IsType<TestProvider>(provider);
            Assert.Same(param, provider.Parameter);
            provider.Start();
            Assert.True(provider.IsStarted);
            provider.Stopp();
            Assert.False(provider.IsStarted);
            // The test expects destroying the provider to write the parameters back, so the reread
            // finds count 3 and the server unchanged.
            PluginManager.ProviderPlugins.DestroyProvider(provider);

            TestProviderParameters reread = new TestProviderParameters { Name = typeof(TestProvider).FullName };
            new XmlFileSerializer(m_sSettingsFile).Read(reread);
            Assert.Equal(3, reread.StartCount);
            Assert.Equal("pbx.example", reread.Server);
        }
    }
}
