using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Serialization;
using System.Collections.Generic;

namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
    /// <summary>Interface that provides some own features from a standard datagrid view (Contact etc.) </summary>
    public interface IContactList : IDatagridView
    {

        /// <summary>
        /// A list of the selected contacts
        /// </summary>
        Contact[] SelectedContacts { get; }

        /// <summary>
        /// This takes no arguments and returns nothing, so the implementing list decides how the
        /// new contact is gathered and where it is added.
        /// </summary>
        void CreateNewContact();

        /// <summary>
        /// Makes a not visible rows visible
        /// </summary>
        void SetRowVisible(Contact contact);

        Dictionary<bool> GroupCollapseArrow { get; }

    } // end of interface IContactList

} // end of namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
