/*
 * Carries the media affected by an added, removed or invoked event raised by MediaManager.
 */
namespace Siemens.OptiClient.Media
{
    public class MediaEventArgs : System.EventArgs
    {
        private Media m_Media = null;

        public MediaEventArgs(Media media)
        {
            m_Media = media;
        }

        public Media Media
        {
            get {return m_Media;}
        }
    }
}
