/*
 * Tests E164Convert, which turns dialled strings into "+country…" form and back using the dial-up
 * settings of a PBX. Each test starts from the same Munich settings built by Munich and changes
 * single fields where a rule depends on them.
 */
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Xunit;

namespace Siemens.OptiClient.PhoneProviderUtils.Tests
{
    public class E164ConvertTests
    {
        /// <summary>
        /// Munich, system 722 with extensions 1000-1999, outside line 0, national 0,
        /// international 00, call-by-call carrier 01013 for long distance.
        /// </summary>
        private static Dialup Munich()
        {
            Dialup dialup = new Dialup();
            dialup.CountryId = "49";
            dialup.CityId = "89";
            dialup.TrunkId = "722";
            dialup.TrunkRange = "1000-1999";
            dialup.AccessOutside = "0";
            dialup.PrefixLongDistance = "0";
            dialup.PrefixInternational = "00";
            dialup.CarrierLongDistance = "01013";
            return dialup;
        }

        [Fact]
        public void ToInternationalReadsExtensionsAndTheOutsideLinePrefixes()
        {
            Dialup dialup = Munich();
            // Traced: "1234" lies in 1000-1999, so it becomes +49, 89, 722, 1234. Next, outside
            // line "0" followed by a number without the national prefix is a Munich city number:
            // +49 89 123456.
            Assert.Equal("+49897221234", E164Convert.ToInternational("1234", dialup));
            Assert.Equal("+4989123456", E164Convert.ToInternational("0 123456", dialup));
            // Outside line "0", then national "0" and "30", gives Berlin. The next line also
            // strips carrier 01013 after the outside line, and the last reads international "00"
            // plus "44".
            Assert.Equal("+4930123456", E164Convert.ToInternational("0 030/123456", dialup));
            Assert.Equal("+4930123456", E164Convert.ToInternational("0 01013 030 123456", dialup));
            Assert.Equal("+441234567", E164Convert.ToInternational("0-0044-1234567", dialup));
            // beyond the rules: already international, an extension out of range, feature codes
            Assert.Equal("+49897221234", E164Convert.ToInternational("+49 (0)89 722-1234", dialup));
            Assert.Equal("123", E164Convert.ToInternational("123", dialup));
            Assert.Equal("*44#", E164Convert.ToInternational("*44#", dialup));
        }

        [Fact]
        public void ToLocalDialsTheShortestWayBack()
        {
            Dialup dialup = Munich();
            Assert.Equal("1234", E164Convert.ToLocal("+49 89 722 1234", dialup));
            Assert.Equal("0123456", E164Convert.ToLocal("+4989123456", dialup));
            // Berlin dials outside "0", carrier "01013", national "0", then "301234", giving
            // "0010130301234". Abroad dials outside "0" then "00" then "441234567".
            Assert.Equal("0010130301234", E164Convert.ToLocal("+49 30 1234", dialup));
            Assert.Equal("000441234567", E164Convert.ToLocal("+44 1234567", dialup));
            // a number of the own system outside the extension range goes out over the city
            Assert.Equal("07229999", E164Convert.ToLocal("+49897229999", dialup));
            // +49897229999 is in Munich but 9999 is outside the range, so it is dialled as the
            // city number "0"+"7229999". Input without "+" is returned as is.
            Assert.Equal("0815", E164Convert.ToLocal("0815", dialup));
        }

        [Fact]
        public void WithoutARangeEveryNumberNotStartingWithTheOutsideLineIsAnExtension()
        {
            Dialup dialup = Munich();
            dialup.TrunkRange = "";
            // With no range, "555" is an extension of 722, and the conversion reverses it. With no
            // outside line either, "555" becomes a Munich city number, +4989555.
            Assert.Equal("+4989722555", E164Convert.ToInternational("555", dialup));
            Assert.Equal("555", E164Convert.ToLocal("+4989722555", dialup));
            dialup.AccessOutside = "";
            Assert.Equal("+4989555", E164Convert.ToInternational("555", dialup));
        }

        [Fact]
        public void ReduceDropsSeparatorsAndReadsVanityLetters()
        {
            // Separators and the "(0)" after the country code are removed. In "(089)" only the
            // parentheses go and the leading 0 stays. By default letters are kept; the RFC3966
            // mode maps CALLNOW to 2255669, and "*" and "#" survive.
            Assert.Equal("+498972212345", E164Convert.Reduce("+49 (0) 89 / 722-123.45"));
            Assert.Equal("0891234", E164Convert.Reduce("(089) 1234"));
            Assert.Equal("+4989CALLNOW", E164Convert.Reduce("+49 89 CALL-NOW"));
            Assert.Equal("+49892255669", E164Convert.Reduce("+49 89 CALL-NOW", true, E164Convert.VanityModes.RFC3966));
            Assert.Equal("2255*#", E164Convert.VanityToNumber("call*#"));
        }
    }
}
