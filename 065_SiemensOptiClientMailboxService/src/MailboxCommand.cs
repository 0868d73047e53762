using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// The base class for commands defined by a plugin for mailbox services.
    /// </summary>
    /// <remarks>
    /// This class is required by the <see cref="MailboxService"/> class.
    /// </remarks>
    public abstract class MailboxCommand : Command
    {
        /// <summary>
        /// Constructs a <see cref="MailboxCommand"/> object with the given values.
        /// </summary>
        /// <param name="sId">Identifier for command.</param>
        /// <param name="iPriority">Determines the position of the command in automatically created 
        /// menus. Lower values result in a more prominent position below the same menu.</param>
        /// <param name="sText">Determines the texts of automatically created buttons and menu items that
        /// invoke this command.</param>
        /// <param name="sTooltipText">Determines the tooltip texts of automatically created buttons that
        /// invoke this command.</param>
        public MailboxCommand(string sId, int iPriority, string sText, string sTooltipText) : base(sId, iPriority, sText, sTooltipText)
        {
        }
    }
}
