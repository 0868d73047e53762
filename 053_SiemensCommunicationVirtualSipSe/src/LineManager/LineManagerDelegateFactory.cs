/*
 * Gets the LineManagerDelegate from the SDK's AbstractDelegateFactory and casts it to that type;
 * the private constructor stops this factory from being instantiated.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal class LineManagerDelegateFactory
    {
        public static LineManagerDelegate getInstance()
        {
            return (LineManagerDelegate)Siemens.UCSolutions.Sdk.Osc.Common.AbstractDelegateFactory.getInstance(typeof(LineManagerDelegate));
        }

        private LineManagerDelegateFactory()
        {
        }

    }
}
