/*
 * Keeps a static registry with at most one Media per MediaTypes value. SetMedia creates or updates
 * the entry for a type, and RemoveMedia drops it. Each registered media's Invoked event is routed
 * through mediaNew_Invoked to MediaInvoked. Additions and removals are reported through MediaAdded
 * and MediaRemoved.
 */
using System.Collections;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Media
{
    public class MediaManager
    {
        #region Constructor
        private MediaManager()
        {
            m_Instance = this;
        }
        #endregion

        #region Media handling

        public delegate void MediaEventHandler(object sender, MediaEventArgs e);

        public static event MediaEventHandler MediaInvoked = null;

        public static event MediaEventHandler MediaAdded = null;

        public static event MediaEventHandler MediaRemoved = null;

        private static ArrayList m_arrMedias = new ArrayList();

        private static MediaManager m_Instance = null;

        /// <summary>
        /// ToArray builds a new array on each read, so callers get a snapshot that later adds and
        /// removes do not change.
        /// </summary>
        public static Media[] Medias => (Media[])m_arrMedias.ToArray(typeof(Media));

        public static void SetMedia(MediaTypes mediaType, bool bEnabled, bool bChecked)
        {
            SetMedia(mediaType, null, bEnabled, bChecked);
        }

        public static void SetMedia(MediaTypes mediaType, string sText, bool bEnabled,
          bool bChecked)
        {
            SetMedia(mediaType, sText, null, bEnabled, bChecked);
        }

        /// <summary>
        /// A null text or tooltip keeps an existing media's value, while bEnabled and bChecked are
        /// always applied.
        /// </summary>
        public static void SetMedia(MediaTypes eMediaType, string sText, string sTooltipText,
            bool bEnabled, bool bChecked)
        {
            Media media = null;

            foreach (Media check in m_arrMedias)
            {
                if (check.MediaType == eMediaType)
                {
                    if (sText != null) check.SetTextTo2(sText);
                    if (sTooltipText != null) check.SetTooltipTextTo2(sTooltipText);
                    check.SetEnabledTo2(bEnabled);
                    check.SetCheckedTo2(bChecked);
                    // Updating an existing media returns here without raising MediaAdded.
                    return;
                }
            }

            media = new Media(eMediaType, sText, sTooltipText);
            media.SetEnabledTo2(bEnabled);
            media.SetCheckedTo2(bChecked);
            // Subscribing here lets invocations of the media reach MediaInvoked; RemoveMedia
            // detaches this same static handler.
            media.Invoked +=new Command.InvokedEventHandler(mediaNew_Invoked);
            m_arrMedias.Add(media);

            if (MediaAdded != null)
            {
                MediaAdded(m_Instance, new MediaEventArgs(media));
            }
        }


        public static void RemoveMedia(MediaTypes mediaType)
        {
            foreach (Media check in m_arrMedias)
            {
                if (check.MediaType == mediaType)
                {
                    m_arrMedias.Remove(check);
                    // A new delegate for the same static method compares equal, so this detaches
                    // the handler added in SetMedia.
                    check.Invoked -= new Command.InvokedEventHandler(mediaNew_Invoked);

                    if (MediaRemoved != null)
                    {
                        MediaRemoved(m_Instance, new MediaEventArgs(check));
                    }
                    // Break leaves the loop right after the list was changed, since continuing the
                    // foreach over a modified ArrayList would throw.
                    break;
                }
            }
        }

        private static void mediaNew_Invoked(object sender, InvokedEventArgs e)
        {
            // Invocations from commands that are not Media are ignored.
            if(MediaInvoked != null && e.Command is Media)
            {
                MediaInvoked(m_Instance, new MediaEventArgs(e.Command as Media));
            }
        }
        #endregion
    }
}
