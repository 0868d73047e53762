using System;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoService
{
    /// <summary>
    /// A command of the video service; invoking it while enabled runs the service's action.
    /// </summary>
    internal class VideoCommand : Command
    {
        private EventHandler m_handlerInvoked;

        public VideoCommand(string sId, string sText, EventHandler handlerInvoked)
            : base(sId, sText, sText, new CommandParam[0])
        {
            m_handlerInvoked = handlerInvoked;
        }

        internal void SetState(bool bChecked, bool bEnabled)
        {
            Checked = bChecked;
            Enabled = bEnabled;
        }

        public override ResultArgs Invoke()
        {
            if (!Enabled)
            {
                return new ResultArgs(false);
            }
            m_handlerInvoked(this, EventArgs.Empty);
            return base.Invoke();
        }
    }

    /// <summary>
    /// The commands of one video service.
    /// </summary>
    internal class VideoCommandManager : CommandManager
    {
        private static readonly string l_sText = Lng.GetString("VideoCommandManager", "Text", "Video-Steuerung");

        public VideoCommandManager()
            : base("Video", l_sText, false)
        {
        }
    }
}
