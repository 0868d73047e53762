using System;
using Siemens.OptiClient.VideoService.Params;

namespace Siemens.OptiClient.VideoService
{
    /// <summary>
    /// The cameras present and the video schemes: the active scheme is the first one in the list
    /// whose camera is present. A camera that comes and that no scheme names is reported as new.
    /// </summary>
    public class VideoManager
    {
        public delegate void DeviceAddedEventHandler(string sDevice);

        /// <summary>
        /// A camera came that no scheme names.
        /// </summary>
        public event DeviceAddedEventHandler DeviceAdded;

        /// <summary>
        /// Another camera became active, or the picture is to show anew (e.g. mirrored).
        /// </summary>
        internal event EventHandler ConfigurationChanged;

        private Video m_param;
        private string[] m_arrDevices = new string[0];
        private Schema m_schemaActive;
        private string m_sActiveDevice;

        public VideoManager(Video param)
        {
            m_param = param;
        }

        /// <summary>
        /// The names of the cameras present.
        /// </summary>
        public string[] Devices
        {
            get { return m_arrDevices; }
        }

        /// <summary>
        /// The first scheme whose camera is present; null for none.
        /// </summary>
        public Schema ActiveSchema
        {
            get { return m_schemaActive; }
        }

        /// <summary>
        /// Takes the cameras now present and reports each new one that no scheme names.
        /// </summary>
        public void SetDevices(string[] arrDevices)
        {
            string[] arrOld = m_arrDevices;
            m_arrDevices = arrDevices;
            UpdateActiveSchema(false);
            foreach (string sDevice in arrDevices)
            {
                if (Array.IndexOf(arrOld, sDevice) < 0 && !IsConfigured(sDevice) && DeviceAdded != null)
                {
                    DeviceAdded(sDevice);
                }
            }
        }

        /// <summary>
        /// Puts the scheme first in the list, so its camera is used when present.
        /// </summary>
        public void AddPrioritySchema(Schema schema)
        {
            m_param.Schemes.Insert(0, schema);
            UpdateActiveSchema(false);
        }

        /// <summary>
        /// The schemes or the configuration were changed (options); bReload shows the picture anew
        /// even when the camera stays.
        /// </summary>
        public void VideoSchemaListConfigurationChanged(bool bReload)
        {
            UpdateActiveSchema(bReload);
        }

        private bool IsConfigured(string sDevice)
        {
            foreach (Schema schema in m_param.Schemes)
            {
                if (schema.Device == sDevice)
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateActiveSchema(bool bReload)
        {
            Schema schemaActive = null;
            foreach (Schema schema in m_param.Schemes)
            {
                if (Array.IndexOf(m_arrDevices, schema.Device) >= 0)
                {
                    schemaActive = schema;
                    break;
                }
            }
            string sActiveDevice = schemaActive == null ? null : schemaActive.Device;
            bool bChanged = schemaActive != m_schemaActive || sActiveDevice != m_sActiveDevice;
            m_schemaActive = schemaActive;
            m_sActiveDevice = sActiveDevice;
            if ((bChanged || bReload) && ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }
    }
}
