/*
 * Stores string-to-string custom fields tied to the integer passed at construction. Set and Remove
 * raise ItemChanged with the key and its new value, so listeners can follow edits without polling.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public class CustomFieldsManager : Siemens.Collections.Generic.DictionaryManager<string, string>
    {
        public event Siemens.Collections.Generic.DictionaryManager<string, string>.ItemEventHandler ItemChanged;

        private int m_iCntContact = -1;

        public CustomFieldsManager(int iCntContact)
        {
            m_iCntContact = iCntContact;
        }

        public int CntContact
        {
            get
            {
                return m_iCntContact;
            }
        }

        /// <summary>
        /// Returns null for a missing key, so callers cannot tell a missing key from one stored
        /// with a null value.
        /// </summary>
        public string Get(string sKey)
        {
            if (ContainsKey(sKey))
            {
                return this[sKey];
            }
            else
            {
                return null;
            }
        }

        public void Set(string sKey, string sValue)
        {
            if (ContainsKey(sKey))
            {
                // An unchanged value raises no event. For example, calling Set("a", "x") twice
                // fires ItemChanged once: the first call adds the key, and the second compares
                // equal.
                if (string.Compare(this[sKey], sValue) != 0)
                {
                    this[sKey] = sValue;
                    if (ItemChanged != null) ItemChanged(this,
                        new Siemens.Collections.Generic.DictionaryManager<string, string>.ItemEventArgs(sKey, sValue));
                }
            }
            else
            {
                Add(sKey, sValue);
                if (ItemChanged != null) ItemChanged(this,
                    new Siemens.Collections.Generic.DictionaryManager<string, string>.ItemEventArgs(sKey, sValue));
            }
        }

        public void Remove(string sKey)
        {
            base.Remove(sKey);
            // The event carries a null value to mark a removal.
            if (ItemChanged != null) ItemChanged(this,
                new Siemens.Collections.Generic.DictionaryManager<string, string>.ItemEventArgs(sKey, null));
        }
    }
}
