/*
 * Empty video handler that adds no members beyond MediaHandler and IVideoMediaHandler.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    internal class VirtualVideoMediaHandler : MediaHandler, IVideoMediaHandler
    {
    }
}
