/*
 * Parameter set that holds one License object and marks it for serialization with contact storage
 * relevancy.
 */
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Config;

namespace Siemens.OptiClient.PhoneProviderUtils.Hlm
{
    public class HlmProviderParameters : Parameter
    {
        [Serialize(StorageRelevancy.Contact)]
        public Siemens.OptiClient.PhoneProviderUtils.Param.License License
        {
            get { return m_paramLicense; }
        }
        /// <summary>
        /// Created with the instance and exposed read-only, so callers always change this same
        /// object.
        /// </summary>
        Siemens.OptiClient.PhoneProviderUtils.Param.License m_paramLicense = new Siemens.OptiClient.PhoneProviderUtils.Param.License();

        public HlmProviderParameters()
        {
        }
    }
}
