/*
 * Event processor for the SoundServiceEvent group; all its behaviour comes from
 * AbstractEventProcessor.
 */
using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    class SoundServiceEventProcessor : AbstractEventProcessor
    {
        public SoundServiceEventProcessor()
        { }


    }
}
