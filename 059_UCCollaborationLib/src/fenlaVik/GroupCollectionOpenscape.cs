/*
 * Builds the group collection handed to the contact manager. It holds exactly one group,
 * "GRP-OPEN", filled with one ContactOpenScape per card in the manager's contact list plus a fixed
 * self contact. Callers read it through Count, an enumerator over the list and a bounds-checked
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Runtime.InteropServices;
using log4net;

using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;

using olkContactCardLibrary;


namespace fenlaVik
{
    using UCCollaborationLib;

    [ComVisible(true)]
    public class GroupCollectionOpenscape : UCCollaborationLib.GroupCollection, IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Contains exactly one GroupOpenscape once the constructor finishes.
        /// </summary>
        List<GroupOpenscape> groupCollection = new List<GroupOpenscape>();
        private static readonly ILog log = LogManager.GetLogger("GroupCollection");


        public GroupCollectionOpenscape(ContactManagerOpenScape contactMgn )
        {
           GroupOpenscape groupOSC = new GroupOpenscape(contactMgn, "GRP-OPEN", "Group OpenScape");
            ContactOpenScape contactOSC = null;

           // Read once, at construction. Cards added to the manager later do not appear in this
           // collection.
           ContactCardList osContactCardList = contactMgn.GetContactList();
            foreach (ContactCardType con in osContactCardList.Contact)
            {
                // Each contact takes its URI, user ID, presence status and custom location from
                // the card. The card's primary email fills two of the arguments.
                contactOSC = new ContactOpenScape(contactMgn, con.primaryemail, con.URI, con.userID, con.primaryemail, con.presencestatus, con.presencecustomlocation);                
                groupOSC.AddContact(contactOSC);
            }
   
            //Add self contact info here
            contactOSC = new ContactOpenScape(contactMgn, "self@system", "SIP", "internalself@system", "internalself@system", "ucAvailabilityNone", "");
            // The self contact is added after every card, so it is always last in the group.
            groupOSC.AddContact(contactOSC);

            groupCollection.Add(groupOSC);

        }


        /// <summary>
        /// Each read is logged. With the single group built by the constructor, the value is 1.
        /// </summary>
        public int Count
        {
            get
            {
                log.Debug("Group Collection Count property: " + groupCollection.Count); 
                return groupCollection.Count;

            }
        }

        /// <summary>
        /// Enumerates the underlying list directly, yielding the GroupOpenscape objects in
        /// insertion order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ((System.Collections.IEnumerable)groupCollection).GetEnumerator();
            
        }

        public UCCollaborationLib.GroupCollection GetGroupsByType(GroupType _groupType)
        {

            log.Debug("GetGroupsByType");
            throw new NotImplementedException();

        }

        public int IndexOf(Group _group)
        {
           
            log.Debug("IndexOf");
            throw new NotImplementedException();

        }

        public bool TryGetGroup(string _groupName, out Group _value)
        {

            log.Debug("TryGetGroup");
            throw new NotImplementedException();

        }

        /// <summary>
        /// Out-of-range indexes return null instead of throwing. With one group, index 0 returns
        /// it, while 1 or -1 returns null.
        /// </summary>
        public Group this[int _index]
        {
            get
            {
                if(_index >= 0 && _index < Count)
                {
                    Group Singlegroup = groupCollection.ElementAt(_index);
                    return Singlegroup;
                }
                else
                    return null;
            }
        }


#region IConnectionPointContainer & IConnectionPoint Members

            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
            {
                throw new NotImplementedException();
            }

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                throw new NotImplementedException();
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                throw new NotImplementedException();
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                throw new NotImplementedException();
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                throw new NotImplementedException();
            }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
            {
                throw new NotImplementedException();
            }

            public void Unadvise(int dwCookie)
            {
                throw new NotImplementedException();
            }

#endregion




    }


}
