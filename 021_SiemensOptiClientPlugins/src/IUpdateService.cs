/*
 * Update service contract. CheckForAction takes the running version, an update path and message
 * options, and returns a CheckResults value.
 */
using System;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Serialization;

using Siemens.PluginModel;
namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// The Updateservice service
	/// </summary>
	public interface IUpdateService : IService
	{
        /// <summary>
        /// In CheckResults, PreventPermanent, PreventNow and NothingToDo are negative, Unknwon is
        /// zero, and StartUpdate and StartSetup are positive.
        /// </summary>
        CheckResults CheckForAction( 
            System.Windows.Forms.IWin32Window owner,
            System.Version versionActual,
            string sInfoVersionActual,
            string sUpdatePath, 
            bool bFromTimer,
            bool bWithMsgIfNotUpdateAvail, 
            BeforeMsgBoxDelegate delegateBeforeMsgBox );

		bool IsUpdateFolderSpecified();

		string ProgramAtExit { get; }
	}
}
