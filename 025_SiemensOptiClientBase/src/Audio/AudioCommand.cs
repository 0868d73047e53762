using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.Audio
{
    /// <summary>
    /// A command a connection offers, e.g. to accept or to transfer the call.
    /// </summary>
    public class ConnectionCommand : Command
    {
        public ConnectionCommand(string sId, int iPriority, string sText, string sTooltipText)
        :   base(sId, iPriority, sText, sTooltipText)
        {
        }

        public ConnectionCommand(string sId, int iPriority, string sText, string sTooltipText, CommandParam[] commandparams)
        :   base(sId, iPriority, sText, sTooltipText, commandparams)
        {
        }
    }

    /// <summary>
    /// A command of a call. A predefined command has its name as Id and its text from the
    /// language file, e.g. Predefined.Accept gives Id "Accept".
    /// </summary>
    public class AudioCommand : ConnectionCommand
    {
        /// <summary>
        /// The call commands other parts look up by Id.
        /// </summary>
        public enum Predefined
        {
            Accept,
            Toggle,
            Transfer,
            TransferTo,
            Callback,
            Dtmf,
            Handover,
            ConferenceCreate,
            TeamPickUp
        }

        public AudioCommand(Predefined ePredefined, int iPriority)
        :   this(ePredefined, iPriority, new CommandParam[0])
        {
        }

        public AudioCommand(Predefined ePredefined, int iPriority, CommandParam[] commandparams)
        :   base(ePredefined.ToString(), iPriority, GetText(ePredefined), GetText(ePredefined), commandparams)
        {
        }

        public AudioCommand(string sId, int iPriority, string sText, string sTooltipText)
        :   base(sId, iPriority, sText, sTooltipText)
        {
        }

        public AudioCommand(string sId, int iPriority, string sText, string sTooltipText, CommandParam[] commandparams)
        :   base(sId, iPriority, sText, sTooltipText, commandparams)
        {
        }

        private static string GetText(Predefined ePredefined)
        {
            return Lng.GetString("AudioCommand", ePredefined.ToString() + ".Text", ePredefined.ToString());
        }
    }
}
