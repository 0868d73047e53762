/*
 * Parameter type of the web-access adapter, adding no members.
 */
namespace Siemens.OptiClient.Webbrowser.Adapter
{
    using Siemens.OptiClient.Serialization;

    public class WwwParameters : Parameter
    {
    }
}
