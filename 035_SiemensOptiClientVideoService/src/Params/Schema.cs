using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.VideoService.Params
{
    /// <summary>
    /// A named video scheme: the camera it uses. The first scheme in the list whose camera is
    /// present is the active one.
    /// </summary>
    public class Schema
    {
        private string m_sText = "";
        private string m_sDevice = "";

        public Schema()
        {
        }

        [Serialize(StorageRelevancy.App)]
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value == null ? "" : value; }
        }

        /// <summary>
        /// The name of the camera.
        /// </summary>
        [Serialize(StorageRelevancy.App)]
        public string Device
        {
            get { return m_sDevice; }
            set { m_sDevice = value == null ? "" : value; }
        }

        public override string ToString()
        {
            return m_sText;
        }
    }
}
