/*
 * Checks that MediaManager.SetMedia adds a media only once, keeps its text and takes whatever
 * checked state a later call passes. MediaManager is static, so the test unsubscribes its handler
 * and removes the video media in a finally block to leave no state for other tests.
 */
using Siemens.OptiClient.Base;
using Xunit;

namespace Siemens.OptiClient.Media.Tests
{
    public class MediaManagerTests
    {
        [Fact]
        public void MediaToggleTakesTheCheckedStateItIsGivenAndIsAddedOnce()
        {
            int iAdded = 0;
            MediaManager.MediaEventHandler handler = delegate { iAdded++; };
            MediaManager.MediaAdded += handler;
            try
            {
                // This first call creates the video media; afterwards its Checked is false, and
                // the counter records one MediaAdded.
                MediaManager.SetMedia(MediaTypes.Video, "Video", true, false);
                Media media = System.Array.Find(MediaManager.Medias, delegate(Media m) { return m.MediaType == MediaTypes.Video; });
                Assert.False(media.Checked);
                // The second call finds the existing media: Checked turns true, Text stays the
                // same and no second MediaAdded is raised.
                MediaManager.SetMedia(MediaTypes.Video, true, true);
                Assert.True(media.Checked);
                Assert.Equal("Video", media.Text);
                Assert.Equal(1, iAdded);
            }
            finally
            {
                MediaManager.MediaAdded -= handler;
                MediaManager.RemoveMedia(MediaTypes.Video);
            }
        }
    }
}
