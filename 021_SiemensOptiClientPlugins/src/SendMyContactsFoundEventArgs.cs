/*
 * Event data pairing contacts found by a directory search with the search value that produced
 * them; both are fixed at construction.
 */
using System;

namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Event Argument class for the SearchDirectoryServices function
  /// </summary>
  public class SendMyContactsFoundEventArgs : EventArgs
  {
    private object    m_baseContacts = "";
    private string    m_SearchValue = "";
    public SendMyContactsFoundEventArgs(object baseContacts, string searchValue)
    {
      m_baseContacts = baseContacts;
      m_SearchValue = searchValue;
    }
    /// <summary>
    /// Typed as object, so handlers must cast it to whatever type the raising code supplied.
    /// </summary>
    public object BaseContacts { get { return m_baseContacts; } }
    public string SearchValue { get { return m_SearchValue; } }
  }
}
