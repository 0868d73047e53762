/*
 * An xUnit class fixture builds, once for all tests in the class, a test device provider and a
 * DeviceControls plugin from their assemblies through PluginManager, with both using one temporary
 * XML file for their parameters. It starts the plugin and docks its bar and box controls into a
 * shown Form. The tests find controls by name or by walking Descendants, and drive them with
 * PerformClick, ClickButtonSelector or a reflected OnDoubleClick. They then check the provider's
 * forwards, actions, states and lines. Since the fixture is shared, tests that change state put it
 * back: the service swaps are restored in finally blocks, and S1 is invoked again, which clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Device.Features;
using Siemens.OptiClient.Device.Forward;
using Siemens.OptiClient.Device.Lines;
using Siemens.OptiClient.Device.Tools;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.UltraWinToolbars;
using Xunit;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;

namespace Siemens.OptiClient.Device.Tests
{
    /// <summary>
    /// The test device's provider and the device controls started on it in a shown window, once
    /// for all tests (the device's managers register under fixed ids).
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates an empty file. Both serializers use it, and Dispose
        /// deletes it.
        /// </summary>
        private readonly string m_sFile = Path.GetTempFileName();
        public readonly TestDeviceProvider Provider;
        public readonly DeviceControls Plugin;
        public readonly DeviceParameters Param;
        public readonly Form Window = new Form();

        public DeviceFixture()
        {
            PluginType providerType = PluginType.GetTypeFromFile(typeof(TestDeviceProvider).Assembly.Location, typeof(TestDeviceProvider).FullName);
            // The provider is created before the plugin starts. The later tests swap the
            // provider's Service before starting a fresh DeviceControls, and the bars that plugin
            // shows follow the service it finds.
            Provider = (TestDeviceProvider)PluginManager.ProviderPlugins.CreateProvider(providerType.CreateParameter(new XmlFileSerializer(m_sFile)), providerType);
            PluginType type = PluginType.GetTypeFromFile(typeof(DeviceControls).Assembly.Location, typeof(DeviceControls).FullName);
            Param = (DeviceParameters)type.CreateParameter(new XmlFileSerializer(m_sFile));
            // The line box visibility is set on the parameters before the plugin is created from
            // them.
            Param.LinesBoxcontrol.LineBoxControlVisible = true;
            Plugin = (DeviceControls)PluginManager.ControlsPlugins.CreateControlsPlugin(Param, type);
            Plugin.Start();
            // The window is shown first, so controls added afterwards are created and loaded while
            // DoEvents pumps the message queue.
            Window.Show();
            Show(Plugin.BarControls.Cast<Control>().Concat(Plugin.BoxControls.Cast<Control>()).ToArray());
        }

        /// <summary>
        /// Puts the controls into the window, so that they load; bar controls dock left or right
        /// by their alignment, as the main window's bar has them.
        /// </summary>
        public void Show(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                BarControl bar = control as BarControl;
                // A control that is not a bar docks at the top. A bar aligned Right docks right,
                // and any other alignment docks left.
                control.Dock = bar == null ? DockStyle.Top : bar.Alignment == BarControlAlignment.Right ? DockStyle.Right : DockStyle.Left;
                Window.Controls.Add(control);
            }
            Application.DoEvents();
        }

        public T Control<T>(Control parent, string sName) where T : Control
        {
            // Find searches every descendant, and Single throws unless exactly one control has
            // that name under the parent.
            return (T)parent.Controls.Find(sName, true).Single();
        }

        public void Dispose()
        {
            // Stopp is the plugin's stop method. It is also called on the plugins that some tests
            // start for themselves.
            Plugin.Stopp();
            Window.Dispose();
            File.Delete(m_sFile);
        }
    }

    public class DeviceControlsTests : IClassFixture<DeviceFixture>
    {
        private readonly DeviceFixture m_device;

        public DeviceControlsTests(DeviceFixture device)
        {
            m_device = device;
        }

        /// <summary>
        /// The walk is depth-first and recursive, with each parent returned before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandchild in Descendants(child))
                    yield return grandchild;
            }
        }

        private Form PopupWith(string sText)
        {
            // A popup is any other visible open form that contains a control with the text.
            // SingleOrDefault gives null when there is none and throws if two forms match.
            return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f != m_device.Window && f.Visible && Descendants(f).Any(c => c.Text == sText));
        }

        private static void DoubleClick(Control control)
        {
            // OnDoubleClick is protected, so reflection raises the event without any mouse input.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ForwardBarShowsWhetherADeviceForwardIsActiveAndItsButtonSwitchesThemOff()
        {
            ForwardBarControl bar = m_device.Plugin.BarControls.OfType<ForwardBarControl>().Single();
            Forms.Button buttonForward = m_device.Control<Forms.Button>(bar, "buttonForward");
            // AddRequest keys each forward as type:number, which is how the two lookups below find
            // them.
            m_device.Provider.Forwards.AddRequest("Unconditional", "4712", "");
            m_device.Provider.Forwards.AddRequest("unavail", "4713", "");
            DeviceService.Forwards.Forward forward = (DeviceService.Forwards.Forward)m_device.Provider.Forwards["Unconditional:4712"];
            DeviceService.Forwards.Forward unavail = (DeviceService.Forwards.Forward)m_device.Provider.Forwards["unavail:4713"];
            Assert.False(buttonForward.Checked);

            // An active "unavail" forward is no forward of the bar.
            unavail.Invoke();
            Assert.False(buttonForward.Checked);
            forward.Invoke();
            Assert.True(buttonForward.Checked);

            buttonForward.PerformClick();
            Assert.False(forward.Checked);
            Assert.True(unavail.Checked);
            Assert.False(buttonForward.Checked);
        }

        [Fact]
        public void FeaturesPopupListsTheDevicesActionsAndStatesAndInvokesTheChosenOne()
        {
            FeaturesBarControl bar = m_device.Plugin.BarControls.OfType<FeaturesBarControl>().Single();
            Forms.Button buttonDropDown = m_device.Control<Forms.Button>(bar, "buttonDropDown");
            bar.ClickButtonSelector();
            Form popup = PopupWith("A1 text");
            // The button texts are sorted before they are compared, so the order of the popup's
            // buttons does not matter.
            Assert.Equal(new[] { "A1 text", "A2 text", "S1 text" }, Descendants(popup).OfType<Forms.Button>().Select(b => b.Text).OrderBy(t => t));

            // Clicking A2 invokes A2 once, leaves A1 untouched and hides the popup.
            Descendants(popup).OfType<Forms.Button>().Single(b => b.Text == "A2 text").PerformClick();
            Assert.Equal(1, ((TestAction)m_device.Provider.Actions["A2"]).Invocations);
            Assert.Equal(0, ((TestAction)m_device.Provider.Actions["A1"]).Invocations);
            Assert.False(popup.Visible);

            // A checked state shows on the drop-down button.
            bar.ClickButtonSelector();
            Descendants(popup).OfType<Forms.Button>().Single(b => b.Text == "S1 text").PerformClick();
            Assert.True(m_device.Provider.States["S1"].Checked);
            Assert.True(buttonDropDown.Checked);
            m_device.Provider.States["S1"].Invoke();
            Assert.False(buttonDropDown.Checked);
        }

        [Fact]
        public void RibbonFeaturesMenuListsTheDevicesActionsAndAClickInvokesOne()
        {
            UltraToolbarsManager manager = new UltraToolbarsManager();
            // Adding the ribbon group to a new toolbars manager registers the features menu under
            // its type's full name. Its tools are listed in the order A1, A2, S1, without sorting.
            manager.Ribbon.AddTab("Phone").Groups.Add(new DeviceActionsRibbonGroup());
            PopupMenuTool menu = (PopupMenuTool)manager.Tools["Siemens.OptiClient.Device.Tools.FeaturesPopupMenuTool"];
            Assert.Equal(new[] { "A1 text", "A2 text", "S1 text" }, menu.Tools.Cast<CommandButtonTool>().Select(t => t.SharedProps.Caption));

            CommandButtonTool toolA1 = menu.Tools.Cast<CommandButtonTool>().First();
            // Checking an action's tool invokes the action once, and the tool's check is then
            // taken back. A state's tool stays checked and marks the whole menu as checked.
            toolA1.Checked = true;
            Assert.Equal(1, ((TestAction)m_device.Provider.Actions["A1"]).Invocations);
            Assert.False(toolA1.Checked);

            CommandButtonTool toolS1 = menu.Tools.Cast<CommandButtonTool>().Last();
            toolS1.Checked = true;
            Assert.True(m_device.Provider.States["S1"].Checked);
            Assert.True(toolS1.Checked);
            Assert.True(menu.Checked);
            m_device.Provider.States["S1"].Invoke();
        }

        [Fact]
        public void LinesBoxShowsTheLinesAndADoubleClickSeizesOne()
        {
            LinesBoxControl box = m_device.Plugin.BoxControls.OfType<LinesBoxControl>().Single();
            LineControl[] lines = Descendants(box).OfType<LineControl>().ToArray();
            // The lines appear in the order 10, 20, and each LineControl's Tag holds its Line.
            Assert.Equal(new[] { "10", "20" }, lines.Select(l => ((DeviceService.Lines.Line)l.Tag).Id));

            DoubleClick(lines[1]);
            Assert.Equal(DeviceService.Lines.Line.LineStates.Seizure, ((DeviceService.Lines.Line)m_device.Provider.Lines["20"]).LineState);
            m_device.Provider.Lines["20"].Invoke();
        }

        [Fact]
        public void LinesOptionPageHidesTheUncheckedLinesInTheBox()
        {
            LinesBoxControl box = m_device.Plugin.BoxControls.OfType<LinesBoxControl>().Single();
            // The parameters provide a single option page. It is shown in the window so that it
            // loads and fills its list.
            LinesOptionControl page = (LinesOptionControl)m_device.Param.CreateOptionControls().Single();
            m_device.Show(page);
            try
            {
                CheckedListBox list = m_device.Control<CheckedListBox>(page, "checkedlistboxLines");
                list.SetItemChecked(0, false);
                page.ApplyChanges();
                Assert.Equal(new[] { "10" }, m_device.Param.LinesBoxcontrol.InvisibleLines.ToArray());
                Assert.Equal(new[] { "20" }, Descendants(box).OfType<LineControl>().Select(l => ((DeviceService.Lines.Line)l.Tag).Id));

                list.SetItemChecked(0, true);
                page.ApplyChanges();
                Assert.Equal(2, Descendants(box).OfType<LineControl>().Count());
            }
            finally
            {
                page.Dispose();
            }
        }

        [Fact]
        public void LinesDropDownClosesOnItsSecondClick()
        {
            Control bar = m_device.Plugin.BarControls.Cast<Control>().Single(c => c.Name == "LinesBarControl");
            Forms.Button buttonDropDown = m_device.Control<Forms.Button>(bar, "buttonDropDown");
            buttonDropDown.PerformClick();
            Form popup = PopupWith("Line 10");
            Assert.NotNull(popup);
            buttonDropDown.PerformClick();
            Assert.False(popup.Visible);
        }

        [Fact]
        public void LinesMenuEntryComesBackWhenTheLinesAreAvailableAgain()
        {
            PluginMenuControl menu = m_device.Plugin.MenuControls.OfType<PluginMenuControl>().Single();
            // The menu entry is removed and added back as availability changes. DoEvents pumps the
            // message queue before each check.
            m_device.Provider.Lines.SetAvailable(false);
            Application.DoEvents();
            Assert.DoesNotContain(menu, m_device.Plugin.MenuControls.Cast<object>());

            m_device.Provider.Lines.SetAvailable(true);
            Application.DoEvents();
            Assert.Contains(menu, m_device.Plugin.MenuControls.Cast<object>());
        }

        [Fact]
        public void LineControlShowsTheCallOfALineWithAnAudioAndAnotherDialingConnection()
        {
            // The line carries an audio connection and a second, dialing connection, and the
            // control has to show the audio connection's number, 4714.
            TestLine line = new TestLine("30", 3);
            line.AddConnection(new TestAudioConnection("4714"));
            line.AddConnection(new TestConnection("4715"));
            using (LineControl control = new LineControl(line, m_device.Param.LinesBoxcontrol))
            {
                Assert.Contains(Descendants(control), c => c.Text == "4714");
            }
        }

        [Fact]
        public void FeaturesBarShowsForADeviceWithActionsOnly()
        {
            TestDeviceService full = m_device.Provider.Service;
            // With a service that has only actions, a fresh plugin started on default parameters
            // shows the features bar as its only bar. The finally block restores the full service
            // for the other tests.
            m_device.Provider.Service = new TestDeviceService(m_device.Provider, null, m_device.Provider.Actions, null, null);
            DeviceControls plugin = new DeviceControls(new DeviceParameters());
            try
            {
                plugin.Start();
                Assert.IsType<FeaturesBarControl>(plugin.BarControls.Cast<object>().Single());
            }
            finally
            {
                plugin.Stopp();
                m_device.Provider.Service = full;
            }
        }

        [Fact]
        public void FeaturesPopupOfADeviceWithStatesButNoActionsListsTheStates()
        {
            TestDeviceService full = m_device.Provider.Service;
            // With states but no actions, the features bar is still there and its popup lists S1.
            m_device.Provider.Service = new TestDeviceService(m_device.Provider, m_device.Provider.States, null, null, null);
            DeviceControls plugin = new DeviceControls(new DeviceParameters());
            try
            {
                plugin.Start();
                FeaturesBarControl bar = plugin.BarControls.OfType<FeaturesBarControl>().Single();
                // The bar is shown in the shared window so that it loads. It is disposed
                // afterwards so that it does not stay in that window for later tests.
                m_device.Show(bar);
                bar.ClickButtonSelector();
                Form popup = PopupWith("S1 text");
                Assert.NotNull(popup);
                popup.Hide();
                bar.Dispose();
            }
            finally
            {
                plugin.Stopp();
                m_device.Provider.Service = full;
            }
        }
    }
}
