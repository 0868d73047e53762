/*
 * Tests AudioManager.Instance against the sound cards that Device.GetDevices reports. SchemaOf
 * builds a schema whose voice in, voice out and ringer all name one card under the sound card
 * controller, and SetSchemaArrayList installs a list of such schemas. The tests check which schema
 * becomes active and whether the main channel's volume reaches the card's speakers channel. All
 * tests share the one instance, so each first installs its own list.
 */
using System;
using Siemens.Audio;
using Siemens.OptiClient.SoundService.Audio;
using Xunit;

namespace Siemens.OptiClient.SoundService.Tests
{
    /// <summary>
    /// The audio manager on the winmm stand-in's cards "Onboard Audio" and "USB Headset".
    /// </summary>
    public class AudioManagerTests
    {
        private static Schema SchemaOf(string sText, string sSoundcard)
        {
            Schema schema = new Schema(sText);
            schema.ControllerName = SoundcardController.ControllerText;
            schema.VoiceInSoundcard.Text = sSoundcard;
            schema.VoiceOutSoundcard.Text = sSoundcard;
            schema.RingerSoundcard.Text = sSoundcard;
            return schema;
        }

        private static Siemens.Audio.Channel SpeakersOf(string sSoundcard)
        {
            // Finds the card by name and returns its speakers channel, so the tests can read the
            // volume at the device itself.
            return Array.Find(Device.GetDevices(), d => d.Name == sSoundcard).GetChannel(Destinations.Speakers);
        }

        [Fact]
        public void ChannelVolumeGoesToTheMixerAndBack()
        {
            AudioManager manager = AudioManager.Instance;
            Serialization.List<Schema> schemas = new Serialization.List<Schema>();
            schemas.Add(SchemaOf("Onboard", "Onboard Audio"));
            manager.SetSchemaArrayList(schemas, true, true);

            Assert.Equal("Onboard", manager.ActiveSchema.Text);
            manager.ChannelMain.Volume = 40000;
            Assert.Equal(40000, manager.ChannelMain.Volume);
            // Reading the card's channel shows the value reached the mixer, not just ChannelMain.
            Assert.Equal(40000, SpeakersOf("Onboard Audio").Volume);
        }

        [Fact]
        public void TheFirstSchemaWhoseCardsArePresentIsActive()
        {
            AudioManager manager = AudioManager.Instance;
            Serialization.List<Schema> schemas = new Serialization.List<Schema>();
            // Dock Audio is not among the cards, so this first schema is passed over and Headset,
            // second, becomes active.
            schemas.Add(SchemaOf("Docked", "Dock Audio"));
            schemas.Add(SchemaOf("Headset", "USB Headset"));
            object channelReported = null;
            // The handler keeps the sender to show the event passed the new main channel. It is
            // detached right after so it does not stay on the shared instance.
            EventHandler handler = delegate(object sender, EventArgs e) { channelReported = sender; };
            manager.ChannelMainChanged += handler;
            manager.SetSchemaArrayList(schemas, true, true);
            manager.ChannelMainChanged -= handler;

            Assert.Equal("Headset", manager.ActiveSchema.Text);
            // A schema whose card is absent shows its text in parentheses.
            Assert.Equal("(Docked)", schemas[0].ToString());
            Assert.Same(manager.ChannelMain, channelReported);
            manager.ChannelMain.Volume = 12345;
            Assert.Equal(12345, SpeakersOf("USB Headset").Volume);
        }

        [Fact]
        public void WithoutAPresentSchemaThereAreNoChannels()
        {
            AudioManager manager = AudioManager.Instance;
            Serialization.List<Schema> schemas = new Serialization.List<Schema>();
            schemas.Add(SchemaOf("Docked", "Dock Audio"));
            manager.SetSchemaArrayList(schemas, true, true);

            // With no schema present, ActiveSchema and both channels are null rather than keeping
            // an earlier test's values.
            Assert.Null(manager.ActiveSchema);
            Assert.Null(manager.ChannelMain);
            Assert.Null(manager.ChannelRinger);
        }
    }
}
