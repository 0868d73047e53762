/*
 * Event data carrying one Windows Forms DockStyle value, fixed at construction and exposed
 * read-only to event handlers.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Windows.Forms;

  public class DockStyleEventArgs: EventArgs
  {

    private DockStyle m_dockStyle;

    public DockStyleEventArgs(DockStyle dockStyle)
    {
      m_dockStyle = dockStyle;
    }

    public DockStyle DockStyle
    { 
      get 
      { 
        return m_dockStyle; 
      }
    }
  }
}
