using System.Collections.Generic;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Collects the errors option pages find when their changes are validated; any error cancels
  /// the apply.
  /// </summary>
  public class ValidateInformation {

    #region Properties

    /// <summary>
    /// True once an error was added.
    /// </summary>
    public bool Cancel {
      get { return m_listErrorMessages.Count > 0; }
    }
    #endregion

    #region Methods

    public void AddErrorMessage(string sErrorMessage) {
      m_listErrorMessages.Add(sErrorMessage);
    }

    public string[] GetErrorMessages() {
      return m_listErrorMessages.ToArray();
    }
    #endregion

    #region Fields
    private System.Collections.Generic.List<string> m_listErrorMessages = new System.Collections.Generic.List<string>();
    #endregion
  }
}
