/*
 * Event data carrying a call id string, stored as given (null included) and readable only
 * afterwards.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;
  
  public class HandoverToSoftphoneEventArgs: EventArgs
  {
    private string m_callID;

    public HandoverToSoftphoneEventArgs(string callID)
    {
      m_callID = callID;
    }

    public string CallID
    { 
      get 
      { 
        return m_callID; 
      }
    }
  }
}
