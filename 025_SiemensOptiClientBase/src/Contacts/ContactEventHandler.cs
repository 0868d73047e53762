/*
 * The handler signature for contact events such as UCGroup's ContactAdded and ContactRemoved.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void ContactEventHandler(object sender, ContactEventArgs e);
}
