/*
 * Checks how a TellMeWhen alert's expiry, given in DateTime ticks, decides whether the alert
 * counts as lasting for ever, and checks that trigger types, trigger values and notification types
 * compare by id and text.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Base.Contacts;
using Xunit;

namespace Siemens.OptiClient.TellMeWhenService.Tests
{
    public class TellMeWhenTests
    {
        /// <summary>
        /// Every field is fixed except the expiry, which is either DateTime ticks or the
        /// EXPIRY_UNTIL_IT_HAPPENS constant.
        /// </summary>
        private static TellMeWhenInfo NewAlert(long lExpiry)
        {
            return new TellMeWhenInfo("1", "me", "anna", new TriggerType("presence", "Presence"), new TriggerValue("available", "Available"),
                lExpiry, new TellMeWhenNotificationType("3", "POPUP"), new Contact(), TimeSpan.FromHours(4));
        }

        [Fact]
        public void AnAlertLastsForEverWhenItExpiresMoreThanTwoDaysAheadOrOnlyWhenItHappens()
        {
            // Five days ahead counts as for ever and one day ahead does not. A four-hour expiry
            // comes back unchanged through NotificationExpiryDateTime. The until-it-happens
            // constant is for ever, while an alert from the parameterless constructor is not.
            Assert.True(NewAlert(DateTime.Now.AddDays(5).Ticks).IsItForEver);
            Assert.False(NewAlert(DateTime.Now.AddDays(1).Ticks).IsItForEver);
            DateTime dtExpiry = DateTime.Now.AddHours(4);
            Assert.Equal(dtExpiry, NewAlert(dtExpiry.Ticks).NotificationExpiryDateTime);
            Assert.True(NewAlert(TellMeWhenInfo.EXPIRY_UNTIL_IT_HAPPENS).IsItForEver);
            Assert.False(new TellMeWhenInfo().IsItForEver);
        }

        [Fact]
        public void TriggersAndNotificationsAreEqualByIdAndTextAndKeyDictionaries()
        {
            Dictionary<TriggerValue, string> dictionary = new Dictionary<TriggerValue, string>();
            dictionary[new TriggerValue("available", "Available")] = "green";
            // A new but equal instance finds the stored key, so hashing agrees with Equals;
            // changing only the text gives a different key.
            Assert.Equal("green", dictionary[new TriggerValue("available", "Available")]);
            Assert.False(dictionary.ContainsKey(new TriggerValue("available", "Verfügbar")));

            Assert.True(new TriggerType("presence", "Presence") == new TriggerType("presence", "Presence"));
            Assert.True(new TriggerType("presence", "Presence") != null);
            Assert.True((TriggerType)null == null);
            // Equal id and text do not make different types equal. A null id makes the
            // TriggerValue constructor throw NullReferenceException.
            Assert.False(new TellMeWhenNotificationType("3", "POPUP").Equals(new TriggerType("3", "POPUP")));
            Assert.Throws<NullReferenceException>(() => new TriggerValue(null, "Available"));
        }
    }
}
