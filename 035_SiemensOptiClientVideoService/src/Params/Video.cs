using Siemens.OptiClient.VideoService.Config.Smartlayout;
using System;
using SerializeAttribute = Siemens.OptiClient.Serialization.SerializeAttribute;
using StorageRelevancy = Siemens.OptiClient.Serialization.StorageRelevancy;

namespace Siemens.OptiClient.VideoService.Params
{
    /// <summary>
    /// Serializable parameter for the video service.
    /// </summary>
    public class Video
    {
        /// <summary>
        /// Defaults to false, the value kept until a saved user setting is loaded.
        /// </summary>
        private bool m_bChecked;
        /// <summary>
        /// Carries no Serialize attribute, unlike the other properties, so it starts as false in
        /// every session.
        /// </summary>
        private bool m_bVideoCall;
        /// <summary>
        /// Starts as an empty list, so Schemes returns an empty list rather than null when nothing
        /// is loaded.
        /// </summary>
        private Serialization.List<Schema> m_listSchemes = new Serialization.List<Schema>();
        /// <summary>
        /// Created up front so the layout configuration exists before any saved value is applied.
        /// </summary>
        private VideoConfiguration m_VideoConfig = new VideoConfiguration();
        /// <summary>
        /// Default sort value of 15, kept until an app-level setting replaces it.
        /// </summary>
        private int m_iPreference = 15;

        /// <summary>
        /// Creates a new instance of Video.
        /// </summary>

        public Video() { }

        /// <summary>
        /// Reference to the schemes. Please notice the attributed serialization.
        /// </summary>
        [Serialize(StorageRelevancy.App)]
        public Serialization.List<Schema> Schemes
        {
            get { return m_listSchemes; }
            // Any value is stored as given, including null.
            set { m_listSchemes = value; }
        }

        /// <summary>
        /// Real camera Url.
        /// </summary>
        public string CameraReal => "";

        /// <summary>
        /// Getter and Setter for Checked. Notice the attributed serialization.
        /// </summary>
        [Serialize(StorageRelevancy.User)]
        public Boolean Checked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; }
        }

        /// <summary>
        /// Getter and setter for sort value
        /// </summary>
        [Serialize(StorageRelevancy.App)]
        public int Preference
        {
            get { return m_iPreference; }
            set { m_iPreference = value; }
        }

        /// <summary>
        /// Getter and setter indicating if connection must be video call
        /// </summary>
        public Boolean VideoCall
        {
            get { return m_bVideoCall; }
            set { m_bVideoCall = value; }
        }

        /// <summary>
        /// Videoconfiguration Smartlayout
        /// </summary>
        [Serialize(StorageRelevancy.User)]
        public VideoConfiguration VideoConfiguration
        {
            get { return m_VideoConfig; }
            set { m_VideoConfig = value; }
        }
    }
}
