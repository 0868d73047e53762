/*
 * Runs a real SIP service provider with two lines registered at its own registrar and drives calls
 * between them. The tests check call states, offered commands, device features, dial plan
 * handling, failure reporting and teardown. Calls are collected from the CallAdded event and then
 * found again by line and direction through polling helpers. Every test calls Register or
 * Initialize itself, and the xUnit Dispose tears the provider down afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Communication;
using Siemens.Communication.Messaging;
using Siemens.Communication.SipServiceProvider;
using Siemens.Communication.SipServiceProvider.Parameters;
using Xunit;
using Line = Siemens.Communication.Line;
using SipLineParameter = Siemens.Communication.SipServiceProvider.Parameters.Line;

namespace Siemens.Communication.Tests
{
    public class ServiceProviderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh provider and a
        /// fresh list of added calls.
        /// </summary>
        private ServiceProvider _provider = new ServiceProvider();
        private List<Call> _added = new List<Call>();

        public ServiceProviderTests()
        {
            // The handler is subscribed before any registration, so every call is recorded,
            // incoming ones included. It takes a lock because CallOn reads the list from the test
            // thread while handlers add to it.
            _provider.CallManager.CallAdded += (s, e) => { lock (_added) _added.Add(e.Call); };
        }

        /// <summary>
        /// xUnit runs this after each test, so every test ends with its provider uninitialised.
        /// </summary>
        public void Dispose()
        {
            _provider.UnInitialize();
        }

        /// <summary>
        /// Lines 100 (primary) and 200 (secondary) registered at the provider's own registrar.
        /// </summary>
        private void Register(Action<SipServiceProviderParameters> configure = null)
        {
            SipServiceProviderParameters parameters = new SipServiceProviderParameters();
            parameters.Lines.Add(new SipLineParameter { User = "100", DisplayName = "Alice" });
            parameters.Lines.Add(new SipLineParameter { User = "200", Type = LineType.Secondary, LineModes = LineModes.None });
            // Configure runs after both lines are added and before Parameters is assigned. This
            // lets a test change the dial plan, the enabled states or the actions before
            // Initialize reads them.
            if (configure != null)
                configure(parameters);
            _provider.Parameters = parameters;
            _provider.Initialize();
            _provider.Register();
            // Register returns before the outcome is known, so the helper polls until the state
            // reads Registered.
            WaitFor(() => _provider.State == ServiceProviderState.Registered);
        }

        /// <summary>
        /// Polls the condition every 20 ms and fails the test with "timed out" once 10 seconds have
        /// passed.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The call (the index-th of them) that was added for the line and direction.
        /// </summary>
        private Call CallOn(string lineId, Direction direction, int index = 0)
        {
            Call call = null;
            // ElementAtOrDefault returns null until index+1 matching calls exist. For example,
            // index 1 on line "200" Incoming waits for the second incoming call. Ended calls stay
            // in the list, so they still count toward the index.
            WaitFor(() => { lock (_added) return (call = _added.Where(c => c.Line.Id == lineId && c.Direction == direction).ElementAtOrDefault(index)) != null; });
            return call;
        }

        private static string Ids(Call call)
        {
            // Produces, for example, "Clear,Hold,TransferTo". A call with no commands yields an
            // empty string.
            return string.Join(",", call.Commands.Select(c => c.Id));
        }

        [Fact]
        public void OutgoingCallRunsThroughItsStatesOfferingEachStatesCommands()
        {
            Register();
            List<string> seen = new List<string>();
            // Each entry pairs the new state with the commands offered in that state, which is the
            // sequence asserted at the end of the test.
            _provider.CallManager.CallStateChanged += (s, e) => { lock (seen) seen.Add(e.Call.State + ":" + Ids(e.Call)); };
            Line line = _provider.LineManager["100"];

            Assert.True(line.MakeCall("+49 89 7007", MediaTypes.Audio));
            // Single expects exactly one call to exist as soon as MakeCall returns true.
            Call call = _provider.CallManager.Calls.Single();
            WaitFor(() => call.State == CallState.Connected);
            Assert.Equal(LineConditions.Connected, line.Conditions);
            call.CommandCollection["Hold"].Invoke();
            WaitFor(() => call.State == CallState.Held);
            // While held, the only media stream is set to Send.
            Assert.Equal(MediaDirections.Send, call.MediaHandler.Single().MediaDirections);
            call.CommandCollection["Retrieve"].Invoke();
            WaitFor(() => call.State == CallState.Connected);
            // In Connected the default command clears the call, which is why the reason below is
            // LocalCleared.
            call.DefaultCommand.Invoke();
            WaitFor(() => _provider.CallManager.Calls.Length == 0);

            // WaitRelease and Disconnected offer no commands at all.
            Assert.Equal(new[] { "WaitOutgoing:Clear", "WaitRingback:Clear", "Connected:Clear,Hold,TransferTo", "Held:Retrieve,Clear",
                "Connected:Clear,Hold,TransferTo", "WaitRelease:", "Disconnected:" }, seen);
            Assert.Equal(DisconnectReason.LocalCleared, call.DisconnectReason);
            Assert.Equal(LineConditions.Idle, line.Conditions);
        }

        [Fact]
        public void CallToARegisteredUserRingsThereAndFollowsTheOtherSide()
        {
            Register();
            // Dialling the other registered line gives two calls in the same provider: an outgoing
            // one on "100" and an incoming one on "200".
            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            Call incoming = CallOn("200", Direction.Incoming);
            Call outgoing = CallOn("100", Direction.Outgoing);
            WaitFor(() => incoming.State == CallState.Alerting && outgoing.State == CallState.WaitRingback);
            Assert.Equal("Accept,Reject", Ids(incoming));
            // The callee sees the caller's user part "100" as the remote party.
            Assert.Equal("100", incoming.RemoteUri.User);

            // The incoming call's default command accepts it, and both sides reach Connected.
            incoming.DefaultCommand.Invoke();
            WaitFor(() => incoming.State == CallState.Connected && outgoing.State == CallState.Connected);
            outgoing.CommandCollection["Hold"].Invoke();
            // Hold on the caller shows on the callee as RemotelyOnHold, with the callee's media
            // set to Receive only.
            WaitFor(() => incoming.State == CallState.RemotelyOnHold);
            Assert.Equal(MediaDirections.Receive, incoming.MediaHandler.Single().MediaDirections);
            outgoing.CommandCollection["Clear"].Invoke();
            WaitFor(() => _provider.CallManager.Calls.Length == 0);
            Assert.Equal(DisconnectReason.RemoteCleared, incoming.DisconnectReason);
        }

        [Fact]
        public void RejectedCallEndsRejectedAtTheCaller()
        {
            Register();
            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            Call incoming = CallOn("200", Direction.Incoming);
            Call outgoing = CallOn("100", Direction.Outgoing);
            WaitFor(() => incoming.State == CallState.Alerting);

            // Rejecting on the callee ends the caller's call with the reason Rejected.
            incoming.CommandCollection["Reject"].Invoke();
            WaitFor(() => _provider.CallManager.Calls.Length == 0);
            Assert.Equal(DisconnectReason.Rejected, outgoing.DisconnectReason);
        }

        [Fact]
        public void ForwardAddedRedirectsCallsAndShowsOnTheLinesUntilRemoved()
        {
            Register();
            List<DeviceFeature> added = new List<DeviceFeature>(), removed = new List<DeviceFeature>();
            _provider.DeviceFeatureManager.FeatureAdded += (s, e) => added.Add(e.Feature);
            _provider.DeviceFeatureManager.FeatureRemoved += (s, e) => removed.Add(e.Feature);
            DeviceForward forward = new DeviceForward(DeviceForward.Modes.Unconditional, "300");
            Line line = _provider.LineManager["200"];

            // Adding the feature alone does not switch it on. Invoke sets Checked and turns on the
            // line's ForwardState, and Conditions then combines the Idle and Forwarded flags.
            _provider.DeviceFeatureManager.Add(forward);
            Assert.False(line.ForwardState);
            forward.Invoke();
            Assert.True(forward.Checked);
            Assert.True(line.ForwardState);
            Assert.Equal(LineConditions.Idle | LineConditions.Forwarded, line.Conditions);

            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            Call outgoing = CallOn("100", Direction.Outgoing);
            WaitFor(() => outgoing.State == CallState.Connected);
            // The caller still connects, yet line "200" never gets an incoming call.
            Assert.DoesNotContain(_provider.CallManager.Calls, c => c.Direction == Direction.Incoming);

            // The feature is removed through the instance the manager returns for its Id.
            // FeatureAdded and FeatureRemoved each fire exactly once, and the indexer returns null
            // afterwards.
            _provider.DeviceFeatureManager.Remove(_provider.DeviceFeatureManager[forward.Id]);
            Assert.False(line.ForwardState);
            Assert.Equal(new[] { forward }, added);
            Assert.Equal(new[] { forward }, removed);
            Assert.Null(_provider.DeviceFeatureManager[forward.Id]);
        }

        [Fact]
        public void DoNotDisturbSwitchedOnRefusesCallsBusy()
        {
            // DoNotDisturb is added to EnabledStates before registration. The feature is then
            // looked up under the id "DoNotDisturb" and switched on with Invoke.
            Register(p => p.EnabledStates.Add(DeviceState.Features.DoNotDisturb));
            DeviceFeature doNotDisturb = _provider.DeviceFeatureManager["DoNotDisturb"];
            doNotDisturb.Invoke();
            Assert.True(doNotDisturb.Checked);

            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            Call outgoing = CallOn("100", Direction.Outgoing);
            WaitFor(() => _provider.CallManager.Calls.Length == 0);
            // With DoNotDisturb on, the caller's call ends with the reason Busy.
            Assert.Equal(DisconnectReason.Busy, outgoing.DisconnectReason);
        }

        [Fact]
        public void AutoAcceptNextCallAnswersOnlyTheNextCall()
        {
            Register();
            // The first incoming call connects without any command being invoked.
            _provider.AutoAcceptNextCall();
            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            Call first = CallOn("200", Direction.Incoming);
            WaitFor(() => first.State == CallState.Connected);
            CallOn("100", Direction.Outgoing).DefaultCommand.Invoke();
            WaitFor(() => _provider.CallManager.Calls.Length == 0);

            _provider.LineManager["100"].MakeCall("200", MediaTypes.Audio);
            // Index 1 is needed because the first incoming call on "200" is still in the list of
            // added calls. After 300 ms the second call is still Alerting, which shows the
            // auto-accept was used up by the first call.
            Call second = CallOn("200", Direction.Incoming, 1);
            Thread.Sleep(300);
            Assert.Equal(CallState.Alerting, second.State);
        }

        [Fact]
        public void InternationalNumbersAreDialledThroughTheDialPlan()
        {
            Register(p =>
            {
                // With the dial plan on, "+49 (0)89 200" is in the provider's own country and
                // area, so line "200" receives it. CallOn times out if it does not.
                p.Dialplan.Enabled = true;
                p.Dialplan.CountryCode = "49";
                p.Dialplan.AreaCode = "89";
                p.Dialplan.PrefixLongDistance = "0";
                p.Dialplan.PrefixInternational = "00";
            });
            _provider.LineManager["100"].MakeCall("+49 (0)89 200", MediaTypes.Audio);
            // The outgoing call keeps the text as dialled in its destination, not the translated
            // digits.
            Assert.Equal("+49 (0)89 200", CallOn("100", Direction.Outgoing).DestinationUri.Local);
            CallOn("200", Direction.Incoming);
        }

        [Fact]
        public void GroupPickupDialsItsCodeAndReportsTheCallTaken()
        {
            // The pickup action with code "*8" appears as the device feature "GroupPickup". Its
            // Accepted event reports the call that picked up.
            Register(p => p.Actions.Add(new GroupPickup("*8")));
            ActionGroupPickup pickup = (ActionGroupPickup)_provider.DeviceFeatureManager["GroupPickup"];
            Call accepted = null;
            pickup.Accepted += (s, e) => accepted = e.Call;

            pickup.Invoke();
            WaitFor(() => accepted != null);
            Assert.Equal("*8", accepted.DestinationUri.Local);
            // The reported call dialled "*8" and is marked with the reason PickUp.
            Assert.Equal(CallReason.PickUp, accepted.Reason);
        }

        [Fact]
        public void RegisteringWithoutLinesFailsWithAnError()
        {
            // Messenger is static, so the handler is removed in finally. Otherwise later tests
            // would keep adding to this list.
            List<Message> posted = new List<Message>();
            EventHandler<MessageEventArgs> handler = (s, e) => posted.Add(e.Message);
            Messenger.MessagePosted += handler;
            try
            {
                _provider.Initialize();
                // No parameters and no lines are set. Initialize alone still reaches Connected,
                // and Register then moves the provider to Failed.
                Assert.Equal(ServiceProviderState.Connected, _provider.State);
                _provider.Register();
            }
            finally
            {
                Messenger.MessagePosted -= handler;
            }
            Assert.Equal(ServiceProviderState.Failed, _provider.State);
            // The state text mirrors the error text, and exactly one Error message is posted.
            Assert.Equal(_provider.Error.Text, _provider.StateText);
            Assert.Equal(MessageType.Error, posted.Single().Type);
        }

        [Fact]
        public void UnInitializeEndsCallsAndLeavesTheProviderManager()
        {
            Register();
            // After registration the provider appears in the static ServiceProviderManager list.
            Assert.Contains(_provider, ServiceProviderManager.ServiceProvider);
            _provider.LineManager["100"].MakeCall("700", MediaTypes.Audio);
            Call call = CallOn("100", Direction.Outgoing);

            // UnInitialize disconnects the running call, empties the call and line lists, and
            // removes the provider from the manager list.
            _provider.UnInitialize();
            Assert.Equal(ServiceProviderState.Uninitialized, _provider.State);
            Assert.Equal(CallState.Disconnected, call.State);
            Assert.Empty(_provider.CallManager.Calls);
            Assert.Empty(_provider.LineManager.Lines);
            Assert.DoesNotContain(_provider, ServiceProviderManager.ServiceProvider);
        }
    }
}
