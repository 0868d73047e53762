/*
 * Tests the phone controls against the real notification and connection managers. Each test builds
 * a PhoneFixture for the providers and a shown form holding a SearchOrDialView, and clears all
 * notifications both before and after the test because NotificationManager is static. The
 * missed-call tests drive PhoneCall objects through sequences of states and read the missed-call
 * toasters back. The popup tests open the transfer popup through the view's button or build a
 * handover popup. They type into its search box with PhoneFixture.Type and check what the call's
 * TransferTo command or the directory list received.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.PhoneControls.Notifications;
using Xunit;

namespace Siemens.OptiClient.PhoneControls.Tests
{
    /// <summary>
    /// Calls in the client: unanswered incoming calls in the notification centre, and the
    /// transfer and handover popups of a call.
    /// </summary>
    public class CallTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor, so the providers exist before the view is
        /// added and shown.
        /// </summary>
        private readonly PhoneFixture m_fixture = new PhoneFixture();
        private readonly Form m_form = new Form();
        private readonly SearchOrDialView m_view = new SearchOrDialView();

        public CallTests()
        {
            NotificationManager.ClearAll();
            m_form.Controls.Add(m_view);
            m_form.Show();
        }

        public void Dispose()
        {
            NotificationManager.ClearAll();
            m_form.Dispose();
            // The form is disposed with the view inside it before the fixture destroys the phone
            // provider.
            m_fixture.Dispose();
        }

        /// <summary>
        /// Recomputed on each read, keeping only the missed-call panels among the registered
        /// toasters.
        /// </summary>
        private static MissedCallNotificationPanel[] MissedCalls
        {
            get { return NotificationManager.MissedNotificationToasters.OfType<MissedCallNotificationPanel>().ToArray(); }
        }

        [Fact]
        public void AnIncomingCallThatEndsUnansweredIsAMissedCall()
        {
            // Announcing, then cleared without ever being connected: the call is expected to count
            // as missed.
            PhoneCall missed = new PhoneCall("I", "+49894711", "Jane Roe");
            ConnectionManager.Add(missed);
            missed.Set(ConnectionState.Announcing, AudioConnection.AudioConnectionState.Idle);
            missed.Clear();

            // As a SIP call: ringing, disconnected, its audio stopped, then removed.
            PhoneCall sipMissed = new PhoneCall("I", "4000", "");
            ConnectionManager.Add(sipMissed);
            sipMissed.Set(ConnectionState.Free, AudioConnection.AudioConnectionState.Idle);
            sipMissed.Set(ConnectionState.Disconnected, AudioConnection.AudioConnectionState.Idle);
            sipMissed.Set(ConnectionState.Disconnected, AudioConnection.AudioConnectionState.Stopped);
            sipMissed.Clear();

            PhoneCall answered = new PhoneCall("I", "+49894712", "John Doe");
            ConnectionManager.Add(answered);
            // As an HFA call: connected before its audio runs, its audio stopped before it ends.
            answered.Set(ConnectionState.TerminalConnected, AudioConnection.AudioConnectionState.Idle);
            answered.Set(ConnectionState.TerminalConnected, AudioConnection.AudioConnectionState.Conserved);
            answered.Set(ConnectionState.Releasing, AudioConnection.AudioConnectionState.Idle);
            answered.Clear();

            // An outgoing call cleared without a connection must not show up as missed.
            PhoneCall outgoing = new PhoneCall("O", "+49894713", "");
            ConnectionManager.Add(outgoing);
            outgoing.Clear();

            // Only the announced call and the SIP call are missed; the addresses are sorted so
            // that registration order does not matter.
            Assert.Equal(new[] { "+49894711", "4000" }, MissedCalls.Select(p => p.contact.Address).OrderBy(a => a).ToArray());
            // Text1 of the panel carries the caller's name from the remote endpoint.
            Assert.Equal("Jane Roe", MissedCalls.Single(p => p.contact.Address == "+49894711").Text1);
        }

        /// <summary>
        /// The panel key, the contact and the record are numbered by i, and the time string is
        /// minute i of one fixed hour, so a larger i means a later call.
        /// </summary>
        private static MissedCallNotificationPanel NewMissedCall(int i)
        {
            Contact contact = new Contact { Name = "Caller " + i, Address = "0815" + i };
            return new MissedCallNotificationPanel("missed-" + i, "Missed call", Point.Empty, null, Point.Empty, Size.Empty,
                contact.Name, Point.Empty, contact.Address, Point.Empty, new DateTime(2026, 1, 1, 10, i, 0).ToString(), contact, "", "record-" + i);
        }

        [Fact]
        public void AtTheCapTheOldestMissedCallMakesRoomForTheNewOne()
        {
            // Registered out of order; the cap is 5 without a MaxMissedCalls setting.
            foreach (int i in new[] { 3, 1, 4, 2, 5, 6 })
                NotificationManager.RegisterToast("missed-" + i, NewMissedCall(i));

            // Six panels meet a cap of five: the panel for i = 1 has the earliest time and is
            // dropped, even though it was registered second.
            Assert.Equal(new[] { "missed-2", "missed-3", "missed-4", "missed-5", "missed-6" }, MissedCalls.Select(p => p.NotificationKey).OrderBy(k => k).ToArray());

            // The summary of the call history takes the time of the call that was dropped for it.
            NotificationPanelWithLink history = new NotificationPanelWithLink("callhistory", "Call history", Point.Empty, null, Point.Empty, Size.Empty,
                "More missed calls", Point.Empty, "", Point.Empty, DateTime.Now.ToString(), "calls");
            NotificationManager.RegisterToast("callhistory", history);
            // Registering the history summary takes one more slot, so only four missed calls
            // remain and the oldest remaining one, key missed-2, is removed.
            Assert.Equal(4, MissedCalls.Length);
            // The summary's time is overwritten with the time of missed-2, minute 2, rather than
            // keeping the time it was created with.
            Assert.Equal(new DateTime(2026, 1, 1, 10, 2, 0).ToString(), history.DateTime);
        }

        private TransferFusion OpenTransfer(PhoneCall call)
        {
            // The state is set before Add, so the view first sees the call already connected with
            // conserved audio.
            call.Set(ConnectionState.TerminalConnected, AudioConnection.AudioConnectionState.Conserved);
            ConnectionManager.Add(call);
            // Pumps the UI for up to 10 s, because the button only appears once the view has
            // processed the new connection.
            Assert.True(PhoneFixture.Pump(() => PhoneFixture.Find<Button>(m_view).Any(b => b.Visible && b.Text == "Transfer...")));
            PhoneFixture.Find<Button>(m_view).Single(b => b.Text == "Transfer...").PerformClick();
            // Single throws unless exactly one transfer popup is open.
            TransferFusion transfer = Application.OpenForms.OfType<TransferFusion>().Single();
            return transfer;
        }

        [Fact]
        public void TheTransferPopupOfACallHandsTheTypedNumberToItsTransferCommand()
        {
            PhoneCall call = new PhoneCall("I", "+49894711", "Jane Roe");
            try
            {
                TransferFusion transfer = OpenTransfer(call);

                // The surrounding spaces are typed on purpose; Enter submits the number.
                PhoneFixture.Type(transfer, "SearchText", " 089 7229 ", Keys.Enter);

                // The destination reaches the command's first parameter trimmed of its spaces.
                Assert.Equal(new[] { "089 7229" }, call.Transferred.ToArray());
                // The popup closes itself after handing off the number.
                Assert.True(transfer.IsDisposed);
            }
            finally
            {
                // Clearing in finally keeps the call from staying in ConnectionManager when an
                // assertion fails.
                call.Clear();
            }
        }

        [Fact]
        public void TheHandoverPopupListsTheDirectorysContactsForTheSearchedName()
        {
            PhoneCall call = new PhoneCall("I", "+49894711", "Jane Roe");
            // The directory returns both contacts for any name search, whatever the typed text is.
            m_fixture.Phone.Directory.Found.Add(new Contact { FirstName = "Olga", LastName = "Lind" });
            m_fixture.Phone.Directory.Found.Add(new Contact { FirstName = "Ben", LastName = "Cramer" });
            using (HandoverFusion handover = new HandoverFusion(call, call.TransferTo))
            {
                // The form does not hold its search bar, so the bar is taken from its field.
                Control searchTop = (Control)typeof(HandoverFusion).GetField("SearchTop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handover);
                PhoneFixture.Type(searchTop, "SearchText", "lind", Keys.Enter);

                // The contact added second is listed first, so the popup orders the results itself
                // rather than keeping the directory's order.
                Assert.Equal(new[] { "Ben Cramer", "Olga Lind" }, PhoneFixture.Find<UserContact>(handover).Select(c => c.ContactInfo.FirstName + " " + c.ContactInfo.LastName).ToArray());
            }
        }
    }
}
