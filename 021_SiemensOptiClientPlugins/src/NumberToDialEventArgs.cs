/*
 * Event data carrying the number to dial as a string, stored unchanged and not settable by
 * handlers.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;
  
  public class NumberToDialEventArgs: EventArgs
  {
    private string m_sNumberToDial;

    public NumberToDialEventArgs(string sNumberToDial)
    {
      m_sNumberToDial = sNumberToDial;
    }

    public string NumberToDial
    { 
      get 
      { 
        return m_sNumberToDial; 
      }
    }
  }
}
