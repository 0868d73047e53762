/*
 * Names the two line display modes, Normal and Small.
 */
namespace Siemens.OptiClient.Device.Params
{
    public enum LineDisplayMode
    {
        Normal = 0,
        Small = 1
    }
}
