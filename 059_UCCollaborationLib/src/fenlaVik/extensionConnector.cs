using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using log4net;
using contactcard.remote;

namespace fenlaVik
{
    ////////////////////////////////////////////

    public class extensionConnector : MarshalByRefObject, IServerObject
    {
        private static readonly ILog log = LogManager.GetLogger("ExtensionConn");

        //Extension events
        public event MessageArrivedEvent MessageArrived;

        // Static data
        private static string serverURI = "contactcard.server.remote";

        private static string REMOTECONFIG_FILE_NAME = "remoteconfiguration.xml";

        private static XmlSerializer sdkSerializer = new XmlSerializer(typeof(settings));

        //Reading remote settings, if not present the default will be applied


        TcpServerChannel serverChannel;
        System.Runtime.Remoting.ObjRef internalRef;

        // Read remote settings
        private static settings settings = null;
        private bool serverActive = false;
        private ContactManagerOpenScape _contactManager;

        static int ReqId = 100;



        public extensionConnector()
        {
            log.Debug("Creating extension connector");

            // The contact manager is set before the object is published, so presence requests
            // arriving over remoting find it in place.
            _contactManager = ContactManagerOpenScape.getInstance(fenlaVikOffice.olkversion);
            //Define remote config file either from current directory or appdata path
            ReadRemoteSettings();
            // Settings must already be loaded because the port comes from them. Any failure in
            // this block leaves serverActive false, and SafeInvokeMessageArrived then drops every
            // message.
            try
            {
                string file = Directory.GetCurrentDirectory();
                file += @"\contactcardconnector.server.exe.config";
                log.Debug("Using server remote config file: "+file);

                System.Collections.Hashtable properties = new System.Collections.Hashtable();
                properties["port"] = settings.port;
                // The same string names the channel and is the URI the object is published under,
                // so clients address it by that name on the configured port.
                properties["name"] = serverURI;
                // Only local clients may connect: the full filter level that the client's event
                // subscription needs lets a payload from the network run code.
                properties["rejectRemoteRequests"] = true;

                System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider provider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
                provider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

                serverChannel = new TcpServerChannel(properties, provider);

                ChannelServices.RegisterChannel(serverChannel, false);
                internalRef = RemotingServices.Marshal(this, properties["name"].ToString());
                // Set only once the object is published, and it gates all event delivery.
                serverActive = true;
            }
            catch (RemotingException e)
            {
                log.Error("Could not start the server because of a remoting exception: " + e.Message);
            }
            catch (Exception e)
            {
                log.Error("Could not start the server because of a other exception: " + e.Message);
            }
        }

        /// <summary>
        /// Reads the remote settings, writing a default settings file if none could be read.
        /// </summary>
        /// 
        private void ReadRemoteSettings()
        {

            Stream inputStream = null;
            string destPath = null;
            string destFile = null;
                     
 
            // Settings are static, so the file is read at most once per process and later
            // instances reuse them.
            if (settings == null)
            {
                
                
                log.Debug("ReadRemoteSettings");
                //Try and read from the IDS file in the ProgramData folder
                // Determine Common Application Data folder depending on Win-OS
                if (ContactManagerOpenScape.GetAppdataPath(ref destPath))
                {
                    destFile = Path.Combine(destPath, REMOTECONFIG_FILE_NAME);
                }

                try
                {
                    try
                    {
                        //Open existing file in ProgramData if no custom location for the XML file is defined
                        if (String.IsNullOrEmpty(destFile))
                        {
                            // When no application data path is available, the bare file name is
                            // used, which resolves against the current directory for both reading
                            // and writing the defaults.
                            destFile = REMOTECONFIG_FILE_NAME;
                        }

                        inputStream = new FileStream(destFile, FileMode.Open, FileAccess.Read);
                        log.Info("Opened contact file: " + destFile);
                        // DTDs are rejected, so a file containing one fails like any malformed
                        // file and ends with the defaults.
                        settings = (settings)sdkSerializer.Deserialize(XmlReader.Create(inputStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));  //Desirialize the settings.
                       
                    }
                    catch (Exception e1)  // Give a debug statement if you couldn't find/read file.
                    {
                        // Read failures are only logged. Settings stay null and the defaults are
                        // written below.
                        log.Error("Error reading remote settings file : " + e1);
                       
                    }
                    finally
                    {
                        if (inputStream != null)
                        {
                            inputStream.Close();
                        }
                    }
                }
                finally
                {
                }
            }

            //Create new file if none present from either
            if (settings == null)
                {
                    // A missing or unreadable file is overwritten with server localhost and port
                    // 8383, which then apply for this process.
                    TextWriter setting_output = null;
                    settings = new contactcard.remote.settings();
                    settings.server = "localhost";
                    settings.port = "8383";
                    
                    setting_output = new StreamWriter(destFile);
                    sdkSerializer.Serialize(setting_output, settings);
                    setting_output.Close();
                }
        }




        /// <summary>
        /// This function switches to the GUI through an event and can change attributes
        /// The user has to stay logged onto the local program for it to work, 
        /// unless it's in the tray.
        /// </summary> 
        /// 
        private void SafeInvokeMessageArrived(String _message, String _contactID, String _mode, String _destination)
        {
            if (!serverActive)
                return;

            if (MessageArrived == null)
                return;


            MessageArrivedEvent h = null;



            // Each subscriber is called separately so one failing client does not stop delivery to
            // the others, and a failing one is unsubscribed. Removing it inside the loop works
            // because GetInvocationList returns a copy.
            foreach (MessageArrivedEvent singleCast in MessageArrived.GetInvocationList())
            {

                try
                {
                    h = (MessageArrivedEvent)singleCast;
                    h(_message, _contactID, _mode, _destination);
                }
                catch (Exception e)
                {
                    log.Error("Could not reach the destination: " + e.Message);
                    //Take away that event
                    MessageArrived -= h;
                }
            }


            // This is a substring match, so any message containing "setPresence" also updates
            // presence, and only after all subscribers were notified.
            if (_message.Contains("setPresence"))
            {
                log.Debug("Set contact presence");
                SetPresence(_contactID, _mode);
            }

        }

        public void SetPresence(String strContact, String strMode)
        {
            // A null location leaves the contact's custom location unchanged.
            SetPresenceAndLocation(strContact, strMode, null, false);
        }

        public void SetPresence(String strContact, String strMode, String strCustomLocation, bool bUseOnlyCurrentContacts = false)
        {
            SetPresenceAndLocation(strContact, strMode, strCustomLocation, bUseOnlyCurrentContacts);
        }

        public void SetPresenceSubscriptionForAll()
        {
            log.Debug("SetPresenceSubscriptionForAll");

            foreach (GroupOpenscape g in _contactManager.Groups)
            {
                g.ForcePresenceSubscriptionForAll(true);
            }

        }

        public void SetPresenceAndLocation(String contact, String presencemode, String customLocation, bool bUseOnlyCurrentContacts = false)
        {
            log.Debug("Try to set presence from: " + contact + " to: " + presencemode + " using only current contacts: " + bUseOnlyCurrentContacts);
            ContactOpenScape cnt = null;

            // An unknown URI is only logged, and nothing is changed.
            _contactManager.GetContactByUriEx(contact ,out cnt, bUseOnlyCurrentContacts);
            if(null!=cnt)
            {
                ContactInformationChangedEventDataOpenScape data = new ContactInformationChangedEventDataOpenScape();
                UCCollaborationLib.ContactAvailability status = ContactManagerOpenScape.ConvertPresenceStatus(presencemode);

                // Availability and activity are always reported as changed. The department type is
                // added only when a location is given.
                data.Add(UCCollaborationLib.ContactInformationType.ucPresenceAvailability);
                data.Add(UCCollaborationLib.ContactInformationType.ucPresenceActivityId);
                if(!String.IsNullOrEmpty(customLocation))
                {
                    cnt.PresenceCustomLocation = customLocation;
                    data.Add(UCCollaborationLib.ContactInformationType.ucPresenceDepartment);
                }
                log.Debug("Try to set presence from: " + cnt.GetHashCode());
                cnt.PresenceStatus = status;
                // The raw mode string is kept as the note, next to the converted availability.
                cnt.PresenceNote = presencemode;
                cnt.ChangePresence(cnt, data);
            }
            else
            {
                log.Debug("user not found: " + contact);
            }
        }

        // Called by the VBScript from the extension
        // _message: On - Off - Silent
        // _contactID: user name or URI
        // _type: DND - available etc
        //Destination: reserved
        public void PublishMessage(String _message, String _contactID, String _mode, String _destination)
        {
            // ReqId stays between 101 and 65499. For example, 65499 increments to 65500 and is
            // reset to 101. It is static and shared by all instances.
            ReqId++;
            if (ReqId >= 65500)
            {
                log.Debug("Reset Req ID to 101");
                ReqId = 101;
            }
            SafeInvokeMessageArrived(_message, _contactID, _mode, _destination);
        }
    }
}
