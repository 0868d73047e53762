/*
 * Marks a line as a keyset line by adding IKeyset; all of its behavior comes from VirtualLine.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal class VirtualKeysetLine : VirtualLine, IKeyset
    {
        public VirtualKeysetLine(string id, Siemens.OptiClient.RemoteControlObjects.Line remoteLine) :
               base(id, remoteLine)
        {
        }
    }
}
