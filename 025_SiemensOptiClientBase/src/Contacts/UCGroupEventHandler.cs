/*
 * The handler signature for the UCGroupCollection events for added, changed, removed and notified
 * groups.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void UCGroupEventHandler(object sender, UCGroupEventArgs e);
}
