/*
 * Tests the mail connection service of SendmailProvider by putting a shell script named xdg-open
 * first on PATH. The script appends its arguments to opened.txt in a temporary directory made for
 * each test instance. The constructor builds that directory and script, and Dispose restores the
 * saved PATH and deletes the directory. xUnit makes a new instance for each test, so every test
 * gets its own directory. Service picks the provider's one service, whose actions and
 * InitConnection launch the script, and Opened reads back what was launched.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Xunit;

namespace Siemens.OptiClient.Sendmail.Tests
{
    /// <summary>
    /// Runs with a stand-in xdg-open first on PATH that records the address it is given.
    /// </summary>
    public class SendmailTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each instance's directory apart from any other in the temp folder.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "c8-mail-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// PATH as it was before the constructor changes it. Dispose writes it back, which
        /// MissingMailProgramGivesFalse relies on after overwriting PATH.
        /// </summary>
        private readonly string m_sPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string m_sOpened;
        private readonly SendmailProvider m_provider = new SendmailProvider(new SendmailProviderParameters());

        public SendmailTests()
        {
            Directory.CreateDirectory(m_sDir);
            m_sOpened = Path.Combine(m_sDir, "opened.txt");
            string sHandler = Path.Combine(m_sDir, "xdg-open");
            // The script appends all its arguments as one line. The single-quoted path still works
            // with spaces in the temp folder, and each launch adds a line rather than replacing
            // the file.
            File.WriteAllText(sHandler, "#!/bin/sh\necho \"$@\" >> '" + m_sOpened + "'\n");
            // The execute bit is needed for the script to run through PATH. WaitForExit makes
            // chmod finish before any test can launch the script.
            System.Diagnostics.Process.Start("chmod", "+x " + sHandler).WaitForExit();
            // Prepending puts this directory ahead of every other entry, so this xdg-open is found
            // before any installed one.
            Environment.SetEnvironmentVariable("PATH", m_sDir + Path.PathSeparator + m_sPath);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_sPath);
            Directory.Delete(m_sDir, true);
        }

        private SendmailConnectionService Service
        {
            // Single throws unless the provider offers exactly one service, and the cast fails if
            // that service is not a SendmailConnectionService.
            get { return (SendmailConnectionService)m_provider.GetServices().Single(); }
        }

        /// <summary>
        /// Polls at most 100 times at 50 ms, about five seconds, for opened.txt to exist, then
        /// returns one line per launch.
        /// </summary>
        private string[] Opened()
        {
            // The handler runs on its own; give it a moment to write.
            for (int i = 0; i < 100 && !File.Exists(m_sOpened); i++)
                System.Threading.Thread.Sleep(50);
            // An empty array lets Assert.Equal fail with a visible difference instead of a
            // file-not-found exception.
            return File.Exists(m_sOpened) ? File.ReadAllLines(m_sOpened) : new string[0];
        }

        [Fact]
        public void SendActionOfAContactsMailAddressStartsTheMailProgramWithItsMailtoAddress()
        {
            Contact contact = new Contact { FirstName = "John", Name = "Doe" };
            // The tel address is there to show it yields no action. Single below checks that only
            // one action is offered.
            contact.AddCommAddr(new CommAddr(-1, -1, "", "+49897221", "", "tel"));
            contact.AddCommAddr(new CommAddr(-1, -1, "Office", "john.doe@example.com", "", "MAILTO"));

            ConnectionServiceAction action = Service.ConnectionServiceActions(contact).Single();
            Assert.Equal("Senden john.doe@example.com (Office)", action.Text);
            Assert.NotNull(action.Image);
            // The recorded line shows the address reached the program with a mailto: prefix.
            action.Invoke();
            Assert.Equal(new[] { "mailto:john.doe@example.com" }, Opened());
        }

        [Fact]
        public void MailConnectionsGoToTheMailProgramAndOtherMediaNowhere()
        {
            Assert.True(Service.CanInitConnection(MediaTypes.Mail, "jane@example.com"));
            // The same address is accepted for Mail and refused for Audio, so the answer turns on
            // the media type.
            Assert.False(Service.CanInitConnection(MediaTypes.Audio, "jane@example.com"));
            Assert.False(Service.InitConnection(MediaTypes.Audio, "jane@example.com"));
            // A Uri with the sip scheme is refused even for Mail; the result's Successful is
            // false.
            Assert.False(Service.InitConnection(MediaTypes.Mail, new Siemens.Runtime.Uri("jane@example.com", "sip", "")).Successful);

            // Only this one reaches the mail program.
            Assert.True(Service.InitConnection(MediaTypes.MailTo, "jane@example.com"));
            // Each launch appends a line, so a single recorded line proves none of the earlier
            // calls launched anything.
            Assert.Equal(new[] { "mailto:jane@example.com" }, Opened());
        }

        [Fact]
        public void MissingMailProgramGivesFalse()
        {
            // PATH now names only a directory that does not exist. The test expects false, and no
            // exception, from InitConnection.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(m_sDir, "none"));
            Assert.False(Service.InitConnection(MediaTypes.Mail, "jane@example.com"));
        }

        [Fact]
        public void MailAddressEditorTakesOnlyMailAddresses()
        {
            Contact contact = new Contact();
            CommAddrsEditControl editor = (CommAddrsEditControl)Service.CreateCommAddrsControls(contact).Single();
            Assert.Equal("mailto", editor.Format);
            Assert.Equal("E-Mail", editor.Caption);
            // The dialog is built from the editor's own pattern, message, caption and format, so
            // the checks below run the editor's pattern.
            using (CommAddrConnectionServiceDetailsDialog dialog = new CommAddrConnectionServiceDetailsDialog(new ListViewItem(), editor.ValidValueRegExpr, editor.MsgInvalidValue, editor.Caption, editor.Format))
            {
                // Accepted: dots, hyphens and underscores before the @, several domain labels, a
                // bracketed IP address and a four-letter ending.
                foreach (string sValid in new[] { "john@example.com", "john.doe-x_1@mail.example.co.uk", "admin@[192.168.0.1]", "a@b.info" })
                    Assert.True(dialog.IsValidValue(sValid), sValid);
                // Rejected: empty text, a missing part around the @, a domain without a dot, a
                // space, a one-letter ending, the six-letter museum ending and a mailto: prefix.
                foreach (string sInvalid in new[] { "", "john", "john@", "@example.com", "john@example", "john doe@example.com", "john@example.c", "john@example.museum", "mailto:john@example.com" })
                    Assert.False(dialog.IsValidValue(sInvalid), sInvalid);
            }
        }
    }
}
