using System;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;

namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
	/// <summary>Interface that provides some own features from a standard datagrid view (ConferenceList etc.) </summary>
	public interface IConferenceList : IDatagridView
	{
        /// <summary>Standard event - Occurs if a new row was selected so that one can be informed, if the focused row has been now changed</summary>
        event EventHandler RowChanged;

        /// <summary>
        /// A list of the selected conferences
        /// </summary>
        Conference[] SelectedConferences { get; }

	} // end of interface IConferenceList
} // end of namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
