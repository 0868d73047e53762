/*
 * Tests the workgroup model and a workgroup service. TestProvider gives the service an owning
 * plug-in built on a bare Parameter. TestWorkgroupService makes WorkgroupManager's add and remove
 * reachable, along with Stopp, and overrides the conference and workgroup requests to do nothing,
 * returning false or an empty array where a value is needed. As a result, only local change-set
 * logic and change events are exercised. NewWorkgroup builds a "Team" workgroup with PIN "1234",
 * owned by s_owner, with s_owner and s_anna as participants. The tests compute change sets against
 * it, check argument validation, and watch WorkgroupChanged after updates.
 */
using System;
using System.Threading;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Xunit;

namespace Siemens.OptiClient.WorkgroupService.Tests
{
    [PluginDescription("Workgroup test provider")]
    public class TestProvider : Provider
    {
        /// <summary>
        /// Exists only to give the service an owner; it hands a default Parameter to the base
        /// provider.
        /// </summary>
        public TestProvider() : base(new Siemens.OptiClient.Serialization.Parameter()) { }
    }

    /// <summary>
    /// A workgroup service whose workgroups are those added here; it starts no conferences.
    /// </summary>
    public class TestWorkgroupService : WorkgroupService
    {
        public TestWorkgroupService() : base(new TestProvider(), "Workgroups", "Workgroups") { }
        /// <summary>
        /// Registering with WorkgroupManager under this service is what lets its updates raise this
        /// service's WorkgroupChanged and lets GetByName find it, as the last test checks.
        /// </summary>
        public void Add(Workgroup workgroup) { WorkgroupManager.AddWorkgroup(this, workgroup); }
        public void Remove(Workgroup workgroup) { WorkgroupManager.RemoveWorkgroup(this, workgroup); }
        /// <summary>
        /// Makes the base class's Stopp callable from the test under the name Stop.
        /// </summary>
        public void Stop() { Stopp(); }
        public override void StartConferenceFromCollab(int collabId) { }
        public override void StartVoiceConference(CollabMemberInfo[] collabMembInfo) { }
        public override void StartVoiceConference(string ContactExternalIdList) { }
        public override void StartConference(string workGroupId, int mediaMode, string starterMemberId) { }
        public override void JoinWorkgroupConference(string workGroupId, string joinMemberId) { }
        public override void StartWebConferenceFromCollab(int collabID, bool haveReceivedTheVoiceConf) { }
        public override void CreateWorkGroup(Workgroup workGrp) { }
        public override void UpdateWorkgroup(Workgroup workgroup, WorkgroupProperties updatedWorkgroupProps) { }
        public override bool UpdateWorkgroupMember(Workgroup workgroup, WorkgroupParticipant participant) { return false; }
        public override void DeleteWorkGroup(string externalId) { }
        public override string[] GetFreeONSNumbers() { return new string[0]; }
    }

    public class WorkgroupTests
    {
        /// <summary>
        /// The owner is a signed-in admin; s_anna is a plain member; s_guest is an external call-in
        /// participant with an empty mail address and is not among NewWorkgroup's participants,
        /// which the validation test relies on.
        /// </summary>
        private static readonly WorkgroupParticipant s_owner = new WorkgroupParticipant("me", WorkgroupParticipant.MEMBERTYPE_BUDDY_LIST, "Me", "+49891000", "me@example.com", WorkgroupParticipant.MEMBERROLE_ADMIN, WorkgroupParticipant.MEMBERPREF_CALLOUT, WorkgroupParticipant.MEMBERSTAT_SIGNIN);
        private static readonly WorkgroupParticipant s_anna = new WorkgroupParticipant("anna", WorkgroupParticipant.MEMBERTYPE_BUDDY_LIST, "Anna", "+49891001", "anna@example.com", WorkgroupParticipant.MEMBERROLE_MEMBER, WorkgroupParticipant.MEMBERPREF_CALLOUT, WorkgroupParticipant.MEMBERSTAT_SIGNIN);
        private static readonly WorkgroupParticipant s_guest = new WorkgroupParticipant("guest", WorkgroupParticipant.MEMBERTYPE_EXTERNAL, "Guest", "+49891002", "", WorkgroupParticipant.MEMBERROLE_EXTERNAL, WorkgroupParticipant.MEMBERPREF_CALLIN, WorkgroupParticipant.MEMBERSTAT_SIGNOUT);

        /// <summary>
        /// Each call builds a fresh workgroup so tests share no state; the owner is also listed
        /// among the participants.
        /// </summary>
        private static Workgroup NewWorkgroup()
        {
            WorkgroupProperties properties = new WorkgroupProperties();
            properties.Name = "Team";
            properties.PIN = "1234";
            properties.Owner = s_owner;
            properties.Participants = new WorkgroupParticipant[] { s_owner, s_anna };
            return new Workgroup(properties);
        }

        [Fact]
        public void ChangeSetHoldsOnlyTheValuesThatDifferAndTheInitialConferenceParticipants()
        {
            Workgroup workgroup = NewWorkgroup();
            WorkgroupProperties changes = new WorkgroupProperties();
            // The name equals the current "Team", so the change set leaves NameSet false, while
            // the PIN differs and sets PINSet.
            changes.Name = "Team";
            changes.PIN = "9876";
            changes.Participants = new WorkgroupParticipant[] { s_owner, s_anna, s_guest };
            changes.InitialConferenceParticipants = new WorkgroupParticipant[] { s_anna };

            WorkgroupProperties changeSet = workgroup.GetChanges(changes);

            Assert.False(changeSet.NameSet);
            Assert.True(changeSet.PINSet);
            // The change set carries the whole new list of three participants, not only the added
            // one.
            Assert.Equal(3, changeSet.Participants.Length);
            Assert.True(changeSet.InitialConferenceParticipantsSet);
            // Of the three listed participants only s_guest is new, and both originals remain, so
            // nothing is removed.
            Assert.Equal(new WorkgroupParticipant[] { s_guest }, workgroup.GetAddedParticipants(changes.Participants));
            Assert.Empty(workgroup.GetRemovedParticipants(changes.Participants));

            // Applying the same changes to the workgroup itself stores the new PIN and the initial
            // conference participants.
            workgroup.Update(this, changes);
            Assert.Equal("9876", workgroup.PIN);
            Assert.Equal(new WorkgroupParticipant[] { s_anna }, workgroup.InitialConferenceParticipants);
        }

        [Fact]
        public void ChangeSetRejectsOwnersAndInitialParticipantsOutsideTheParticipants()
        {
            Workgroup workgroup = NewWorkgroup();
            WorkgroupProperties initial = new WorkgroupProperties();
            // s_guest is not among the workgroup's current participants, so it can't be an initial
            // conference participant.
            initial.InitialConferenceParticipants = new WorkgroupParticipant[] { s_guest };
            Assert.Throws<ArgumentException>(() => workgroup.GetChanges(initial));
            WorkgroupProperties owner = new WorkgroupProperties();
            // An owner who is not a participant is rejected the same way.
            owner.Owner = s_guest;
            Assert.Throws<ArgumentException>(() => workgroup.GetChanges(owner));
            WorkgroupProperties participants = new WorkgroupProperties();
            // A list of only s_anna drops the current owner s_owner, so it is rejected too.
            participants.Participants = new WorkgroupParticipant[] { s_anna };
            Assert.Throws<ArgumentException>(() => workgroup.GetChanges(participants));
        }

        [Fact]
        public void UpdateOfAManagedWorkgroupReachesTheServiceOnlyWhenSomethingChanged()
        {
            TestWorkgroupService service = new TestWorkgroupService();
            Workgroup workgroup = NewWorkgroup();
            int iChanged = 0;
            using (AutoResetEvent changed = new AutoResetEvent(false))
            {
                // The counter uses Interlocked and the handler signals an event, so the test can
                // wait for a handler that runs asynchronously; the handler also checks it is told
                // about this very workgroup.
                service.WorkgroupChanged += delegate(object sender, WorkgroupEventArgs e) { Assert.Same(workgroup, e.Workgroup); Interlocked.Increment(ref iChanged); changed.Set(); };
                service.Add(workgroup);
                try
                {
                    WorkgroupProperties same = new WorkgroupProperties();
                    same.Name = "Team";
                    // The name "Team" matches the current one, so this update should raise
                    // nothing.
                    workgroup.Update(this, same);
                    WorkgroupProperties renamed = new WorkgroupProperties();
                    renamed.Name = "Sales";
                    workgroup.Update(this, renamed);

                    // Waits up to 5 s for the rename's event; the 200 ms pause gives a second,
                    // unwanted event time to arrive before the count must still be 1.
                    Assert.True(changed.WaitOne(5000));
                    Thread.Sleep(200);
                    Assert.Equal(1, iChanged);
                    // The service finds the workgroup under its new name.
                    Assert.Same(workgroup, service.GetByName("Sales"));
                }
                finally
                {
                    // Runs even when an assert fails, so the service stops and no registered
                    // workgroup leaks into later tests.
                    service.Remove(workgroup);
                    service.Stop();
                }
            }
        }
    }
}
