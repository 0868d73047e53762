using System;
using System.Xml.Serialization;
using System.IO;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Util
{
    /// <summary>
    /// This class converts an object to xml text.
    /// </summary>
    public class ObjXmlConverter
    {
        #region static members

        private static object parallelWritesLock = new object();
        #endregion


        #region static methods

        /// <summary>
        /// Convert an object to its xml text representation.
        /// </summary>
        /// <param name="obj">the object to be converted</param>
        /// <returns>XML Text representation of the passed in object</returns>
        public static string obj2Xml(object obj)
        {
            // Only the Serialize call is serialized across threads; the serializer and writer are
            // local to each call.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            StringWriter sw = new StringWriter();

            lock (parallelWritesLock)
            {
                serializer.Serialize(sw, obj);
            }
            return sw.ToString();
        }

        /// <summary>
        /// Throws InvalidOperationException if the XML does not match the type.
        /// </summary>
        public static object xml2Obj(string xml, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            StringReader sr = new StringReader(xml);

            return serializer.Deserialize(sr);
        }


        #endregion

        private ObjXmlConverter()
        {
        }
    }
}
