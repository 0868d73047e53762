/*
 * Wraps a single XmlDocument field that every method reads or replaces, and uses it for two jobs:
 * building and reading simple command messages, and holding a built-in default configuration that
 * can be edited by XPath. A command message is built with CreateXMLCommandContainer and then
 * filled with SetParam, and its text is read through XMLString. GetResult and GetCommand parse a
 * received message string back into the same field. Every load, create or parse call discards the
 * previous document, so the order of calls decides which document later calls see. Failures are
 * reported in two ways: some methods throw a new Exception carrying the inner exception's full
 * text, and others store that text in m_sLastError and return false.
 */
using System;
using System.Xml;

namespace XML {
	/// <summary>
	/// Holds one current document at a time in m_XmlDoc; it is not reset between uses, so a caller
	/// that mixes message building with configuration editing must reload whichever document it
	/// needs before touching it again.
	/// </summary>
	public class Xml {
        /// <summary>
        /// Element name given to each parameter slot; SetParam and GetParam find the slots with
        /// GetElementsByTagName, which matches this name at any depth in document order.
        /// </summary>
        private const string XML_PARAM_TAG = "ParamList";
        /// <summary>
        /// Element name of the result slot; GetResult returns the text of the first element with
        /// this name found anywhere in a parsed message.
        /// </summary>
        private const string XML_RESULT_TAG = "Result";
        /// <summary>
        /// Null until a constructor with true, a load, CreateXMLCommandContainer, GetResult or
        /// GetCommand assigns it; XMLString, SetParam and GetParam need it to be set first.
        /// </summary>
        private XmlDocument m_XmlDoc;

        /// <summary>
        /// Set to true only after the default configuration parses successfully, and never set back
        /// to false, so it still reads true after later calls replace m_XmlDoc with a command
        /// message.
        /// </summary>
        private bool m_configurationExists = false;

        /// <summary>
        /// Starts empty because InitConfiguration appends to it rather than assigning; since that
        /// method is private and called only from the constructor, it runs at most once per
        /// instance and the text is built once.
        /// </summary>
        private String m_configString = "";
 		
        /// <summary>
        /// Initializes a new instance of the <see cref="Xml"/> class.
        /// </summary>
        internal Xml() {
			
        }

        /// <summary>
        /// Passing true loads the default configuration at once; if that text fails to parse, the
        /// exception leaves the constructor.
        /// </summary>
        internal Xml(bool createConfiguration) {
            if (createConfiguration) {
                InitConfiguration();
            }
        }

        /// <summary>
        /// Last Error
        /// </summary>
        protected internal string m_sLastError = "";

        /// <summary>
        /// Gets m_sLastError.
        /// </summary>
        /// <value>The last error.</value>
        public string LastError {
            // Only SetXMLItem, SetXMLAttributes and CreateXMLCommandContainer write a message
            // here; SetParam, GetParam and GetResult only clear it, so after a throwing method it
            // is empty rather than describing the failure.
            get { return this.m_sLastError; }
        }

        internal string XMLString {
            // Returns the serialized current document, for example a command container after its
            // parameters have been set, and throws a NullReferenceException if no document has
            // been created or loaded yet.
            get { return m_XmlDoc.InnerXml; }
        }

        internal Boolean isConfigurationPossible {
            // Reports that the defaults were loaded once, not that m_XmlDoc still holds a
            // configuration.
            get { return m_configurationExists; }
        }

        /// <summary>
        /// Load default xml configuration
        /// </summary>
        /// <returns>true on sucesss</returns>
        private Boolean InitConfiguration() { 
            // Builds the default configuration as one string with a single Configuration root,
            // then loads it into m_XmlDoc so that SetXMLItem and SetXMLAttributes can edit it by
            // XPath.
            m_configString = m_configString + "<Configuration>";
            m_configString = m_configString + "<Sound>";
            m_configString = m_configString + "<wavein>";
            m_configString = m_configString + "USBPhone - Digital Sound System";
            m_configString = m_configString + "</wavein>";
            m_configString = m_configString + "<waveout>";
            m_configString = m_configString + "USBPhone - Digital Sound System";
            m_configString = m_configString + "</waveout>";
            m_configString = m_configString + "<mixer>";
            m_configString = m_configString + "USBPhone - Digital Sound System";
            m_configString = m_configString + "</mixer>";
            m_configString = m_configString + "<additional-waveout>";
            m_configString = m_configString + "SoundMAX Digital Audio";
            m_configString = m_configString + "</additional-waveout>";
            m_configString = m_configString + "<echocancelling-enabled>";
            m_configString = m_configString + "False";
            m_configString = m_configString + "</echocancelling-enabled>";
            m_configString = m_configString + "<echocancelling-delay>";
            m_configString = m_configString + "70";
            m_configString = m_configString + "</echocancelling-delay>";
            m_configString = m_configString + "<echocancelling-dynamic-change>";
            m_configString = m_configString + "False";
            m_configString = m_configString + "</echocancelling-dynamic-change>";
            m_configString = m_configString + "</Sound>";
            m_configString = m_configString + "<Communication>";
            m_configString = m_configString + "<communication-type>";
            m_configString = m_configString + "lan";
            m_configString = m_configString + "</communication-type>";
            m_configString = m_configString + "<Device>";
            m_configString = m_configString + "<device-type>";
            m_configString = m_configString + "optiPoint420Advance";
            m_configString = m_configString + "</device-type>";
            m_configString = m_configString + "<dss-type>";
            m_configString = m_configString + "optiPoint slk module";
            m_configString = m_configString + "</dss-type>";
            m_configString = m_configString + "<number-of-dss-modules>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</number-of-dss-modules>";
            m_configString = m_configString + "<use-hp4k-menu-structure>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</use-hp4k-menu-structure>";
            m_configString = m_configString + "</Device>";
            m_configString = m_configString + "<Communication-lan>";
            m_configString = m_configString + "<own-ip-address>";
            m_configString = m_configString + "127.0.0.1";
            m_configString = m_configString + "</own-ip-address>";
            m_configString = m_configString + "<enable-qos>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</enable-qos>";
            m_configString = m_configString + "<enable-dmc>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</enable-dmc>";
            m_configString = m_configString + "<enable-cyclic-test>";
            m_configString = m_configString + "true";
            m_configString = m_configString + "</enable-cyclic-test>";
            m_configString = m_configString + "<cyclic-test-interval>";
            m_configString = m_configString + "60";
            m_configString = m_configString + "</cyclic-test-interval>";
            m_configString = m_configString + "<product-version>";
            m_configString = m_configString + "6.0.0.0";
            m_configString = m_configString + "</product-version>";
            m_configString = m_configString + "<Codecs>";
            m_configString = m_configString + "<first>";
            m_configString = m_configString + "8";
            m_configString = m_configString + "</first>";
            m_configString = m_configString + "<second>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</second>";
            m_configString = m_configString + "<third>";
            m_configString = m_configString + "4";
            m_configString = m_configString + "</third>";
            m_configString = m_configString + "<fourth>";
            m_configString = m_configString + "18";
            m_configString = m_configString + "</fourth>";
            m_configString = m_configString + "<g711>";
            m_configString = m_configString + "<packetlength>";
            m_configString = m_configString + "20";
            m_configString = m_configString + "</packetlength>";
            m_configString = m_configString + "</g711>";
            m_configString = m_configString + "<g723>";
            m_configString = m_configString + "<packetlength>";
            m_configString = m_configString + "1";
            m_configString = m_configString + "</packetlength>";
            m_configString = m_configString + "</g723>";
            m_configString = m_configString + "<g729>";
            m_configString = m_configString + "<packetlength>";
            m_configString = m_configString + "2";
            m_configString = m_configString + "</packetlength>";
            m_configString = m_configString + "</g729>";
            m_configString = m_configString + "<jitterbuffer>";
            m_configString = m_configString + "60";
            m_configString = m_configString + "</jitterbuffer>";
            m_configString = m_configString + "</Codecs>";
            m_configString = m_configString + "<Port-ranges>";
            // Port ranges are stored as from and to attributes, not as child text, so they are
            // changed with SetXMLAttributes; in these elements index 0 is from and index 1 is to.
            m_configString = m_configString + "<local-cornet-range from=\"0\" to=\"7000\"></local-cornet-range>";
            m_configString = m_configString + "<h245-range from=\"12000\" to=\"12100\"></h245-range>";
            m_configString = m_configString + "<rtp-range from=\"29100\" to=\"29131\"></rtp-range>";
            m_configString = m_configString + "</Port-ranges>";
            m_configString = m_configString + "<Central-system>";
            m_configString = m_configString + "<ipaddr>";
            m_configString = m_configString + "192.168.115.5";
            m_configString = m_configString + "</ipaddr>";
            m_configString = m_configString + "<remote-cornet-port>";
            m_configString = m_configString + "4060";
            m_configString = m_configString + "</remote-cornet-port>";
            m_configString = m_configString + "<phone-number>";
            m_configString = m_configString + "126";
            m_configString = m_configString + "</phone-number>";
            m_configString = m_configString + "<password>";
            m_configString = m_configString + "123456";
            m_configString = m_configString + "</password>";
            m_configString = m_configString + "<local-identification-number>";
            m_configString = m_configString + "9";
            m_configString = m_configString + "</local-identification-number>";
            m_configString = m_configString + "<emergency-number>";
            m_configString = m_configString + "9";
            m_configString = m_configString + "</emergency-number>";
            m_configString = m_configString + "<headset-present>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</headset-present>";
            m_configString = m_configString + "<teleworker>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</teleworker>";
            m_configString = m_configString + "<Security>";
            m_configString = m_configString + "<gatekeeper-id>";
            m_configString = m_configString + "1";
            m_configString = m_configString + "</gatekeeper-id>";
            m_configString = m_configString + "<security-mode>";
            m_configString = m_configString + "none";
            m_configString = m_configString + "</security-mode>";
            m_configString = m_configString + "<security-timewin>";
            m_configString = m_configString + "240";
            m_configString = m_configString + "</security-timewin>";
            m_configString = m_configString + "</Security>";
            // The H225-signalling element keeps its settings in two attributes, local-ip-address
            // at index 0 and local-port at index 1, so SetXMLItem cannot reach them.
            m_configString = m_configString + "<H225-signalling local-ip-address=\"auto\" local-port=\"1720\"></H225-signalling>";
            m_configString = m_configString + "<signalling-protocol>";
            m_configString = m_configString + "2";
            m_configString = m_configString + "</signalling-protocol>";
            m_configString = m_configString + "</Central-system>";
            // Branch-system repeats most child names used under Central-system, and
            // SelectSingleNode returns the first match, so an XPath such as //ipaddr always
            // reaches the central entry; to reach the branch copy, give a full path such as
            // /Configuration/Communication/Communication-lan/Branch-system/ipaddr.
            m_configString = m_configString + "<Branch-system>";
            m_configString = m_configString + "<ipaddr>";
            m_configString = m_configString + "xx.xx.xx.xx";
            m_configString = m_configString + "</ipaddr>";
            m_configString = m_configString + "<remote-cornet-port>";
            m_configString = m_configString + "4060";
            m_configString = m_configString + "</remote-cornet-port>";
            m_configString = m_configString + "<phone-number>";
            m_configString = m_configString + "126";
            m_configString = m_configString + "</phone-number>";
            m_configString = m_configString + "<password>";
            m_configString = m_configString + "123456";
            m_configString = m_configString + "</password>";
            m_configString = m_configString + "<local-identification-number>";
            m_configString = m_configString + "9";
            m_configString = m_configString + "</local-identification-number>";
            m_configString = m_configString + "<emergency-number>";
            m_configString = m_configString + "9";
            m_configString = m_configString + "</emergency-number>";
            m_configString = m_configString + "<headset-present>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</headset-present>";
            m_configString = m_configString + "<teleworker>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</teleworker>";
            m_configString = m_configString + "<Security>";
            m_configString = m_configString + "<gatekeeper-id>";
            m_configString = m_configString + "1";
            m_configString = m_configString + "</gatekeeper-id>";
            m_configString = m_configString + "<security-mode>";
            m_configString = m_configString + "none";
            m_configString = m_configString + "</security-mode>";
            m_configString = m_configString + "<security-timewin>";
            m_configString = m_configString + "240";
            m_configString = m_configString + "</security-timewin>";
            m_configString = m_configString + "</Security>";
            m_configString = m_configString + "<H225-signalling local-ip-address=\"auto\" local-port=\"1720\"></H225-signalling>";
            m_configString = m_configString + "</Branch-system>";
            m_configString = m_configString + "<Small-remote-site>";
            m_configString = m_configString + "<enable-small-remote-site>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</enable-small-remote-site>";
            m_configString = m_configString + "<automatic-switchback>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</automatic-switchback>";
            m_configString = m_configString + "<switchback-to-central-retry-count>";
            m_configString = m_configString + "3";
            m_configString = m_configString + "</switchback-to-central-retry-count>";
            m_configString = m_configString + "<switchback-to-central-retry-cycle>";
            m_configString = m_configString + "30";
            m_configString = m_configString + "</switchback-to-central-retry-cycle>";
            m_configString = m_configString + "<switch-to-standby-retry-count>";
            m_configString = m_configString + "60";
            m_configString = m_configString + "</switch-to-standby-retry-count>";
            m_configString = m_configString + "<switch-to-standby-retry-cycle>";
            m_configString = m_configString + "60";
            m_configString = m_configString + "</switch-to-standby-retry-cycle>";
            m_configString = m_configString + "</Small-remote-site>";
            m_configString = m_configString + "<Vpn>";
            m_configString = m_configString + "<vpn-mode>";
            m_configString = m_configString + "auto";
            m_configString = m_configString + "</vpn-mode>";
            m_configString = m_configString + "<vpn-ip-address>";
            m_configString = m_configString + "127.0.0.1";
            m_configString = m_configString + "</vpn-ip-address>";
            m_configString = m_configString + "</Vpn>";
            m_configString = m_configString + "<Simclient>";
            m_configString = m_configString + "<local-ip-address>";
            m_configString = m_configString + "</local-ip-address>";
            m_configString = m_configString + "<simclient-mode>";
            m_configString = m_configString + "</simclient-mode>";
            m_configString = m_configString + "</Simclient>";
            m_configString = m_configString + "</Communication-lan>";
            m_configString = m_configString + "<Communication-cti-ip>";
            m_configString = m_configString + "<ip-address>";
            m_configString = m_configString + "xx.xx.xx.xx";
            m_configString = m_configString + "</ip-address>";
            m_configString = m_configString + "<username>";
            m_configString = m_configString + "username";
            m_configString = m_configString + "</username>";
            m_configString = m_configString + "<passwort>";
            m_configString = m_configString + "password";
            m_configString = m_configString + "</passwort>";
            m_configString = m_configString + "</Communication-cti-ip>";
            m_configString = m_configString + "<Communication-cti-v24>";
            m_configString = m_configString + "<com-port>";
            m_configString = m_configString + "com-port";
            m_configString = m_configString + "</com-port>";
            m_configString = m_configString + "</Communication-cti-v24>";
            m_configString = m_configString + "</Communication>";
            m_configString = m_configString + "<Sipsec2>";
            m_configString = m_configString + "<hfaSignallingTransportType>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</hfaSignallingTransportType>";
            m_configString = m_configString + "<hfaSignallingTransportTypeStandby>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</hfaSignallingTransportTypeStandby>";
            m_configString = m_configString + "<corNetTcTlsPort>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</corNetTcTlsPort>";
            m_configString = m_configString + "<corNetTcTlsPortStandby>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</corNetTcTlsPortStandby>";
            m_configString = m_configString + "<h225TlsPort>";
            m_configString = m_configString + "1300";
            m_configString = m_configString + "</h225TlsPort>";
            m_configString = m_configString + "<h225TlsPortStandby>";
            m_configString = m_configString + "1300";
            m_configString = m_configString + "</h225TlsPortStandby>";
            m_configString = m_configString + "<checkServerCertificate>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</checkServerCertificate>";
            m_configString = m_configString + "<checkStandbyServerCertificate>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</checkStandbyServerCertificate>";
            m_configString = m_configString + "<caCertificate>";
            m_configString = m_configString + " ";
            m_configString = m_configString + "</caCertificate>";
            m_configString = m_configString + "</Sipsec2>";
            m_configString = m_configString + "<AcWin>";
            m_configString = m_configString + "<mode>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</mode>";
            m_configString = m_configString + "</AcWin>";
            m_configString = m_configString + "<QOS>";
            m_configString = m_configString + "<useLayer2>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</useLayer2>";
            m_configString = m_configString + "<useLayer3>";
            m_configString = m_configString + "false";
            m_configString = m_configString + "</useLayer3>";
            m_configString = m_configString + "<l3VoicePrioId>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</l3VoicePrioId>";
            m_configString = m_configString + "<l2VoicePrio>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</l2VoicePrio>";
            m_configString = m_configString + "<l2VoicePrio>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</l2VoicePrio>";
            m_configString = m_configString + "<l3SigPrioId>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</l3SigPrioId>";
            m_configString = m_configString + "<l2SigPrio>";
            m_configString = m_configString + "0";
            m_configString = m_configString + "</l2SigPrio>";
            m_configString = m_configString + "</QOS>";
            m_configString = m_configString + "</Configuration>";
            
            // Parsing the whole string here checks that the concatenated text is well formed
            // before the configuration is marked as available.
            try {
                LoadXML(m_configString);
            } catch (Exception exc) {
                // The new Exception carries only the inner exception's text, including its stack
                // trace, so callers can catch only Exception and the flag below stays false.
                throw new Exception(exc.ToString());
            }
            
            // Reached only when LoadXML succeeded, so the method returns true whenever it returns
            // at all.
            m_configurationExists = true;
            
            return m_configurationExists;
        }
        
        /// <summary>
        /// Loads the XML file into m_XmlDoc 
        /// </summary>
        /// <param name="sFileName">
        /// XML file name
        /// </param>
        private void LoadFile(string sFileName) {
            try {
                m_XmlDoc = new XmlDocument();
                // Clearing the resolver stops the document from fetching external DTDs or entities
                // named in the file while it loads.
                m_XmlDoc.XmlResolver = null;
                // The new empty document is assigned before loading, so if the load fails,
                // m_XmlDoc is left as an empty document rather than the previous one.
                m_XmlDoc.Load(sFileName);
            } 
            catch(Exception exc) {
                throw new Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Loads the XML string into m_XmlDoc 
        /// </summary>
        /// <param name="sXMLString">
        /// XML string
        /// </param>
        internal void LoadXML(string sXMLString) {
            try {
                m_XmlDoc = new XmlDocument();
                m_XmlDoc.XmlResolver = null;
                // Like LoadFile, this replaces the current document even when parsing fails,
                // leaving an empty document behind; a malformed or empty string throws, wrapped in
                // a plain Exception.
                m_XmlDoc.LoadXml(sXMLString);
            } catch(Exception exc) {
                throw new Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Creates the command container, which consist of the command node 
        /// sNodeName, the param array containing iNumParams blanc params
        /// and a Result node
        /// </summary>
        /// <param name="sNodeName">Command name</param>
        /// <param name="iNumParams">Number of params</param>
        /// <returns>true on success</returns>
        internal bool CreateXMLCommandContainer(string sNodeName,
                                              int iNumParams) {
            // Clears the last error first, so after a true return LastError is empty.
            m_sLastError = "";
            XmlElement elem = null;
            string node = "";
            
            try {
                // A fresh document replaces any configuration or earlier message, so a container
                // must be rebuilt for each command.
                m_XmlDoc = new XmlDocument();
                // An invalid element name in sNodeName makes CreateNode throw; that is caught
                // below and reported as false with the text in LastError.
                XmlNode docNode = m_XmlDoc.CreateNode(XmlNodeType.Element,
                                                      sNodeName, "");
                m_XmlDoc.AppendChild(docNode);

                int i;
                // For ("Dial", 2) the loop adds two empty ParamList children, and the steps after
                // it add a Result, giving
                // <Dial><ParamList></ParamList><ParamList></ParamList><Result></Result></Dial>; a
                // zero or negative count skips the loop and leaves only Result.
                for(i = 0; i < iNumParams; i++) {
                    node = XML_PARAM_TAG;
                    elem = m_XmlDoc.CreateElement(node);
                    // Each slot gets an empty text node, so it serializes as an open and close tag
                    // pair rather than a self-closed element.
                    XmlText text = m_XmlDoc.CreateTextNode("");
                    elem.AppendChild(text);
                    // Slots are appended in order, which makes their document order match the
                    // zero-based indexes used by SetParam and GetParam.
                    m_XmlDoc.DocumentElement.AppendChild(elem);
                }
                
                // Result is appended after all parameters, so it is always the last child of the
                // command root.
                node = XML_RESULT_TAG;
                elem = m_XmlDoc.CreateElement(node);
                XmlText text1 = m_XmlDoc.CreateTextNode("");
                elem.AppendChild(text1);
                // The result slot goes under DocumentElement, which is the root created above, so
                // it sits beside the parameter slots.
                m_XmlDoc.DocumentElement.AppendChild(elem);
                
            } catch(Exception exc) {
                // Errors are reported here and not thrown, unlike the load methods, so callers
                // must check the return value and then LastError.
                m_sLastError = exc.ToString();
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Sets the param iNdx to sParam
        /// </summary>
        /// <param name="sParam">Parameter value</param>
        /// <param name="iNdx">Parameter index</param>
        internal void SetParam(string sParam,
                             int iNdx) {
            XmlNodeList nodeLst;
            m_sLastError = "";

            // The node list is looked up again on every call, so it reflects whatever document
            // m_XmlDoc holds now; after GetResult has parsed a reply, the indexes refer to that
            // reply's ParamList elements.
            nodeLst = m_XmlDoc.GetElementsByTagName(XML_PARAM_TAG);
            // Indexes are zero-based: with two slots, 0 and 1 are valid, and -1 or 2 throw,
            // without setting LastError.
            if (iNdx < 0 ||
                iNdx >= nodeLst.Count) {
                throw new Exception("Index out of range");
            }

            // Assigning InnerXml parses sParam as markup, so "<x/>" becomes a child element and a
            // bare "a&b" throws an XmlException; plain text containing & or < must be escaped
            // first.
            nodeLst[iNdx].InnerXml = sParam;
        }

        /// <summary>
        /// Returns the params iNdx
        /// </summary>
        /// <param name="iNdx">
        /// Parameter index
        /// </param>
        /// <returns></returns>
        internal string GetParam(int iNdx) {
            XmlNodeList nodeLst;
            m_sLastError = "";

            // Same lookup and bounds rule as SetParam, so an index that SetParam accepts is also
            // accepted here for the same document.
            nodeLst = m_XmlDoc.GetElementsByTagName(XML_PARAM_TAG);
            if (iNdx < 0 || iNdx >= nodeLst.Count) {
                throw new Exception("Index out of range");
            }

            // InnerXml returns markup, so escaped characters come back escaped, such as &amp;.
            // This mirrors SetParam, unlike GetResult, which returns InnerText.
            return nodeLst[iNdx].InnerXml;
        }

        /// <summary>
        /// Returns the result string included in the sXML string
        /// </summary>
        /// <param name="sXML">
        /// XML string link
        /// </param>
        /// <returns>
        /// Result string
        /// </returns>
        internal string GetResult(string sXML) {
            XmlNodeList nodeLst;
            m_sLastError = "";

            try {
                // Parsing the reply replaces m_XmlDoc, so any command container built earlier is
                // lost after this call.
                m_XmlDoc = new XmlDocument();
                m_XmlDoc.XmlResolver = null;
                m_XmlDoc.LoadXml(sXML);
                
                // The search covers the whole tree, so a Result nested under any element counts,
                // and only the first in document order is used.
                nodeLst =  m_XmlDoc.GetElementsByTagName(XML_RESULT_TAG);
                if (nodeLst.Count > 0) {
                    // InnerText returns the decoded text of the element and all its descendants
                    // joined together, so &amp; comes back as & and any child markup is dropped.
                    return nodeLst[0].InnerText;
                } else {
                    // A well-formed reply without a Result element gives an empty string, the same
                    // as a Result element with no text, so the two cases cannot be told apart
                    // here.
                    return "";
                }
            } 
            catch (Exception exc) {
                // An empty or malformed sXML ends up here and is rethrown as a plain Exception,
                // whereas GetCommand returns an empty string for an empty input.
                throw new Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Returns the command name included in the sXML string
        /// </summary>
        /// <param name="sXML">XML string link</param>
        /// <returns>Command name</returns>
        internal string GetCommand(string sXML) {
            // sXML must not be null, because this length check runs outside the try block; an
            // empty string returns "" without touching m_XmlDoc.
            if (sXML.Length < 1) {
                return "";
            }

            try {
                m_XmlDoc = new XmlDocument();
                m_XmlDoc.XmlResolver = null;
                // A successful parse replaces m_XmlDoc with the received message, just as
                // GetResult does.
                m_XmlDoc.LoadXml(sXML);
                
                // A document loaded from a string has a root element, so in practice this branch
                // supplies the command name.
                if (m_XmlDoc.HasChildNodes) {
                    XmlNode nodeCmd;
                    
                    nodeCmd = m_XmlDoc.DocumentElement;
                    // Name includes any namespace prefix; for example, <Dial><Result/></Dial>
                    // gives "Dial", which is the sNodeName that CreateXMLCommandContainer used to
                    // build such a message.
                    return nodeCmd.Name;
                }
            } catch(Exception exc) {
                throw new Exception(exc.ToString());
            }
            
            return "";
        }

        /// <summary>
        /// Sets the item sItem at position xPath in the xml document m_XmlDoc
        /// </summary>
        /// <param name="xPath"> Path in the XML tree</param>
        /// <param name="sItem">Item value</param>
        /// <returns></returns>
        protected internal bool SetXMLItem(string xPath, string sItem) {
            m_sLastError = "";
            bool success = true;
            
            try {
                // SelectSingleNode returns the first node matching xPath in the current document,
                // for example /Configuration/Sound/echocancelling-delay after the defaults are
                // loaded; an invalid XPath expression or a null m_XmlDoc throws, and the catch
                // below turns that into a false result.
                XmlNode node = m_XmlDoc.SelectSingleNode(xPath);

                if(node != null) {
                    // Setting InnerText replaces every child of the node with one text node, so
                    // pointing xPath at a container element such as Sound would erase its child
                    // settings.
                    node.InnerText = sItem;
                }
                else {
                    // A path that matches nothing is not treated as an exception; it returns false
                    // and records the path in LastError.
                    m_sLastError = "node: " + xPath + " not found";
                    success = false;
                }
            } catch(Exception exc) {
                // Every failure is reported through LastError and false, matching
                // CreateXMLCommandContainer and not the throwing load methods.
                m_sLastError = exc.ToString();
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Sets the attribute attno of the node at position xPath in the xml document m_XmlDoc
        /// </summary>
        /// <param name="xPath"> Path in the XML tree</param>
        /// <param name="attno">Attribute index</param>
        /// <param name="value">Attribute value</param>
        /// <returns></returns>
        protected internal bool SetXMLAttributes(string xPath, int attno, string value) {
            m_sLastError = "";
            bool success = true;
            
            try {
                // The same first-match rule as SetXMLItem applies, so for elements repeated under
                // Central-system and Branch-system, xPath must name the parent to pick the right
                // copy.
                XmlNode node = m_XmlDoc.SelectSingleNode(xPath);

                if(node != null) {
                    // attno counts attributes in document order starting at 0; for rtp-range, 1
                    // addresses to, and an index past the last attribute, or a node that has no
                    // attribute collection, throws and is caught below.
                    node.Attributes[attno].Value = value;
                }
                else {
                    m_sLastError = "node: " + xPath + " not found";
                    success = false;
                }
            } catch(Exception exc) {
                // The value is written as an attribute string and is not checked against the
                // element's meaning, so a port range can end up with from greater than to.
                m_sLastError = exc.ToString();
                success = false;
            }

            return success;		
        }

    }
}
