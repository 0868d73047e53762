using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using UserProfileServer;

namespace Siemens.OptiClient.PhoneControls.Tests
{
    /// <summary>
    /// A phone line that notes the numbers it is asked to dial.
    /// </summary>
    public class DialService : ConnectionService
    {
        public readonly List<string> Destinations = new List<string>();

        public DialService(Plugin plugin) : base(plugin, true, MediaTypes.Audio, "Connection.Audio", "Dial") { }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            return new ResultArgs(true);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            lock (Destinations)
                Destinations.Add(uriDestination.Address);
            return new ResultArgs(true);
        }
    }

    /// <summary>
    /// A directory that is connected and finds nobody, unless a test puts contacts into Found for
    /// a search by name.
    /// </summary>
    public class EmptyDirectoryService : Siemens.OptiClient.DirectoryService.DirectoryService
    {
        public readonly List<Contact> Found = new List<Contact>();

        public EmptyDirectoryService(Plugin plugin) : base(plugin, "EmptyDirectory", "Empty", true) { }

        public override IList<Contact> SearchByName(string sName, int iMaxResults, bool bOnlyFirstDirectory)
        {
            return new List<Contact>(Found);
        }

        public override Contact[] Search(Contact contactFilter)
        {
            return new Contact[0];
        }

        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory)
        {
            return new List<Contact>();
        }
    }

    [PluginDescription("Phone provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class PhoneProvider : Provider
    {
        public readonly DialService Dial;
        public readonly EmptyDirectoryService Directory;

        public PhoneProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
        {
            Dial = new DialService(this);
            Directory = new EmptyDirectoryService(this);
            IsConnected = true;
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return Dial;
            yield return Directory;
        }
    }

    /// <summary>
    /// A call of the phone line; its transfer command takes the destination as first parameter.
    /// </summary>
    public class PhoneCall : AudioConnection
    {
        public readonly ConnectionCommand TransferTo = new ConnectionCommand("TransferTo", 0, "Transfer to", "", new[] { new CommandParam("Destination", "Destination") });
        public readonly List<string> Transferred = new List<string>();

        public PhoneCall(string sDirection, string sNumber, string sName)
            : base(DateTime.UtcNow, Modes.None, "L1", "Line 1")
        {
            Direction = sDirection;
            ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", sNumber, "", "", sName));
            TransferTo.Invoked += delegate { Transferred.Add(TransferTo.Params[0].Value); };
            AddCommand(TransferTo);
        }

        public void Set(ConnectionState eState, AudioConnectionState eAudioState)
        {
            AudioState = eAudioState;
            State = eState;
        }
    }

    /// <summary>
    /// The providers of the client: the phone line with a directory, and the user profile.
    /// </summary>
    public sealed class PhoneFixture : IDisposable
    {
        private readonly string m_sFile = System.IO.Path.GetTempFileName();
        public readonly PhoneProvider Phone;
        /// <summary>
        /// The user profile lives as long as the process, as in the client: the phone controls
        /// keep the first profile service they find.
        /// </summary>
        private static UserProfileProvider s_profile;

        public PhoneFixture()
        {
            Phone = (PhoneProvider)Create(typeof(PhoneProvider));
            if (s_profile == null)
            {
                s_profile = (UserProfileProvider)Create(typeof(UserProfileProvider));
                s_profile.Start();
            }
        }

        private Provider Create(Type type)
        {
            PluginType pluginType = PluginType.GetTypeFromFile(type.Assembly.Location, type.FullName);
            return PluginManager.ProviderPlugins.CreateProvider(pluginType.CreateParameter(new XmlFileSerializer(m_sFile)), pluginType);
        }

        /// <summary>
        /// The user's profile (permissions) on the UC server.
        /// </summary>
        public UserProfileParameters Profile
        {
            get { return (UserProfileParameters)s_profile.Parameter; }
        }

        public void Dispose()
        {
            PluginManager.ProviderPlugins.DestroyProvider(Phone);
            System.IO.File.Delete(m_sFile);
        }

        /// <summary>
        /// Runs the user interface until the condition holds or 10 s passed.
        /// </summary>
        public static bool Pump(Func<bool> condition)
        {
            for (int i = 0; i < 400; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(25);
            }
            return false;
        }

        /// <summary>
        /// Types the text into the named text box of the control and presses the key, as the user
        /// does.
        /// </summary>
        public static void Type(Control parent, string sName, string sText, Keys eKey)
        {
            TextBox box = (TextBox)parent.Controls.Find(sName, true).Single();
            box.Focus();
            box.Text = sText;
            if (eKey != Keys.None)
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(eKey) });
        }

        /// <summary>
        /// The controls of the given type below the control.
        /// </summary>
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T t in Find<T>(child))
                    yield return t;
            }
        }
    }
}
