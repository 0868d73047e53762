using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A number the user dialled, as kept in LastDialNumbers.
    /// </summary>
    public class DialedNumberParam : Parameter
    {
        private string m_sNumber = "";

        [Serialize(StorageRelevancy.Settings)]
        public string Number
        {
            get { return m_sNumber; }
            set { m_sNumber = value == null ? "" : value; }
        }
    }
}
