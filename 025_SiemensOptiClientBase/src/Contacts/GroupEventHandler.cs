/*
 * The handler signature for events whose payload is a GroupEventArgs instance.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void GroupEventHandler(object sender, GroupEventArgs e);
}
