namespace Siemens.OptiClient.VideoService
{
    /// <summary>
    /// Video specific Command Manager
    /// </summary>
    /// <remarks>
    /// It is recommended to inherit one own command manager independent from the context
    /// (pages, dialogs) of your plugins, e.g. for general commands independent from the page.
    ///
    /// If the commands in this manager are related to different entities (files, images)
    /// it may be reasonable to extend with additional subclasses that distinguish the
    /// different entities (or share common ancestors)
    /// </remarks>
    public abstract class CommandManager : Siemens.OptiClient.Common.Commands.CommandManager
    {
        /// <see cref="CommandManager.CommandManager"/>
        public CommandManager(string sId, string sText, bool sAddToGlobalList) :
            base(sId, sText, sAddToGlobalList)
        { }

        /// <summary>
        /// Typed as the video Command so only video commands can be registered here, and internal
        /// so only this assembly adds them.
        /// </summary>
        internal void AddCommand(Command command)
        {
            // Registration is left to the common base manager, which also handles the global list
            // chosen in the constructor.
            base.Add(command);
        }
    }
}
