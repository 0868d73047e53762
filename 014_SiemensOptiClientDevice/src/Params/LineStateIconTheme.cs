/*
 * Names the two line state icon themes, Silver and Gold.
 */
namespace Siemens.OptiClient.Device.Params
{
    public enum LineStateIconTheme
    {
        Silver,
        Gold
    }
}
