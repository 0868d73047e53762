/*
 * A service contract, registered as an IService, that synchronizes one Contact and reports the
 * outcome as a ResultArgs.
 */
using Siemens.Runtime;
using Siemens.PluginModel;

namespace Siemens.OptiClient.Base.Contacts
{
    public interface IContactService : IService
    {
        ResultArgs Synchronize(Contact contact);
    }
}
