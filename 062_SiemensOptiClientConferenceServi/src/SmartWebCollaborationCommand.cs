namespace Siemens.OptiClient.ConferenceService
{
    using Siemens.Runtime;
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Base;

    /// <summary>
    /// Represents a SmartWebCollaborationCommand
    /// </summary>
    public class SmartWebCollaborationCommand : Command
    {
        /// <summary>
        /// Strings to be localized
        /// </summary>
        static readonly string l_sJoinWebCollaboration = Lng.GetString("SmartWebCollaborationCommand", "commandJoinWebCollaboration.Text", "Join Web Collaboration");
        /// <summary>
        /// Looked up once when the type is first used, with English text as the fallback.
        /// </summary>
        static readonly string l_sRejectWebCollaboration = Lng.GetString("SmartWebCollaborationCommand", "commandRejectWebCollaboration.Text", "Reject Web Collaboration");

        private SmartWebCollaboration _collabData;

        /// <summary>
        /// Predefined Commands
        /// </summary>
        public enum Predefined
        {
            JoinWebCollaboration,
            RejectWebCollaboration,
            // Names the notification centre uses for the same commands.
            Answer = JoinWebCollaboration,
            Close = RejectWebCollaboration
        }

        /// <summary>
        /// Creates an instance of the <see cref="SmartWebCollaborationCommand"/>
        /// class.
        /// </summary>
        public SmartWebCollaborationCommand(Predefined predefined, int priority, SmartWebCollaboration collabData)
            : base(predefined.ToString(), priority, predefined.ToString(), predefined.ToString())
        {
            // The enum name serves as the command id and the default text; the switch swaps in the
            // localized text.
            switch (predefined)
            {
                case Predefined.JoinWebCollaboration:
                    {
                        Text = l_sJoinWebCollaboration;
                        TooltipText = l_sJoinWebCollaboration;

                        break;
                    }
                case Predefined.RejectWebCollaboration:
                    {
                        Text = l_sRejectWebCollaboration;
                        TooltipText = l_sRejectWebCollaboration;

                        break;
                    }
            }

            _collabData = collabData;
            // Every new command starts enabled; only this class or a subclass can change that
            // afterwards.
            Enabled = true;
        }

        /// <summary>
        /// Gets the WebCollaborationData.
        /// </summary>
        public SmartWebCollaboration WebCollaborationData
        {
            get
            {
                return _collabData;
            }
        }

        /// <summary>
        /// Gets or sets value which specifies if the command is enabled.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            // The override only narrows the setter to protected; its behaviour is the base one.
            protected set
            {
                base.Enabled = value;
            }
        }
    }
}
