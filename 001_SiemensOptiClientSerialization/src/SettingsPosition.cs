namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Where an option page sits in the tree of the option dialog.
  /// </summary>
  public class SettingsPosition {

    #region Properties

    /// <summary>
    /// The id of the node the page sits under; empty for the root.
    /// </summary>
    public string ParentId {
      get { return m_sParentId; }
      set { m_sParentId = value; }
    }

    /// <summary>
    /// The page's own node id.
    /// </summary>
    public string Id {
      get { return m_sId; }
      set { m_sId = value; }
    }

    /// <summary>
    /// Orders the pages under one node; lower comes first.
    /// </summary>
    public int Priority {
      get { return m_iPriority; }
      set { m_iPriority = value; }
    }
    #endregion

    #region Fields
    private string m_sParentId = "";
    private string m_sId = "";
    private int m_iPriority;
    #endregion
  }
}
