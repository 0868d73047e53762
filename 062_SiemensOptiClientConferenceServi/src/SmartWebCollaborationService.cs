/*
 * Abstract service registered under the name "WebCollaborationService" that declares three
 * collaboration events, each carrying SmartWebCollaborationEventArgs. Subclasses must supply all
 * three events and decide when each is raised.
 */
namespace Siemens.OptiClient.ConferenceService
{
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Plugins.Services;

    /// <summary>
    /// Represents a SmartWebCollaboration service
    /// </summary> 
    public abstract class SmartWebCollaborationService : Service
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of the <see cref="SmartWebCollaborationService"/>
        /// class.
        /// </summary>
        public SmartWebCollaborationService(Plugin plugin)
            : base(plugin, "WebCollaborationService")
        {
        }

        #endregion

        #region Events
        /// <summary>
        /// Being abstract, each event needs an override in every concrete subclass.
        /// </summary>
        public abstract event System.EventHandler<SmartWebCollaborationEventArgs> SmartWebCollaborationStarted;

        public abstract event System.EventHandler<SmartWebCollaborationEventArgs> SmartWebCollaborationJoin;

        public abstract event System.EventHandler<SmartWebCollaborationEventArgs> SmartWebCollaborationDismiss;

        #endregion
    }
}
