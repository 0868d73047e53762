using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.VideoService.Config.Smartlayout
{
    /// <summary>
    /// How the own picture shows: mirrored or not, and whether its window opens when video becomes
    /// available (either as set, or as it was when last closed).
    /// </summary>
    public class VideoConfiguration
    {
        private bool m_bMirrored;
        private bool m_bConfirmationWindowStatus;
        private bool m_bUsePreviousConfirmationWindowStatus;

        [Serialize(StorageRelevancy.User)]
        public bool Mirrored
        {
            get { return m_bMirrored; }
            set { m_bMirrored = value; }
        }

        /// <summary>
        /// The window of the own picture opens when video becomes available.
        /// </summary>
        [Serialize(StorageRelevancy.User)]
        public bool ConfirmationWindowStatus
        {
            get { return m_bConfirmationWindowStatus; }
            set { m_bConfirmationWindowStatus = value; }
        }

        /// <summary>
        /// ConfirmationWindowStatus follows the window, so it opens as it was when last closed.
        /// </summary>
        [Serialize(StorageRelevancy.User)]
        public bool UsePreviousConfirmationWindowStatus
        {
            get { return m_bUsePreviousConfirmationWindowStatus; }
            set { m_bUsePreviousConfirmationWindowStatus = value; }
        }
    }
}
