using System;
using fenlaVik;
using Xunit;

namespace UCCollaborationLib.Tests
{
    public class PresenceTests
    {
        /// <summary>
        /// The availability a contact card shows for a presence text: the API state names the
        /// connector passes on, the enum names and the client's words. The availability type is
        /// embedded in the provider, so it is read by name.
        /// </summary>
        [Theory]
        [InlineData("free", "ucAvailabilityFree")]
        [InlineData("available", "ucAvailabilityFree")]
        [InlineData("freeidle", "ucAvailabilityFreeIdle")]
        [InlineData("ucAvailabilityFreeIdle", "ucAvailabilityFreeIdle")]
        [InlineData("busy", "ucAvailabilityBusy")]
        [InlineData("in-a-meeting", "ucAvailabilityBusy")]
        [InlineData("BusyIdle", "ucAvailabilityBusyIdle")]
        [InlineData("ucAvailabilityBusyIdle", "ucAvailabilityBusyIdle")]
        [InlineData("away", "ucAvailabilityAway")]
        [InlineData("unavailable", "ucAvailabilityAway")]
        [InlineData("TemporarilyAway", "ucAvailabilityTemporarilyAway")]
        [InlineData("ucAvailabilityTemporarilyAway", "ucAvailabilityTemporarilyAway")]
        [InlineData("DoNotDisturb", "ucAvailabilityDoNotDisturb")]
        [InlineData("offline", "ucAvailabilityOffline")]
        [InlineData("none", "ucAvailabilityNone")]
        [InlineData(" Busy ", "ucAvailabilityBusy")]
        [InlineData("unknow", "ucAvailabilityNone")]
        [InlineData("", "ucAvailabilityNone")]
        [InlineData(null, "ucAvailabilityNone")]
        public void PresenceTextGivesItsAvailability(string presence, string availability)
        {
            object result = typeof(ContactManagerOpenScape).GetMethod("ConvertPresenceStatus").Invoke(null, new object[] { presence });
            Assert.Equal(availability, result.ToString());
        }

        /// <summary>
        /// A contact card asks the contact for its availability: the one its presence text gives.
        /// </summary>
        [Fact]
        public void ContactReportsTheAvailabilityOfItsPresence()
        {
            ContactOpenScape contact = new ContactOpenScape(null, "Berger", "anna@example.com", "1", "anna@example.com", "busy", "");
            System.Reflection.MethodInfo method = typeof(ContactOpenScape).GetMethod("GetContactInformation");
            object type = Enum.Parse(method.GetParameters()[0].ParameterType, "ucPresenceAvailability");
            Assert.Equal("ucAvailabilityBusy", method.Invoke(contact, new object[] { type }).ToString());
        }

        /// <summary>
        /// A contact's settings answer the Exchange entry id under the key the library asks with:
        /// category 2 in the high bits, as the other keys carry theirs, over the entry's number 2.
        /// </summary>
        [Fact]
        public void ContactSettingsAnswerTheExchangeEntryIdKey()
        {
            System.Reflection.MethodInfo method = typeof(ContactSettingDictionaryOpenscape).GetMethod("TryGetValue");
            object[] args = { Enum.ToObject(method.GetParameters()[0].ParameterType, 0x20000002), null };
            Assert.True((bool)method.Invoke(new ContactSettingDictionaryOpenscape(), args));
        }

        /// <summary>
        /// When the per-user folder cannot be made, the contact manager writes its starting contact
        /// list under the bare file name, where it reads the list from, instead of failing.
        /// </summary>
        [Fact]
        public void ContactManagerStartsWithItsListWhenTheUserFolderCannotBeMade()
        {
            System.Reflection.FieldInfo list = typeof(ContactManagerOpenScape).GetField("current_ContactList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object oldList = list.GetValue(null);
            string sOldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string sOldDirectory = Environment.CurrentDirectory;
            // A file where the folder's parent should be, so the folder cannot be made.
            string sFile = System.IO.Path.GetTempFileName();
            string sDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(sDirectory);
            try
            {
                list.SetValue(null, null);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sFile);
                Environment.CurrentDirectory = sDirectory;
                ContactManagerOpenScape manager = new ContactManagerOpenScape();
                Assert.Equal(new[] { "Contoso 1", "Contoso 2" }, Array.ConvertAll(manager.GetContactList().Contact, c => c.Name));
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(sDirectory, "contactList.xml")));
            }
            finally
            {
                Environment.CurrentDirectory = sOldDirectory;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sOldConfig);
                list.SetValue(null, oldList);
                System.IO.Directory.Delete(sDirectory, true);
                System.IO.File.Delete(sFile);
            }
        }

        /// <summary>
        /// An existing contact file that cannot be read keeps its bytes; the manager starts with
        /// its sample list.
        /// </summary>
        [Fact]
        public void ContactManagerKeepsAContactFileItCannotRead()
        {
            System.Reflection.FieldInfo list = typeof(ContactManagerOpenScape).GetField("current_ContactList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object oldList = list.GetValue(null);
            string sOldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string sDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string sFile = System.IO.Path.Combine(sDirectory, "Fabrikam", "contactcardapplication", "contactList.xml");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sFile));
            System.IO.File.WriteAllText(sFile, "<ContactCardList><Contact>");
            try
            {
                list.SetValue(null, null);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sDirectory);
                ContactManagerOpenScape manager = new ContactManagerOpenScape();
                Assert.Equal(2, manager.GetContactList().Contact.Length);
                Assert.Equal("<ContactCardList><Contact>", System.IO.File.ReadAllText(sFile));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sOldConfig);
                list.SetValue(null, oldList);
                System.IO.Directory.Delete(sDirectory, true);
            }
        }
    }
}
