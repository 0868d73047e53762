/*
 * Holds the user-specific, serialised list of button strings for a lines bar; the list is created
 * once and changed in place through the getter-only Buttons property.
 */
using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Device.Params
{
    public class LinesBarcontrolParams
    {
        #region private fields

        private List<String> m_listButtons = new List<string>();

        #endregion //private fields

        #region public property

        [Serialize(StorageRelevancy.UserSpecific)]
        public List<string> Buttons
        {
            get { return m_listButtons; }
        }
        #endregion //public property
    }
}
