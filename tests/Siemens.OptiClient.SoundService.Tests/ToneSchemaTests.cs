/*
 * Checks ToneSchema loading: the list of known schemas, loading one by country code with its
 * ringer and local tones, and that an unknown code throws PluginException instead of returning
 * false.
 */
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SoundService.Audio.Tones;
using Xunit;

namespace Siemens.OptiClient.SoundService.Tests
{
    /// <summary>
    /// The tone schemas shipped in the sounds folder beside the program.
    /// </summary>
    public class ToneSchemaTests
    {
        [Fact]
        public void TheSchemaOfTheCountryIsLoaded()
        {
            ToneSchema schema = new ToneSchema();
            Assert.Contains(schema.XmlToneSchemas, x => x.Name == "IM");

            // A successful load returns true and fills the tone name lists. Each local tone is
            // then found by name in LocalTone.
            Assert.True(schema.LoadForCountry("IM"));
            Assert.Contains("ring", schema.RingerTones);
            Assert.Contains("busy", schema.LocalToneTones);
            Assert.Equal(425, schema.LocalTone["busy"].PhysicalTone.Frequency1);
        }

        [Fact]
        public void AnUnknownCountryIsALoadError()
        {
            Assert.Throws<PluginException>(() => new ToneSchema().LoadForCountry("XX"));
        }
    }
}
