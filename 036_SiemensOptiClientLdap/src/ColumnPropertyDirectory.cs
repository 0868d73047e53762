/*
 * A plain holder that pairs an attribute name with a column name. Both properties are marked for
 * serialization into user settings, and the parameterless constructor leaves both names empty.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Ldap {
  /// <summary>
  /// Wird aktuell zur Serialisierung der Zuordnung Columns/Directories benötigt
  /// </summary>
  public class ColumnPropertyDirectory {
    public ColumnPropertyDirectory(string sAttributeName, string sColumnName) {
      AttributeName = sAttributeName;
      ColumnName = sColumnName;
    }

    public ColumnPropertyDirectory() {
    }
    
    /// <summary>
    /// Both fields start as empty strings, so a default-built instance returns "" rather than null
    /// until a value is assigned.
    /// </summary>
    private string m_sAttributeName = "";
    private string m_sColumnName = "";

    [Serialize(StorageRelevancy.UserSettings)]
    public string AttributeName {
      get {return m_sAttributeName;}
      set {m_sAttributeName = value;}
    }

    [Serialize(StorageRelevancy.UserSettings)]
    public string ColumnName {
      get {return m_sColumnName;}
      set {m_sColumnName = value;}
    }
  } // ColumnPropertyDirectory
}
