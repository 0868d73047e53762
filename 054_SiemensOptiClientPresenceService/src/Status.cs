/*
 * Holds one presence status as a value that cannot change after construction. Format and id are
 * lowercased when it is built, so lookups elsewhere can compare them with plain equality; the
 * display text keeps its case. ToString shows the text, or the id when there is no text.
 */
using System;
using Siemens.OptiClient.Base;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Providers;

namespace Siemens.OptiClient.PresenceService
{
  public class Status
  {
    bool m_bAvailable;

    string m_sFormat = "";
    string m_sId = "";
    string m_sText = "";

    public Status( string sFormat,
                      bool bAvailable,
                      string sId,
                      string sText )
    {
      // sFormat and sId must not be null, because ToLowerInvariant is called on them; sText may be
      // null.
      m_sFormat = sFormat.ToLowerInvariant();
      m_bAvailable = bAvailable;
      m_sId = sId.ToLowerInvariant();
      m_sText = sText;
    }

    public string Format
    {
      get
      {
        // Return current value 
        return m_sFormat;
      }
    }

    public bool Available
    {
      get
      {
        // Return current value 
        return m_bAvailable;
      }
    }

    public string Id
    {
      get
      {
        // Return current value 
        return m_sId;
      }
    }

    public string Text
    {
      get
      {
        // Return current value 
        return m_sText;
      }
    }

    public override string ToString()
    {
      // Example: a status built with id "Away" and empty text displays as "away".
      if ( string.IsNullOrEmpty(m_sText) )
      {
        return m_sId;
      }
      return m_sText;
    }
  }
}
