using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Base of every option page. The option dialog shows the page, calls
  /// <see cref="ValidateChanges"/> and, if no error was added, <see cref="ApplyChanges"/>, after
  /// which the page's parameter is written.
  /// </summary>
  public class OptionControl : UserControl {

    #region Construction
    public OptionControl() {
      labelAttention = new Label();
      labelWarning = new Label();

      labelAttention.AutoSize = true;
      labelAttention.Font = new Font(Font, FontStyle.Bold);
      labelAttention.Location = new Point(8, 8);
      labelAttention.Name = "labelAttention";
      labelAttention.Text = Lng.GetString("OptionControl", "labelAttention.Text", "Attention");
      labelAttention.Visible = false;

      labelWarning.Location = new Point(8, 28);
      labelWarning.Name = "labelWarning";
      labelWarning.Size = new Size(420, 40);
      labelWarning.Text = Lng.GetString("OptionControl", "labelWarning.Text", "These settings are not available for the current connection.");
      labelWarning.Visible = false;

      Controls.Add(labelAttention);
      Controls.Add(labelWarning);
    }
    #endregion

    #region Properties

    /// <summary>
    /// The help topic of the page.
    /// </summary>
    [DefaultValue(0)]
    public int HelpContextId {
      get { return m_iHelpContextId; }
      set { m_iHelpContextId = value; }
    }

    /// <summary>
    /// The page is offered while the client runs, not only in the first configuration.
    /// </summary>
    [DefaultValue(false)]
    public bool Runtime {
      get { return m_bRuntime; }
      set { m_bRuntime = value; }
    }

    [DefaultValue(EnabledModes.Configurable)]
    public EnabledModes EnabledMode {
      get { return m_eEnabledMode; }
      set { m_eEnabledMode = value; }
    }

    [DefaultValue(VisibleModes.Enabled)]
    public VisibleModes VisibleMode {
      get { return m_eVisibleMode; }
      set { m_eVisibleMode = value; }
    }

    [DefaultValue(OptionDialogMode.OkCancel)]
    public OptionDialogMode DialogMode {
      get { return m_eDialogMode; }
      set { m_eDialogMode = value; }
    }

    /// <summary>
    /// The switch the client is connected to; the option dialog sets it before the page loads.
    /// </summary>
    [Browsable(false)]
    public OptionSwitch CurrentSwitch {
      get { return m_eCurrentSwitch; }
      set { m_eCurrentSwitch = value; }
    }

    [Browsable(false)]
    public SettingsPosition SettingsPosition {
      get { return m_settingsPosition; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds an error message to <paramref name="validateInformation"/> for every value that may
    /// not be applied.
    /// </summary>
    public virtual void ValidateChanges(ValidateInformation validateInformation) {
    }

    /// <summary>
    /// Takes the page's values into its parameter.
    /// </summary>
    public virtual void ApplyChanges() {
    }

    /// <summary>
    /// Shows or hides the page's controls for the current switch and state, the attention
    /// labels included (hidden by default).
    /// </summary>
    protected virtual void HideControls() {
    }

    /// <summary>
    /// Lets the page hide what does not apply before it is shown.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      HideControls();
      base.OnLoad(e);
    }
    #endregion

    #region Fields
    protected Label labelAttention;
    protected Label labelWarning;

    private int m_iHelpContextId;
    private bool m_bRuntime;
    private EnabledModes m_eEnabledMode = EnabledModes.Configurable;
    private VisibleModes m_eVisibleMode = VisibleModes.Enabled;
    private OptionDialogMode m_eDialogMode = OptionDialogMode.OkCancel;
    private OptionSwitch m_eCurrentSwitch;
    private SettingsPosition m_settingsPosition = new SettingsPosition();
    #endregion
  }
}
