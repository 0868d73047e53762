using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc.Utils
{
    /// <summary>
    /// DLC-specific helper functions, held by each <see cref="CtrlItemGroup"/>.
    /// </summary>
    [ComVisible(false)]
    public class Utilities
    {
    }
}
