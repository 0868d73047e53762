/*
 * Empty audio handler that adds no members beyond MediaHandler and IAudioMediaHandler.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    internal class VirtualAudioMediaHandler : MediaHandler, IAudioMediaHandler
    {
    }
}
