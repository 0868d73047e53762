/*
 * Provides a fake device plug-in for tests. TestDeviceProvider fills the managers of actions,
 * states, forwards and lines with test items, wraps those same managers in one TestDeviceService
 * and hands that service out from GetServices. Each test item reacts to its own Invoked event:
 * forwards and states flip Checked, actions count their invocations and lines switch between Idle
 * and Seizure. TestForwards carries out add and delete requests at once on itself.
 * TestAudioConnection and TestConnection start in Dialing, with a tel endpoint for the given
 * number.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Device.Tests
{
    /// <summary>
    /// A forward the switch turns on or off each time it is invoked.
    /// </summary>
    public class TestForward : DeviceService.Forwards.Forward
    {
        /// <summary>
        /// The display text joins mode and destination, so ("Unconditional", "200") gives
        /// "Unconditional to 200".
        /// </summary>
        public TestForward(string sMode, string sDestination) : base(sMode, sDestination, sMode + " to " + sDestination, "")
        {
            // Every Invoked event flips Checked, so two invocations bring the forward back to
            // where it started.
            Invoked += delegate { Checked = !Checked; };
        }
    }

    public class TestForwards : DeviceService.Forwards.Manager
    {
        public TestForwards() : base("Forwards")
        {
            // Registers "Unconditional" as the single mode that tests can request forwards for.
            AddMode("Unconditional", "always");
        }

        /// <summary>
        /// Grants the request at once by adding a TestForward built from the mode and the id.
        /// </summary>
        public override void AddRequest(string sMode, string sId, string sUserText)
        {
            Add(new TestForward(sMode, sId));
        }

        /// <summary>
        /// The forward is removed as soon as deletion is requested.
        /// </summary>
        public override void DeleteRequest(DeviceService.Forwards.Forward forward)
        {
            Remove(forward);
        }
    }

    /// <summary>
    /// An action that counts its invocations; a state that toggles.
    /// </summary>
    public class TestAction : DeviceService.Actions.Action
    {
        /// <summary>
        /// Incremented once per Invoked event, so tests read the number of invocations directly
        /// from this field.
        /// </summary>
        public int Invocations;

        public TestAction(string sId) : base(sId, sId + " text", sId + " tip")
        {
            Invoked += delegate { Invocations++; };
        }
    }

    public class TestState : DeviceService.States.State
    {
        /// <summary>
        /// The state is built with no command parameters.
        /// </summary>
        public TestState(string sId) : base(sId, sId + " text", sId + " tip", new CommandParam[0])
        {
            Invoked += delegate { Checked = !Checked; };
        }
    }

    public class TestActions : DeviceService.Actions.Manager
    {
        public TestActions() : base("Actions") { }
    }

    public class TestStates : DeviceService.States.Manager
    {
        public TestStates() : base("States") { }
    }

    /// <summary>
    /// A line that is seized when invoked and freed when invoked again.
    /// </summary>
    public class TestLine : Line
    {
        public TestLine(string sId, int iOrder) : base(sId, iOrder, "Line " + sId, "Line " + sId, false)
        {
            // Toggles the line: Idle goes to Seizure, and any other state, Seizure included, goes
            // back to Idle.
            Invoked += delegate { SetLineState(LineState == LineStates.Idle ? LineStates.Seizure : LineStates.Idle); };
        }

        /// <summary>
        /// Lets tests attach a connection to the line through the base Add.
        /// </summary>
        public void AddConnection(Base.Connection connection)
        {
            Add(connection);
        }
    }

    public class TestLines : DeviceService.Lines.Manager
    {
        public TestLines() : base("Lines") { }

        /// <summary>
        /// Lets tests switch the manager's Available flag from outside.
        /// </summary>
        public void SetAvailable(bool bAvailable)
        {
            Available = bAvailable;
        }
    }

    /// <summary>
    /// A dialing call of the line, audio or not.
    /// </summary>
    public class TestAudioConnection : Audio.AudioConnection
    {
        /// <summary>
        /// The connection starts in Dialing, with the number as the remote tel endpoint.
        /// </summary>
        public TestAudioConnection(string sNumber) : base(System.DateTime.UtcNow, Modes.None, "L", "Line")
        {
            State = Base.ConnectionState.Dialing;
            ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", sNumber, "", "", ""));
        }
    }

    public class TestConnection : Base.Connection
    {
        /// <summary>
        /// Like TestAudioConnection, but with the Video media type.
        /// </summary>
        public TestConnection(string sNumber) : base(Base.MediaTypes.Video)
        {
            State = Base.ConnectionState.Dialing;
            ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", sNumber, "", "", ""));
        }
    }

    public class TestDeviceService : DeviceService.DeviceService
    {
        /// <summary>
        /// The plugin is cast to Provider, so passing any other plugin throws InvalidCastException;
        /// the last three base arguments are null.
        /// </summary>
        public TestDeviceService(Plugin plugin, TestStates states, TestActions actions, TestForwards forwards, TestLines lines)
            : base((Provider)plugin, states, actions, forwards, lines, null, null, null)
        {
        }
    }

    /// <summary>
    /// A phone with a forward mode, the actions A1 and A2, the state S1 and the lines 10 and 20.
    /// </summary>
    [PluginDescription("Test device")]
    [Serialization.Parameter(typeof(Serialization.Parameter))]
    public class TestDeviceProvider : Provider
    {
        /// <summary>
        /// The service is given these same manager objects, so a test that changes an item through
        /// these fields changes what the service exposes.
        /// </summary>
        public readonly TestForwards Forwards = new TestForwards();
        public readonly TestActions Actions = new TestActions();
        public readonly TestStates States = new TestStates();
        public readonly TestLines Lines = new TestLines();
        public TestDeviceService Service;

        /// <summary>
        /// The items are added before the service is built, and IsConnected is set last, once
        /// everything exists.
        /// </summary>
        public TestDeviceProvider(Serialization.Parameter param) : base(param)
        {
            Actions.Add(new TestAction("A1"));
            Actions.Add(new TestAction("A2"));
            States.Add(new TestState("S1"));
            Lines.Add(new TestLine("10", 1));
            Lines.Add(new TestLine("20", 2));
            Service = new TestDeviceService(this, States, Actions, Forwards, Lines);
            IsConnected = true;
        }

        /// <summary>
        /// Yields the single device service.
        /// </summary>
        public override IEnumerable<Service> GetServices()
        {
            yield return Service;
        }
    }
}
