/*
 * Registers and removes the listener that receives SIP service provider events.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    internal interface ISipServiceDelegate
    {
        void addSipServiceEventListener(ISipServiceEventListener listener);

        void removeSipServiceEventListener(ISipServiceEventListener listener);
    }
}
