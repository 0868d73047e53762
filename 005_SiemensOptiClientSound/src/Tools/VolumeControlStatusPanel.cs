/*
 * Provides a status bar panel that hosts a volume slider bound to the sound service. The
 * constructor looks the service up through the plugin manager and hides the panel when none is
 * found. Otherwise it creates the slider, gives the panel a diagonal grey gradient and makes it a
 * fixed-width container sized to the slider.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SoundService;

namespace Siemens.OptiClient.Sound.Tools {
    internal class VolumeControlStatusPanel : UltraStatusPanel {
        private const string _sKey = "Siemens.OptiClient.Sound.VolumeControlStatusPanel";

        /// <summary>
        /// Because the field is static, all panels share it and each construction overwrites it
        /// with the latest lookup.
        /// </summary>
        private static SoundService.SoundService m_serviceSound;

        public VolumeControlStatusPanel() {
            m_serviceSound = PluginManager.GetService(typeof(SoundService.SoundService)) as SoundService.SoundService;
            if (null == m_serviceSound) {
                this.Visible = false;
                return;
            }
            InitializeTool();
        }

        private void InitializeTool() {
            if (null == m_serviceSound) 
                return;

            VolumeBarControl _control = new VolumeBarControl(m_serviceSound);
            if (null == _control) 
                return;
            
            _control.FlatStyle = false;
            // The 150-pixel slider sits in a fixed panel as wide as the slider.
            _control.Size = new Size(150, 16);

            this.Appearance.BackColor = Color.FromArgb(215, 215, 215);
            this.Appearance.BackColor2 = Color.FromArgb(68, 67, 66);

            this.Appearance.BackGradientStyle = GradientStyle.ForwardDiagonal;

            this.Control = _control;
            this.SizingMode = PanelSizingMode.Fixed;
            // The ControlContainer style is what lets the panel display the hosted slider control.
            this.Style = PanelStyle.ControlContainer;
            this.Width = _control.Width;
        }
    }
}
