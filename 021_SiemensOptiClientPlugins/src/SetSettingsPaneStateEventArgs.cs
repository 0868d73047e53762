/*
 * Event data telling handlers whether the settings pane should be shown or hidden.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;
  
  public class SetSettingsPaneStateEventArgs: EventArgs
  {
    /// <summary>
    /// Set only in the constructor, so the requested state stays fixed for the life of the event.
    /// </summary>
    private bool m_bSettingsDialogVisible;

    /// <param name="bSettingsDialogVisibled">1 = open Pane, 0 = hide pane</param>
    public SetSettingsPaneStateEventArgs(bool bSettingsDialogVisibled)
    {
      m_bSettingsDialogVisible = bSettingsDialogVisibled;
    }

    public bool SettingsDialogVisibled
    { 
      get 
      { 
        return m_bSettingsDialogVisible; 
      }
    }
  }
}
