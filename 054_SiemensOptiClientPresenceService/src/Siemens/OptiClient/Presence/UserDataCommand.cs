/*
 * Command subclass that forwards its four constructor arguments to the base, and whose
 * ChangeChecked hook returns false unless overridden.
 */
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Presence
{
  public class UserDataCommand : Command
  {
    public UserDataCommand( string sId,
                            int iPriority,
                            string sText,
                            string sTooltipText )
      :base( sId, iPriority, sText, sTooltipText )
    {
    }

    public virtual bool ChangeChecked( bool bChecked )
    {
      return false;
    }
  }
}
