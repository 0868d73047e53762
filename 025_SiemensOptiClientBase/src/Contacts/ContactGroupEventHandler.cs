/*
 * The handler signature for events whose payload is a ContactGroupEventArgs.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void ContactGroupEventHandler(object sender, ContactGroupEventArgs e);
}
