/*
 * Defines the plug-in that the client tests load. TestPluginParameters holds user-settings values
 * that tests read back from the settings file. TestOptionControl edits the greeting on an option
 * page. TestControlsPlugin adds one control of each kind on Start. Start and Stopp record
 * themselves in StartCount and Stopped, so the written file shows whether the plug-in ran and was
 * stopped.
 */
using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Tests
{
    public class TestPluginParameters : Parameter
    {
        [Serialize(StorageRelevancy.UserSettings)]
        public string Greeting { get; set; } = "Hello";

        [Serialize(StorageRelevancy.UserSettings)]
        public int StartCount { get; set; }

        [Serialize(StorageRelevancy.UserSettings)]
        public bool Stopped { get; set; }

        /// <summary>
        /// Set by the start test: the plug-in closes the main window once started.
        /// </summary>
        [Serialize(StorageRelevancy.UserSettings)]
        public bool CloseAfterStart { get; set; }

        /// <summary>
        /// The page is bound to this parameter object, so applying it writes into this same
        /// instance.
        /// </summary>
        public override OptionControl[] CreateOptionControls()
        {
            return new OptionControl[] { new TestOptionControl(this) };
        }
    }

    public class TestOptionControl : OptionControl
    {
        private readonly TestPluginParameters m_param;
        /// <summary>
        /// Tests find the box by the name textboxGreeting.
        /// </summary>
        private readonly TextBox m_textbox = new TextBox { Name = "textboxGreeting", Location = new System.Drawing.Point(8, 80) };

        public TestOptionControl(TestPluginParameters param)
        {
            m_param = param;
            Text = "Test plug-in";
            m_textbox.Text = param.Greeting;
            Controls.Add(m_textbox);
        }

        /// <summary>
        /// Only an exactly empty text is rejected; one error message cancels the whole apply.
        /// </summary>
        public override void ValidateChanges(ValidateInformation validateInformation)
        {
            if (m_textbox.Text == "")
                validateInformation.AddErrorMessage("The greeting is missing.");
        }

        /// <summary>
        /// Copies the text into the parameter only; writing the file is left to the caller of
        /// ApplyChanges.
        /// </summary>
        public override void ApplyChanges()
        {
            m_param.Greeting = m_textbox.Text;
        }
    }

    public class TestBoxControl : BoxControl
    {
    }

    public class TestBarControl : BarControl
    {
    }

    [PluginDescription("Test controls", "Shows one control of each kind")]
    [Parameter(typeof(TestPluginParameters))]
    public class TestControlsPlugin : ControlsPlugin
    {
        private readonly TestPluginParameters m_param;

        public TestControlsPlugin(TestPluginParameters param) : base(param)
        {
            m_param = param;
        }

        /// <summary>
        /// The view manager finds this control by its type name and the id "box", and the main
        /// window docks it left.
        /// </summary>
        public TestBoxControl Box { get; } = new TestBoxControl { ExtendedId = "box", DockState = DockStyle.Left };

        public override void Start()
        {
            // Stored in user settings, so the count carries over between program runs.
            m_param.StartCount++;
            m_param.Stopped = false;
            Box.Controls.Add(new Label { Text = m_param.Greeting, Dock = DockStyle.Fill });
            TestBarControl bar = new TestBarControl { Width = 120, Height = 30 };
            bar.Controls.Add(new Button { Text = "Bar button", Dock = DockStyle.Fill });
            BarControls.Add(bar);
            FreeControl free = new FreeControl { Text = "Free control", Size = new System.Drawing.Size(200, 100), ScreenLocation = new System.Drawing.Point(700, 300) };
            free.Controls.Add(new Label { Text = "Free: " + m_param.Greeting });
            FreeControls.Add(free, PluginControlReason.ApplicationStartup);
            ToolBarControl toolBar = new ToolBarControl();
            toolBar.Items.Add("Tool button");
            ToolBarControls.Add(toolBar, PluginControlReason.ApplicationStartup, AttachMode.Bar);
            MenuControl menu = new MenuControl { Text = "Test menu" };
            PluginMenuControl boxMenu = new PluginMenuControl("Test box");
            menu.MenuControls.Add(boxMenu);
            MenuControls.Add(menu);
            boxMenu.Start(Box, BoxControls, true);
            // The base Start runs only after every control has been added to the plug-in's
            // collections.
            base.Start();
            if (m_param.CloseAfterStart)
                Siemens.OptiClient.Runtime.Application.SyncContext.Post(delegate { Siemens.Windows.Forms.WindowManager.MainForm.Close(); }, null);
        }

        public override void Stopp()
        {
            m_param.Stopped = true;
            base.Stopp();
        }
    }
}
