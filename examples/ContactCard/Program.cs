using System;
using System.Threading;
using fenlaVik;

namespace UCCollaborationLib.Example
{
    /// <summary>
    /// Outlook's part with its instant-messaging provider: gets the provider's client and
    /// automation interfaces, shows a contact's presence as an open contact card does (read each
    /// second for ten seconds) and starts a call from the card. Outlook binds to the provider late,
    /// through its own copy of the type library; the provider's copy is embedded in it, so the
    /// calls here are late-bound too.
    /// Usage: UCCollaborationLib.Example.exe [contact] [number]
    /// </summary>
    class Program
    {
        static dynamic Value(string type, string name)
        {
            return Enum.Parse(typeof(fenlaVikOffice).Assembly.GetType("UCCollaborationLib." + type), name);
        }

        static int Main(string[] args)
        {
            string uri = args.Length > 0 ? args[0] : "anna@example.com";
            string version = "16.0.0.0";

            dynamic office = new fenlaVikOffice();
            office.GetAuthenticationInfo(version);
            dynamic client = office.GetInterface(version, Value("OIInterface", "oiInterfaceILyncClient"));
            dynamic automation = office.GetInterface(version, Value("OIInterface", "oiInterfaceIAutomation"));

            dynamic contact = client.ContactManager.GetContactByUri(uri);
            if (contact == null)
            {
                Console.WriteLine("No contact " + uri);
                return 1;
            }
            Array types = Array.CreateInstance(typeof(fenlaVikOffice).Assembly.GetType("UCCollaborationLib.ContactInformationType"), 2);
            types.SetValue(Value("ContactInformationType", "ucPresenceAvailability"), 0);
            types.SetValue(Value("ContactInformationType", "ucPresenceActivityId"), 1);
            string shown = null;
            for (int i = 0; i < 10; i++)
            {
                dynamic information = contact.BatchGetContactInformation(types);
                string presence = information.GetValueAt(0) + " (" + information.GetValueAt(1) + ")";
                if (presence != shown)
                    Console.WriteLine("Presence of " + uri + ": " + presence);
                shown = presence;
                Thread.Sleep(1000);
            }

            Array settings = Array.CreateInstance(typeof(fenlaVikOffice).Assembly.GetType("UCCollaborationLib.AutomationModalitySettings"), args.Length > 1 ? 1 : 0);
            Array datas = new string[settings.Length];
            if (args.Length > 1)
            {
                settings.SetValue(Value("AutomationModalitySettings", "uiaConversationContextRemoteEndpointUri"), 0);
                datas.SetValue("tel:" + args[1], 0);
            }
            automation.StartConversation(Value("AutomationModalities", "uiaConversationModeAudio"), (Array)new string[] { uri }, settings, datas);
            Console.WriteLine("Call started with " + uri);
            return 0;
        }
    }
}
