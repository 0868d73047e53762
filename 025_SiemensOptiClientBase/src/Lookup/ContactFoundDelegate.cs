/*
 * A callback that receives one Contact found during a lookup. It is passed to
 * ILookupService.BeginLookup.
 */
using Siemens.OptiClient.Base.Contacts;
namespace Siemens.OptiClient.Base.Lookup
{
    public delegate void ContactFoundDelegate(Contact contact);
}
