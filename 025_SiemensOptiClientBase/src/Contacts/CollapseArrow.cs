/*
 * A three-state arrow marker where Down and Up alias Closed and Opened.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public enum CollapseArrow
    {
        Closed  = -1,
        NotPresent = 0,
        Opened  = 1,
        Down    = Closed,
        Up      = Opened
    }
}
