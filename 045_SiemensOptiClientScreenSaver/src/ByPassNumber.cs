/*
 * Holds one bypass entry, a description paired with a number, and marks both string properties for
 * serialization with the settings.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.ScreenSaver
{
    public class ByPassNumber
    {
        private string m_sDescription;
        private string m_sNumber;

        /// <summary>
        /// Chains to the two-argument constructor with empty strings, so neither property starts
        /// out null.
        /// </summary>
        public ByPassNumber()
            : this("", "")
        {
        }

        public ByPassNumber(string sDescription, string sNumber)
        {
            this.Number = sNumber;
            this.Description = sDescription;
        }

        [Serialize(StorageRelevancy.Settings)]
        public string Description
        {
            get { return m_sDescription; }
            set { m_sDescription = value; }
        }

        [Serialize(StorageRelevancy.Settings)]
        public string Number
        {
            get { return m_sNumber; }
            set { m_sNumber = value; }
        }
    }
}
