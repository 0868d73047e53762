/*
 * Holds the details of one smart web collaboration as a Connection of media type
 * SmartWebCollaboration. The constructor fixes the id, app URL, version URL, app name, title and
 * creator id, and only read-only getters expose them afterwards. The only changeable part is the
 * object's own CommandManager, which holds SmartWebCollaborationCommand entries; each of those
 * commands keeps a reference back to this object through WebCollaborationData.
 */
namespace Siemens.OptiClient.ConferenceService
{
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Common.Commands;

    /// <summary>
    /// Represents a SmartWebCollaboration
    /// </summary> 
    public class SmartWebCollaboration : Connection
    {
        private string _collabId;
        private string _appUrl;
        private string _appName;
        private string _versionUrl;
        private string _title;
        private string _creatorId;
        private CommandManager _commandManager;

        /// <summary>
        /// Creates an instance of the <see cref="SmartWebCollaboration"/>
        /// class.
        /// </summary>
        public SmartWebCollaboration(string collabId, string appUrl, string versionUrl, string appName = "", string title = "", string creatorId = "")
            : base(MediaTypes.SmartWebCollaboration)
        {
            // No null checks are made. The optional name, title and creator default to empty
            // strings when omitted.
            this._collabId = collabId;
            this._appUrl = appUrl;
            this._appName = appName;
            this._versionUrl = versionUrl;
            this._title = title;
            this._creatorId = creatorId;
            // Each collaboration gets its own command manager, so commands added to one instance
            // never show up on another.
            this._commandManager = new CommandManager();
        }

        /// <summary>
        /// Gets WebCollaborationId
        /// </summary> 
        public string WebCollaborationId
        {
            get
            {
                return _collabId;
            }
        }

        /// <summary>
        /// Gets AppUrl
        /// </summary> 
        public string AppUrl
        {
            get
            {
                return _appUrl;
            }
        }

        /// <summary>
        /// Gets AppName
        /// </summary> 
        public string AppName
        {
            get
            {
                return _appName;
            }
        }

        /// <summary>
        /// Gets VersionUrl
        /// </summary> 
        public string VersionUrl
        {
            get
            {
                return _versionUrl;
            }
        }

        /// <summary>
        /// Gets ConferenceTitle
        /// </summary> 
        public string ConferenceTitle
        {
            get
            {
                return _title;
            }
        }

        /// <summary>
        /// Gets CreatorId
        /// </summary> 
        public string CreatorId
        {
            get
            {
                return _creatorId;
            }
        }

        /// <summary>
        /// Gets CommandManager
        /// </summary> 
        public CommandManager CommandManager
        {
            get { return _commandManager; }
        }

        /// <summary>
        /// Only SmartWebCollaborationCommand instances are accepted here, though the manager
        /// exposed through CommandManager holds the general Command type.
        /// </summary>
        public void AddCommand(SmartWebCollaborationCommand command)
        {
            _commandManager.AddCommand(command);
        }

        public void RemoveCommand(SmartWebCollaborationCommand command)
        {
            _commandManager.RemoveCommand(command);
        }
    }
}
