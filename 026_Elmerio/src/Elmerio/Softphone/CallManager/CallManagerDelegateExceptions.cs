using Siemens.Diagnostics.Logging;
using System;
using String = System.String;
using System.Windows.Forms;
using System.Resources;
using Siemens.Communication;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
#if CONF
using Siemens.Serialization;
using Siemens.OptiClient.Serialization;
#endif

namespace Elmerio.Softphone.CallManager
{
    /// <summary>
    /// Holds all message outs for the CallManager functionality
    /// </summary>
    internal class CallManagerDelegateExceptions
    {
        #region Constants

        internal const String CALLMANAGER_DELEGATE_EXCEPTION = "CallManager.CallManagerDelegateException";

        #endregion
    }
}
