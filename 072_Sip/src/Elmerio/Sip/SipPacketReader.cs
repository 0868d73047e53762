/*
 * Collects the fields used to identify a SIP packet by running four extractors in turn over one
 * packet, each filling its own ref argument.
 */
namespace Elmerio.Sip
{
    using m5t;

    public partial class SipPacketReader
    {
        internal static unsafe void ExtractIdentifcationClues(ref string eventName, ref string type, ref string subType, ref SipURI sipuriFrom, CSipPacket* rPacket)
        {
            ExtractEventName(ref eventName, rPacket);
            ExtractType(ref type, rPacket);
            ExtractSubType(ref subType, rPacket);
            ExtractSipuriFrom(ref sipuriFrom, rPacket);
        }
    }
}
