/*
 * Event data naming a view and a secondary view by id strings; both are stored exactly as passed,
 * including null, and cannot be changed afterwards.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;
  
  public class ViewEventArgs: EventArgs
  {
    private string m_sViewId;
    private string m_sSecondaryViewId;

    public ViewEventArgs(string sViewId, string sSecondaryViewId)
    {
      m_sViewId = sViewId;
      m_sSecondaryViewId = sSecondaryViewId;
    }

    public string ViewId
    { 
      get 
      { 
        return m_sViewId; 
      }
    }
    public string SecondaryViewId
    {
      get
      {
        return m_sSecondaryViewId;
      }
    }
  }
}
