using System;
using System.Windows.Forms;
using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
	/// <summary>Interface that provides some functions of the datagrid view to the toolbar used for all providers (conference, contacts etc.).</summary>
	public interface IDatagridView
	{
        /// <summary>Standard event - Occurs if the selection has changed. For example by clicking another provider or another conference in the list.</summary>
        event EventHandler SelectionChanged;

		/// <summary>
		/// Call-back of interface "IDatagridView", which appends a row item, representing the conference item and it's participants in the inherited data-grid view class, if it does not already exist.
		/// </summary>
		DataGridViewRow GetRow(Conference conference);

        /// <summary>Callout - call-back of interface "IDatagridView", which initializes the group call out </summary>
        void StartConference(Siemens.Runtime.Uri CallOutAddress, bool bVoiceOnly);
        
        /// <summary>
        /// Call-back of interface "IDatagridView".
        /// </summary>
		void Delete();

        /// <summary>
        /// A list of the selected rows
        /// </summary>
		DataGridViewSelectedRowCollection SelectedRows { get; }	// call-back of interface "IDatagridView", which simply returns the current SelectedRows

        /// <summary>(2.00.02) Property is true, if there is a row selected, with a conference (the row is bound to) which is of type "Static"</summary>
        bool DeleteEnabled { get; }

		/// <summary>Callout - property is true, if there is a row selected, with a conference (the row is bound to)</summary>
		bool StartConferenceEnabled { get; }

	} // end of interface IDatagridView
} // end of namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
