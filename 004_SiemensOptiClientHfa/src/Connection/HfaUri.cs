/*
 * Builds a tel URI from an international number, a local number and a display name.
 */
namespace Siemens.OptiClient.Hfa.Connection
{
    using Siemens.Runtime;

    class HfaUri : Uri
    {
        public HfaUri(string sInternationalId, string sLocalId, string sName)
            : base("tel", sInternationalId, "", "", sName)
        {
            Local = sLocalId;
        }
    }
}
