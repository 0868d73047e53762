/*
 * Declares a class whose only member is a parameterless constructor that does nothing.
 */
using Siemens.OptiClient.SoundService;
using Siemens.Communication;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics;

namespace Elmerio.Softphone
{
    public class FakeEventsBridge
    {
        public FakeEventsBridge()
        {
        }
    }
}
