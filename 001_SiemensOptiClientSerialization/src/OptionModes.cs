namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// When the settings of an option page can be changed.
  /// </summary>
  public enum EnabledModes {
    /// <summary>Always.</summary>
    Configurable,
    /// <summary>Never; the page shows its values only.</summary>
    Disabled,
    /// <summary>No restriction is stated by the page.</summary>
    None,
    /// <summary>Also while the client runs; changes apply at once.</summary>
    Runtime,
    /// <summary>Only before the client runs; disabled while it runs.</summary>
    DisableOnRuntime,
    /// <summary>Only while the line is disconnected.</summary>
    Disconnected,
    /// <summary>Only stored; the page takes effect at the next start.</summary>
    Serializable,
    /// <summary>The component behind the page is not installed.</summary>
    Uninstalled
  }

  /// <summary>
  /// How an option page shows in the option dialog.
  /// </summary>
  public enum VisibleModes {
    /// <summary>As a page of its own.</summary>
    Enabled,
    /// <summary>Not at all.</summary>
    Hidden,
    /// <summary>Within a box of the simplified dialog.</summary>
    Box,
    /// <summary>As buttons of the simplified dialog.</summary>
    Buttons,
    /// <summary>As a check box of the simplified dialog.</summary>
    Checkbox
  }

  /// <summary>
  /// How the option dialog applies the changes of a page.
  /// </summary>
  public enum OptionDialogMode {
    /// <summary>On OK; Cancel drops them.</summary>
    OkCancel,
    /// <summary>At once, while the client runs.</summary>
    Runtime
  }

  /// <summary>
  /// The kind of switch (PBX) the client is connected to; pages show the settings it supports.
  /// </summary>
  public enum OptionSwitch {
    HIPATH,
    CCS,
    SL,
    MXI
  }
}
