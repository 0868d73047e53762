/*
 * Loads schema files embedded as assembly resources, compiles them into one schema set at
 * construction, and later parses and validates an XML string against it. All resource lookup
 * happens in the constructor, so a missing or invalid schema fails before any document is read.
 * Validate loads the string into the prepared XmlDocument and returns it, or throws SipException
 * when parsing or validation fails. Errors reach Validate through a callback that writes to a
 * shared field.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Schema;

namespace Elmerio.Sip.Extensions {

       public class SipXMLValidation : MarshalByRefObject {
           private string _xmlString;
            private Exception _validationError;
            private XmlDocument _doc;
            
            public SipXMLValidation(string[] xsltResourceNames, string xmlString){
                // GetExecutingAssembly here yields the assembly that contains this class.
                init(xsltResourceNames, xmlString, Assembly.GetExecutingAssembly());
            }
            
            public SipXMLValidation(string[] xsltResourceNames, string xmlString, Assembly assembly) {
                init(xsltResourceNames, xmlString, assembly);
            }

            public XmlDocument Validate() {
                Exception ex = null;
                
                try {
                    _doc.LoadXml(_xmlString);
                }
                catch (Exception e) {
                    ex  = e;
                    throw new SipException("Error loading xml: " + ex.Message, ex);
                }
                
                _validationError = null;
                // Passing a handler stops XmlDocument.Validate from throwing; each error
                // overwrites the field, so only the last one is reported.
                _doc.Validate(validate);

                if ( _validationError != null) {
                    throw new SipException("Error validating dialog xml: " + _validationError.Message, _validationError);
                }

                return _doc;
            }

            private void init(string[] xsltResourceNames, string xmlString, Assembly assembly) {
                XmlSchemaSet  schemaSet = null;
                string[]    resources = null;
                Stream      xsdStream = null;

                _xmlString = xmlString;
                xsdStream = null;
                resources = assembly.GetManifestResourceNames();
                schemaSet = new XmlSchemaSet();
                // With no resolver, external includes and imports in the schemas are not fetched.
                schemaSet.XmlResolver = null;

                foreach ( string year in xsltResourceNames) {
                    xsdStream = null;
                    foreach ( string resource in resources) { 
                        // The first resource whose name ends with the given text is used, so a
                        // namespace-prefixed resource ending in dialog-info+xml.xsd matches.
                        if ( resource.EndsWith(year)) {
                            xsdStream = assembly.GetManifestResourceStream(resource);
                            break;
                        }
                    }
                    if ( xsdStream == null ) {
                        throw new SipException(year + " not found in embedded resources");
                    }

                    XmlSchema schema = XmlSchema.Read(xsdStream, null);
                    schemaSet.Add(schema);
                }

                // Compile throws on invalid or conflicting schemas.
                schemaSet.Compile();
                _doc = new XmlDocument();
                _doc.XmlResolver = null;
                _doc.Schemas = schemaSet;
            }

            private void validate(object sender, ValidationEventArgs e) {
                _validationError = e.Exception;
            }
        }
}
