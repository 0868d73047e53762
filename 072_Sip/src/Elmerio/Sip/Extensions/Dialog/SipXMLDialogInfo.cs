/*
 * Parses a dialog-info XML notification into a tree of read-only objects. The outer constructor
 * has SipXMLValidation check the string against the embedded dialog-info schema, reads version,
 * entity and state from the root, then builds one Dialog per dialog child element. Each Dialog
 * builds its own State and its local and remote Contact objects, and each Contact builds a Target
 * holding an optional URI and name/value parameters. Unexpected elements are written to Trace and
 * skipped rather than rejected. All fields are assigned only in constructors and exposed through
 * getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Diagnostics;

namespace Elmerio.Sip.Extensions.Dialog {

        /// <summary>
        /// Derives from MarshalByRefObject, so a caller in another application domain gets a proxy
        /// to this object rather than a copy.
        /// </summary>
        public class SipXMLDialogInfo : MarshalByRefObject {
            private readonly List<Dialog> _dialogs;
            private string _entity;
            private int _version;
            private SipXMLDialogState _state;

            // properties

            public Dialog[] Dialogs {
                get {
                    // Returns a new array on each call, so callers cannot add or remove entries in
                    // the internal list, though the Dialog objects themselves are shared.
                    Dialog[] ret = _dialogs.ToArray();

                    return ret;
                }
            }

            public string Entity {
                get {
                    string ret = _entity;

                    return ret;
                }
            }

            public int Version {
                get {
                    int ret = _version;

                    return ret;
                }
            }

            public SipXMLDialogState State {
                get {
                    SipXMLDialogState ret = _state;

                    return ret;
                }
            }

            // constructors

            public SipXMLDialogInfo(string xmlString) {
                // Created before parsing because the child loop below adds to it; with no dialog
                // children it stays empty and Dialogs returns a zero-length array.
                _dialogs = new List<Dialog>();
                XmlNode         node;
                string          s;
                string[]        arr = null;
                Dialog          dialog;
                XmlDocument     doc = null;
                SipXMLValidation xv = null;

                
                doc     = null;
                node    = null;
                s       = null;
                dialog  = null;
                // The name is matched by suffix against the manifest resources of the assembly
                // containing SipXMLValidation.
                arr     = new string[] { "dialog-info+xml.xsd" };
                xv      = new SipXMLValidation(arr, xmlString);

                // Validate throws SipException on malformed or schema-invalid XML, so nothing
                // below runs unless the document passed.
                doc     = xv.Validate();

                // LastChild is taken as the root element, which steps past a leading XML
                // declaration.
                node        = doc.LastChild;
                // A missing version, entity or state attribute makes the indexer return null and
                // the Value access throws NullReferenceException; a non-numeric version throws
                // FormatException. Neither is wrapped in SipException.
                _version    = Int32.Parse(node.Attributes["version"].Value);
                _entity     = node.Attributes["entity"].Value;
                s           = node.Attributes["state"].Value;

                // The comparison is exact and case-sensitive; any value other than full or partial
                // maps to unknown.
                if ( s == "full") {
                    _state = SipXMLDialogState.full;
                }
                else if ( s == "partial") {
                    _state = SipXMLDialogState.partial;
                }
                else {
                    _state = SipXMLDialogState.unknown;
                }

                // child notes
                node = node.FirstChild;
                // Walks the root's children one sibling at a time; comments and any non-dialog
                // element fall to the else branch and are only traced.
                while ( node != null ) {
                    if ( node.Name == "dialog" ) {
                        dialog = new Dialog(node);
                        _dialogs.Add(dialog);
                    }
                    else {
                        Trace.WriteLine("HiPath: invalid dialog node");
                    }
                    node = node.NextSibling;
                }
            }

            // sub-classes

            public class Dialog {
                /// <summary>
                /// Filled from one dialog element; fields whose child element is absent keep their
                /// defaults, so Duration is 0 and DialogState, Local and Remote are null.
                /// </summary>
                private string _id;
                private string _callID;
                private string _localTag;
                private string _remoteTag;
                private SipXMLDialogDirection _direction;
                private int _duration;
                private State _state;
                private Contact _remote;
                private Contact _local;

                // properties

                public string ID {
                    get {
                        string ret = _id;
                        return ret;
                    }
                }

                public string CallID {
                    get {
                        string ret = _callID;
                        return ret;
                    }
                }

                public string LocalTag {
                    get {
                        string ret = _localTag;
                        return ret;
                    }
                }

                public string RemoteTag {
                    get {
                        string ret = _remoteTag;
                        return ret;
                    }
                }

                public SipXMLDialogDirection Direction {
                    get {
                        SipXMLDialogDirection ret = _direction;
                        return ret;
                    }
                }

                public int Duration {
                    get {
                        int ret = _duration;
                        return ret;
                    }
                }

                public State DialogState {
                    get {
                        State ret = _state;
                        return ret;
                    }
                }

                public Contact Remote {
                    get {
                        Contact ret = _remote;
                        return ret;
                    }
                }

                public Contact Local {
                    get {
                        Contact ret = _local;
                        return ret;
                    }
                }

                // constructor

                public Dialog(XmlNode node) {
                    // call-id, direction and id are required here and throw NullReferenceException
                    // if absent, while local-tag and remote-tag fall back to an empty string.
                    _callID = node.Attributes["call-id"].Value;
                    _localTag = node.Attributes["local-tag"] != null ? node.Attributes["local-tag"].Value : "";
                    _remoteTag = node.Attributes["remote-tag"] != null ? node.Attributes["remote-tag"].Value : "";
                    string direction = node.Attributes["direction"].Value;
                    _id = node.Attributes["id"].Value;

                    // initiator and recipient map to their enum values; anything else, including a
                    // different case, becomes unknown.
                    if ( direction == "initiator" ) {
                        _direction = SipXMLDialogDirection.initiator;
                    } else if ( direction == "recipient") {
                        _direction = SipXMLDialogDirection.recipient;
                    } else {
                        _direction = SipXMLDialogDirection.unknown;
                    }

                    // The parameter is reused as the loop cursor, so after this line it no longer
                    // refers to the dialog element.
                    node = node.FirstChild;
                    while ( node != null ) {

                        if ( node.Name == "state" ) {
                            // Passes the state element itself, so its event and code attributes
                            // are read and InnerText gives the state value.
                            _state = new State(node);
                        }
                        else if ( node.Name == "duration" ) {
                            // The text must be a plain integer or Int32.Parse throws
                            // FormatException; if several duration, state, local or remote
                            // elements appear, the last one wins.
                            _duration = Int32.Parse(node.InnerText);
                        }
                        else if ( node.Name == "local" ) {
                            _local =  new Contact(node);
                        }
                        else if ( node.Name == "remote" ) {
                            _remote =  new Contact(node);
                        }
                        else {
                            // Any child name not handled above is logged here and ignored.
                            Trace.WriteLine("HiPath: invalid state node");
                        }
                        node = node.NextSibling;
                    }
                }

                public class State {
                    /// <summary>
                    /// Event defaults to unknown and Code to null when the matching attributes are
                    /// absent.
                    /// </summary>
                    private SipXMLDialogEvent _event;
                    private string _code;
                    private string _text;

                    // propertes

                    public SipXMLDialogEvent Event {
                        get {
                            SipXMLDialogEvent ret = _event;
                            return ret;
                        }
                    }
                    
                    public string Code {
                        get {
                            string ret = _code;
                            return ret;
                        }
                    }

                    public string Text {
                        get {
                            string ret = _text;
                            return ret;
                        }
                    }

                    // constructor

                    public State(XmlNode node) {
                        string e;

                        _event = SipXMLDialogEvent.unknown;
                        _code = null;
                        // InnerText concatenates all text under the element, so a state element
                        // with text confirmed yields Text "confirmed".
                        _text = node.InnerText;


                        // Attributes is null only for non-element nodes; for an element with no
                        // attributes both lookups below return null.
                        if ( node.Attributes != null ) {
                            _code = node.Attributes["code"] != null ? node.Attributes["code"].Value : null;
                            e = node.Attributes["event"] != null ? node.Attributes["event"].Value : null;

                            // Each hyphenated attribute value maps to an underscore enum name, for
                            // example local-bye to local_bye; a missing or unrecognised event
                            // leaves unknown.
                            if ( e == "cancelled" ) {
                                _event = SipXMLDialogEvent.cancelled;
                            } else if ( e == "rejected") {
                                _event = SipXMLDialogEvent.rejected;
                            } else if ( e == "replaced") {
                                _event = SipXMLDialogEvent.replaced;
                            } else if ( e == "local-bye") {
                                _event = SipXMLDialogEvent.local_bye;
                            } else if ( e == "remote-bye") {
                                _event = SipXMLDialogEvent.remote_bye;
                            } else if ( e == "error") {
                                _event = SipXMLDialogEvent.error;
                            } else if ( e == "timeout") {
                                _event = SipXMLDialogEvent.timeout;
                            } else {
                                _event = SipXMLDialogEvent.unknown;
                            }
                        }
                    }
                }

                public class Contact {
                    /// <summary>
                    /// Fields stay null when the matching child element is missing.
                    /// </summary>
                    private string _display;
                    private SipURI _uri;
                    private Target _target;

                    // properties

                    public string DisplayName {
                        get {
                            string ret = _display;
                            return ret;
                        }
                    }

                    public SipURI SipUri {
                        get {
                            SipURI ret = _uri;
                            return ret;
                        }
                    }

                    public Target ContactTarget {
                        get {
                            Target ret = _target;
                            return ret;
                        }
                    }

                    // constructor

                    public Contact(XmlNode node) {
                        XmlNode ch = node.FirstChild;

                        while ( ch != null ) {
                            if ( ch.Name == "identity" ) {
                                // Only the display attribute of the identity element is kept; if
                                // that attribute is absent DisplayName is null.
                                _display = ch.Attributes["display"] != null ? ch.Attributes["display"].Value : null;
                            }
                            else if ( ch.Name == "target" ) {
                                // The target element's uri attribute and param children are parsed
                                // by Target.
                                _target = new Target(ch);
                            } else {
                                Trace.WriteLine("HiPath: invalid contact");
                            }
                            ch = ch.NextSibling;
                        }
                    }

                    // sub-classes

                    public class Target {
                        private SipURI _uri;
                        private readonly Dictionary<string, string> _params;

                        // properties

                        public SipURI SipUri {
                            get {
                                SipURI ret = _uri;
                                return ret;
                            }
                        }

                        public Dictionary<string,string> Parameters {
                            get {
                                Dictionary<string,string> ret = null;

                                
                                // Copies the dictionary on each call so callers cannot change the
                                // stored parameters; keys and values are strings, so the copy
                                // shares nothing mutable.
                                ret = new Dictionary<string,string>();

                                foreach ( KeyValuePair<string,string> kvp in _params) {
                                    ret.Add(kvp.Key,kvp.Value);
                                }
                                return ret;
                            }
                        }

                        // constructor

                        public Target(XmlNode node) {
                            _params = new Dictionary<string, string>();
                            string value = null;
                            string key = null;

                            // The uri attribute is optional; without it SipUri is null.
                            _uri =  node.Attributes["uri"] != null ? new SipURI(node.Attributes["uri"].Value) : null;
                            node = node.FirstChild;

                            while ( node != null) {
                                if ( node.Name == "param" ) {
                                    // A param element needs both pname and pval to be kept; if
                                    // either is missing the element is traced and skipped.
                                    key = node.Attributes["pname"] != null ? node.Attributes["pname"].Value : null;
                                    value = node.Attributes["pval"] != null ? node.Attributes["pval"].Value : null;
                                    if ( key != null && value != null) {
                                        // Dictionary.Add throws ArgumentException on a repeated
                                        // pname, which aborts construction of the whole dialog
                                        // info.
                                        _params.Add(key,value);
                                    }
                                    else  {
                                        Trace.WriteLine("HiPath: invalid target parameter");
                                    }
                                }
                                else {
                                    Trace.WriteLine("HiPath: invalid target");
                                }
                                node = node.NextSibling;
                            }
                        }
                    }
                }
            }
        }
}
