/*
 * Checks that a CommandBarControl hosted in a shown form turns the commands of a call registered
 * with the static ConnectionManager into buttons, runs them on click and follows later changes to
 * them. DtmfCall is a connected AudioConnection whose one command appends each digit it is invoked
 * with to Sent, and ParkCommand adds a command with two parameters. Each test adds its call to
 * ConnectionManager and removes it in a finally block, so no call stays registered for later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Windows.Controls.BarControl;
using Xunit;

namespace Siemens.OptiClient.Windows.Controls.Tests
{
    /// <summary>
    /// A call offering a DTMF command that notes the digits it sends.
    /// </summary>
    public class DtmfCall : AudioConnection
    {
        /// <summary>
        /// Grows by Params[0].Value on each Invoke, in call order; it starts empty, so the first
        /// test can expect exactly "5#".
        /// </summary>
        public string Sent = "";

        public DtmfCall() : base(DateTime.UtcNow, Modes.None, "1", "Line 1")
        {
            State = ConnectionState.Connected;
            AddCommand(new DtmfCommand(this));
        }

        /// <summary>
        /// The first test relies on this Disconnected state to close the keypad it opened.
        /// </summary>
        public void End() { State = ConnectionState.Disconnected; }

        private class DtmfCommand : ConnectionCommand
        {
            private DtmfCall m_call;

            public DtmfCommand(DtmfCall call) : base("Dtmf", 0, "Dtmf", "Dtmf", new[] { new CommandParam("Digit", "Digit") })
            {
                m_call = call;
                Enabled = true;
            }

            public override Siemens.Runtime.ResultArgs Invoke()
            {
                // Records the digit placed in the first parameter before the base invocation
                // produces the result.
                m_call.Sent += Params[0].Value;
                return base.Invoke();
            }
        }
    }

    /// <summary>
    /// An enabled command with two parameters.
    /// </summary>
    public class ParkCommand : ConnectionCommand
    {
        public ParkCommand() : base("Park", 0, "Park", "Park", new[] { new CommandParam("A", "A"), new CommandParam("B", "B") }) { Enabled = true; }
    }

    public class CommandBarControlTests
    {
        [Fact]
        public void DtmfButtonOpensAKeypadThatSendsDigitsOnTheFocusedCallUntilItEnds()
        {
            // The bar gets one map entry; the test expects exactly one button from it, bound to
            // the call's Dtmf command.
            CommandBarControl bar = new CommandBarControl(new Dictionary<string, string> { { "dtmf", "DTMF" } });
            DtmfCall call = new DtmfCall();
            using (Form form = new Form())
            {
                form.Controls.Add(bar);
                form.Show();
                // The call is added after the form is shown, so this covers a call that arrives
                // once the bar is already loaded.
                ConnectionManager.Add(call);
                try
                {
                    // Pumps pending messages so the bar can react to the new call before its
                    // buttons are looked up.
                    Application.DoEvents();
                    // Single throws on zero or several buttons, so this also asserts the count.
                    BarControlCommandButton button = bar.Controls.OfType<BarControlCommandButton>().Single();
                    Assert.Same(call.CommandManager.GetCommand("Dtmf"), button.Command);

                    ((Forms.Button)button.Controls[0]).PerformClick();
                    // Single also asserts that the click opened exactly one keypad.
                    DtmfInputForm keypad = Application.OpenForms.OfType<DtmfInputForm>().Single();
                    ((System.Windows.Forms.Button)keypad.Controls["button5"]).PerformClick();
                    ((System.Windows.Forms.Button)keypad.Controls["button#"]).PerformClick();
                    Assert.Equal("5#", call.Sent);

                    // The keypad is expected to close once the call ends, after DoEvents lets it
                    // process that.
                    call.End();
                    Application.DoEvents();
                    Assert.Empty(Application.OpenForms.OfType<DtmfInputForm>());
                }
                finally
                {
                    // Runs even when an assertion fails, so the static manager never keeps this
                    // call.
                    ConnectionManager.Remove(call);
                }
            }
        }

        [Fact]
        public void ACallThatExistsWhenTheBarLoadsKeepsItsButtonsUpToDate()
        {
            // Here the call is registered before the bar exists, the opposite order to the first
            // test.
            DtmfCall call = new DtmfCall();
            ConnectionManager.Add(call);
            try
            {
                CommandBarControl bar = new CommandBarControl(new Dictionary<string, string> { { "dtmf", "DTMF" } });
                using (Form form = new Form())
                {
                    form.Controls.Add(bar);
                    form.Show();
                    BarControlCommandButton button = bar.Controls.OfType<BarControlCommandButton>().Single();
                    ConnectionCommand dtmf = (ConnectionCommand)call.CommandManager.GetCommand("Dtmf");
                    Assert.Same(dtmf, button.Command);

                    // Removing the command must clear the existing button's Command, not just
                    // leave a stale reference.
                    call.RemoveCommand(dtmf);
                    Assert.Null(button.Command);
                }
            }
            finally
            {
                ConnectionManager.Remove(call);
            }
        }

        [Fact]
        public void EachParameterOfACommandIsAskedForInAnEmptyInputBox()
        {
            DtmfCall call = new DtmfCall();
            // Adds a second command with parameters A and B next to the call's Dtmf command.
            call.AddCommand(new ParkCommand());
            List<string> shown = new List<string>();
            ConnectionManager.Add(call);
            try
            {
                CommandBarControl bar = new CommandBarControl(new Dictionary<string, string> { { "park", "Park" } });
                using (Form form = new Form())
                using (Timer timer = new Timer { Interval = 50 })
                {
                    form.Controls.Add(bar);
                    form.Show();
                    // Tick runs from the message loop while the click is still being handled, so
                    // input boxes shown during it get answered here.
                    timer.Tick += delegate
                    {
                        // Filtering on DialogResult.None skips boxes already answered but not yet
                        // closed, so each is recorded once; ToList snapshots the list before it
                        // changes.
                        foreach (Form box in Application.OpenForms.OfType<Forms.Inputbox>().Where(b => b.DialogResult == DialogResult.None).ToList())
                        {
                            TextBox text = box.Controls.OfType<TextBox>().Single();
                            // Stores the box's starting text, which the test expects to be empty.
                            shown.Add(text.Text);
                            text.Text = "x";
                            // Setting DialogResult on a modal form closes it with that result.
                            box.DialogResult = DialogResult.OK;
                        }
                    };
                    timer.Start();
                    ((Forms.Button)bar.Controls.OfType<BarControlCommandButton>().Single().Controls[0]).PerformClick();
                }
            }
            finally
            {
                ConnectionManager.Remove(call);
            }
            // Asserted after the form and timer are disposed: one empty string per parameter, A
            // then B.
            Assert.Equal(new[] { "", "" }, shown);
        }
    }
}
