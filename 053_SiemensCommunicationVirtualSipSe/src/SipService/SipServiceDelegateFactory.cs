/*
 * Hands out the SipServiceDelegate that AbstractDelegateFactory returns for that type. The private
 * constructor keeps this class from being instantiated, which leaves the static accessor as its
 * only entry point.
 */
using AbstractDelegateFactory = Siemens.UCSolutions.Sdk.Osc.Common.AbstractDelegateFactory;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    internal class SipServiceDelegateFactory
    {
        public static SipServiceDelegate getInstance()
        {
            return (SipServiceDelegate) AbstractDelegateFactory.getInstance(typeof(SipServiceDelegate));
        }
        
        private SipServiceDelegateFactory()
        {
        }
    }
}
