/*
 * Exercises the client and its plug-in hosting with TestControlsPlugin. One test starts the built
 * program in a separate process and reads back what it wrote at exit. Another drives the option
 * dialog through a plug-in page. A third checks where the main window places each kind of plug-in
 * control. Each instance gets its own temporary folder, created in the constructor and deleted
 * with its content in Dispose. Plug-ins are created through PluginManager and destroyed in finally
 * blocks, so this also happens when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Serialization;
using Xunit;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;

namespace Siemens.OptiClient.Tests
{
    public class OptiClientTests : IDisposable
    {
        /// <summary>
        /// The random part keeps separate instances and runs from sharing files.
        /// </summary>
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "f5-client-" + Guid.NewGuid().ToString("N"));

        public OptiClientTests()
        {
            Directory.CreateDirectory(m_sFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_sFolder, true);
        }

        private static PluginType TestPluginType
        {
            // Lists the plug-in types in the test assembly, filtered by Plugin; Single throws
            // unless exactly one of them is TestControlsPlugin.
            get { return PluginType.GetTypesFromFile(typeof(TestControlsPlugin).Assembly.Location, typeof(Plugin)).Single(t => t.Type == typeof(TestControlsPlugin)); }
        }

        [Fact]
        public void ProgramStartsThePluginBesideItAndWritesItsParameterAtExit()
        {
            string sProgram = Path.Combine(m_sFolder, "bin");
            string sConfig = Path.Combine(m_sFolder, "config");
            Directory.CreateDirectory(sProgram);
            // Copies everything next to the test assembly into bin, so the program has the plug-in
            // beside it. The config's ConfigPath then sends the program to the config folder,
            // where the settings file is written beforehand.
            foreach (string sFile in Directory.GetFiles(Path.GetDirectoryName(typeof(TestControlsPlugin).Assembly.Location)))
                File.Copy(sFile, Path.Combine(sProgram, Path.GetFileName(sFile)));
            File.WriteAllText(Path.Combine(sProgram, "Siemens.OptiClient.exe.config"),
                "<configuration><appSettings><add key=\"ConfigPath\" value=\"" + sConfig + "\"/></appSettings></configuration>");
            string sSettings = Path.Combine(sConfig, OptiClient.SettingsFileName);
            // CloseAfterStart makes the plug-in close the main window once it has started, so the
            // program ends without any user action.
            new XmlFileSerializer(sSettings).Write(new TestPluginParameters { Name = typeof(TestControlsPlugin).FullName, CloseAfterStart = true });

            // Runs the program under mono and waits up to 120 s. If it has not ended by then, it
            // is killed and the assert fails.
            using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(sProgram, "Siemens.OptiClient.exe") + "\"") { UseShellExecute = false }))
            {
                bool bEnded = process.WaitForExit(120000);
                if (!bEnded)
                    process.Kill();
                Assert.True(bEnded, "the program did not end");
            }

            TestPluginParameters written = new TestPluginParameters { Name = typeof(TestControlsPlugin).FullName };
            // Reads back what the program wrote at exit: a StartCount of 1 and Stopped set show
            // one Start followed by a Stopp before the program ended.
            new XmlFileSerializer(sSettings).Read(written);
            Assert.Equal(1, written.StartCount);
            Assert.True(written.Stopped);
        }

        [Fact]
        public void OptionDialogAppliesThePluginsPageAndWritesItsParameter()
        {
            string sSettings = Path.Combine(m_sFolder, "settings.xml");
            XmlFileSerializer serializer = new XmlFileSerializer(sSettings);
            ControlsPlugin plugin = PluginManager.ControlsPlugins.CreateControlsPlugin(TestPluginType.CreateParameter(serializer), TestPluginType);
            try
            {
                ParameterService service = new ParameterService(serializer, new Param.Client { Name = "client", Serializer = serializer });
                service.ShowOptionDialog(true, null, typeof(TestOptionControl), true);
                // The dialog is found among the open forms right after the call, so
                // ShowOptionDialog returned while the dialog stayed open.
                OptionDialog dialog = Application.OpenForms.OfType<OptionDialog>().Single();
                TextBox textbox = (TextBox)dialog.Controls.Find("textboxGreeting", true).Single();
                Assert.True(textbox.Parent.Visible);

                // An objecting page cancels the whole apply; its message box is closed here.
                string sMessage = null;
                // The Windows Forms timer ticks from the message loop that the error box runs
                // while it is shown. That is how the box's text gets recorded and the box closed
                // during PerformClick.
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog);
                        if (box != null)
                        {
                            sMessage = box.Text;
                            box.Close();
                        }
                    };
                    timer.Start();
                    textbox.Text = "";
                    dialog.AcceptButton.PerformClick();
                }
                Assert.Equal("The greeting is missing.", sMessage);
                // After the rejected apply, no settings file exists and the dialog is still open.
                Assert.False(File.Exists(sSettings));
                Assert.False(dialog.IsDisposed);

                textbox.Text = "Good morning";
                dialog.AcceptButton.PerformClick();
                // With a greeting present, OK applies the page, writes the parameter file and
                // disposes the dialog.
                Assert.True(dialog.IsDisposed);
                TestPluginParameters written = new TestPluginParameters { Name = typeof(TestControlsPlugin).FullName };
                new XmlFileSerializer(sSettings).Read(written);
                Assert.Equal("Good morning", written.Greeting);
            }
            finally
            {
                PluginManager.ControlsPlugins.DestroyControlsPlugin(plugin);
            }
        }

        [Fact]
        public void MainWindowShowsThePluginsControlsAndTheirRemovalFollowsViewAndWindowClosing()
        {
            XmlFileSerializer serializer = new XmlFileSerializer(Path.Combine(m_sFolder, "settings.xml"));
            // The main window exists before the plug-in starts, so the plug-in's controls are
            // placed into it.
            using (MainForm mainForm = new MainForm())
            {
                TestControlsPlugin plugin = (TestControlsPlugin)PluginManager.ControlsPlugins.CreateControlsPlugin(TestPluginType.CreateParameter(serializer), TestPluginType);
                try
                {
                    plugin.Start();
                    // The box control is docked left in the main window, and the bar control sits
                    // in it too. The free control gets its own window owned by the main window,
                    // and the menu entry joins the main menu strip.
                    Assert.Same(mainForm, plugin.Box.FindForm());
                    Assert.Equal(DockStyle.Left, plugin.Box.Dock);
                    Assert.Same(mainForm, ((Control)plugin.BarControls.Cast<object>().Single()).FindForm());
                    FreeControl free = (FreeControl)plugin.FreeControls.Cast<object>().Single();
                    Assert.Same(mainForm, free.FindForm().Owner);
                    Assert.Contains(mainForm.MainMenuStrip.Items.Cast<ToolStripItem>(), item => item.Text == "Test menu");

                    ViewManager viewManager = new ViewManager(mainForm);
                    // A view is named by the box control's type name together with its ExtendedId,
                    // "box".
                    Assert.True(viewManager.IsViewShown(typeof(TestBoxControl).FullName, "box"));
                    Assert.False(viewManager.IsViewShown(typeof(TestBoxControl).FullName, "other"));
                    viewManager.CloseView(typeof(TestBoxControl).FullName, "box");
                    // Closing the view removes the box from the plug-in's BoxControls and from its
                    // parent.
                    Assert.False(plugin.BoxControls.Contains(plugin.Box));
                    Assert.Null(plugin.Box.Parent);
                    Assert.False(viewManager.IsViewShown(typeof(TestBoxControl).FullName));

                    // Closing a free control's window takes the control from its plug-in.
                    free.FindForm().Close();
                    Assert.False(plugin.FreeControls.Contains(free));
                    Assert.Null(free.Parent);
                }
                finally
                {
                    // The plug-in is stopped before it is destroyed.
                    plugin.Stopp();
                    PluginManager.ControlsPlugins.DestroyControlsPlugin(plugin);
                }
            }
        }
    }
}
