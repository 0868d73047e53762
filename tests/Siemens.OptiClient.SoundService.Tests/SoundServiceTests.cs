/*
 * Checks the commands of a SoundService subclass built with fixed constructor flags: which
 * commands are available, and whether each is enabled as IsConnected changes. Both tests use one
 * static service, and the first expects it to start disconnected.
 */
using Siemens.OptiClient.SoundService;
using Xunit;

namespace Siemens.OptiClient.SoundService.Tests
{
    public class SoundServiceTests
    {
        /// <summary>
        /// A provider's sound service offering green, red and mute, connected as the test says.
        /// </summary>
        private class ProviderSoundService : SoundService
        {
            public ProviderSoundService()
                : base(null, false, true, true, true, false, false, false, true, true, false)
            {
            }

            public void SetConnected(bool bConnected)
            {
                // IsConnected belongs to the base class, and the commands' Enabled follows it.
                IsConnected = bConnected;
            }
        }

        /// <summary>
        /// The commands' manager takes a unique id, so the process has one sound service.
        /// </summary>
        private static readonly ProviderSoundService service = new ProviderSoundService();

        [Fact]
        public void CommandsAreEnabledWhileTheServiceIsConnected()
        {
            Assert.False(service.GreenCommand.Enabled);

            service.SetConnected(true);
            Assert.True(service.GreenCommand.Enabled);
            Assert.True(service.RedCommand.Enabled);
            Assert.True(service.MuteCommand.Enabled);

            // Ends disconnected, the state the shared service was created in.
            service.SetConnected(false);
            Assert.False(service.GreenCommand.Enabled);
            Assert.False(service.MuteCommand.Enabled);
        }

        [Fact]
        public void CommandsNotOfferedAreThereButUnavailable()
        {
            Assert.True(service.GreenCommand.Available);
            Assert.False(service.FreesetCommand.Available);
            Assert.False(service.SecondsetCommand.Available);
            // All seven commands exist whether offered or not; the ones not offered are only
            // unavailable.
            Assert.Equal(7, service.SoundCommands.Length);
            // Lookup by the name Mute returns the same object as the property.
            Assert.Same(service.MuteCommand, service.GetSoundCommand("Mute"));
        }
    }
}
