/*
 * Tests a translator set up for one dialling location. Global numbers become the digits to dial
 * locally, local dial strings become global numbers again, and the static Reduce strips formatting
 * from a number.
 */
using Siemens.Communication;
using Xunit;

namespace Siemens.Communication.Tests
{
    public class E164AdressTranslatorTests
    {
        /// <summary>
        /// From the data below, "+43 1 2345" becomes "0", then "00", then "4312345". Short
        /// extensions such as "4711" pass through unchanged in both directions.
        /// </summary>
        private E164AdressTranslator _translator = new E164AdressTranslator("49", "89", "0", "00", "0");

        [Theory]
        [InlineData("+49 (0)89 722-12345", "072212345")]
        [InlineData("+49 30 12345", "003012345")]
        [InlineData("+43 1 2345", "0004312345")]
        [InlineData("4711", "4711")]
        public void ToLocalAdressDialsThroughAccessCodeAndPrefixes(string global, string local)
        {
            Assert.Equal(local, _translator.ToLocalAdress(global));
        }

        [Theory]
        [InlineData("072212345", "+498972212345")]
        [InlineData("003012345", "+493012345")]
        [InlineData("0004312345", "+4312345")]
        [InlineData("4711", "4711")]
        public void ToGlobalAdressKeepsExtensionsAndCompletesOutsideNumbers(string local, string global)
        {
            Assert.Equal(global, _translator.ToGlobalAdress(local));
        }

        /// <summary>
        /// When the second flag is false, the "(0)" digit stays in the number ("+490897221"). The
        /// third flag turns letters into keypad digits.
        /// </summary>
        [Fact]
        public void ReduceDropsFormattingTrunkPrefixAndConvertsVanity()
        {
            Assert.Equal("+498972212345", E164AdressTranslator.Reduce("tel:+49 (0)89 / 722-12345", true, true));
            Assert.Equal("+490897221", E164AdressTranslator.Reduce("+49 (0)89 7221", false, true));
            Assert.Equal("08003569377", E164AdressTranslator.Reduce("0800-FLOWERS", true, true));
            Assert.Equal("0800FLOWERS", E164AdressTranslator.Reduce("0800-FLOWERS", true, false));
        }
    }
}
