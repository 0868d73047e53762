/*
 * Stores settings objects in one XML file and restores them by reflection. The constructor loads
 * the file, or starts from an empty Parameters root. Write turns the parameter's [Serialize]
 * properties into a new Parameter element, swaps it for any element of the same name and saves the
 * whole file. Read finds that element and copies the values back through ReadMembers and
 * ReadValue. Both directions recurse through nested objects, lists and dictionaries, and both lock
 * the document so that one instance is not read and written at the same time.
 */
namespace Siemens.Runtime.Serialization
{
   using System;
   using System.Collections;
   using System.ComponentModel;
   using System.IO;
   using System.Reflection;
   using System.Xml;

   /// <summary>
   /// Keeps the parameters in one XML settings file: one element a parameter, one element a
   /// [Serialize] property under its key. Simple values are written with their invariant type
   /// converter, other objects by their own [Serialize] properties, lists and dictionaries item
   /// by item.
   /// </summary>
   public class XmlFileSerializer : ISerializer
   {
      #region Construction

      public XmlFileSerializer(string fileName)
      {
         m_sFileName = fileName;
         m_document = new XmlDocument();
         // A missing file is not an error; the file is created only on the first Write.
         if (File.Exists(fileName))
         {
            try
            {
               m_document.Load(fileName);
            }
            catch (XmlException ex)
            {
               // Malformed XML is dropped and gets replaced on the next Write; other load errors,
               // such as I/O failures, are not caught and propagate out of the constructor.
               Trace.WriteLine("XmlFileSerializer: '" + fileName + "' unreadable, starting empty: " + ex.Message);
               m_document = new XmlDocument();
            }
         }
         // A new document and an empty loaded one both get the root here, so later code can rely
         // on DocumentElement not being null.
         if (m_document.DocumentElement == null)
            m_document.AppendChild(m_document.CreateElement(RootElement));
      }

      #endregion

      #region Properties

      public string FileName
      {
         get { return m_sFileName; }
      }

      #endregion

      #region ISerializer

      public void Read(Parameter parameter)
      {
         // m_document is replaced only inside the constructor, so it is a stable lock object from
         // here on.
         lock (m_document)
         {
            XmlElement element = FindChild(m_document.DocumentElement, ParameterElement, parameter.Name);
            // A parameter that has never been written keeps all its current values.
            if (element != null)
               ReadMembers(element, parameter);
         }
      }

      public void Write(Parameter parameter)
      {
         lock (m_document)
         {
            XmlElement root = m_document.DocumentElement;
            XmlElement old = FindChild(root, ParameterElement, parameter.Name);
            // Building a new element, instead of editing the old one, drops any properties that
            // are no longer serialized.
            XmlElement element = CreateElement(ParameterElement, parameter.Name);
            WriteMembers(element, parameter);
            if (old != null)
               root.ReplaceChild(element, old);
            else
               root.AppendChild(element);

            string sDirectory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(m_sFileName));
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(sDirectory);
            // The whole document is saved on every Write, including parameters this instance only
            // loaded from the file.
            m_document.Save(m_sFileName);
         }
      }

      #endregion

      #region Reading

      private void ReadMembers(XmlElement element, object target)
      {
         foreach (PropertyInfo property in SerializedProperties(target.GetType()))
         {
            XmlElement child = FindChild(element, PropertyElement, KeyOf(property));
            if (child == null)
            {
               // A property whose key has changed can still pick up its value stored under the key
               // given in OldKeyAttribute; the next Write stores it under the new key only.
               object[] old = property.GetCustomAttributes(typeof(OldKeyAttribute), true);
               if (old.Length > 0)
                  child = FindChild(element, PropertyElement, ((OldKeyAttribute)old[0]).OldKey);
            }
            if (child == null)
               continue;
            try
            {
               // Passing the current value lets ReadValue fill existing collections and objects in
               // place.
               object current = property.CanRead ? property.GetValue(target, null) : null;
               object value = ReadValue(child, property.PropertyType, current, ElementTypeOf(property));
               // A read-only collection or object property still receives its content, because
               // ReadValue changed the current instance.
               if (property.CanWrite)
                  property.SetValue(target, value, null);
            }
            catch (Exception ex)
            {
               // One unreadable value must not cost the others; the member keeps its value.
               Trace.WriteLine("XmlFileSerializer: " + target.GetType().Name + "." + property.Name + " not read: " + ex.Message);
            }
         }
      }

      private object ReadValue(XmlElement element, Type type, object current, Type elementType)
      {
         // WriteValue sets this attribute for null values; it is checked first so that a null
         // element never reaches a converter.
         if (element.GetAttribute(NullAttribute) == "true")
            return null;
         if (IsSimple(type))
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(element.InnerText);

         if (typeof(IDictionary).IsAssignableFrom(type))
         {
            // Reuses the current dictionary when there is one, so a read-only property keeps its
            // instance.
            IDictionary dictionary = (current as IDictionary) ?? (IDictionary)Activator.CreateInstance(type);
            Type[] args = GenericArguments(type, 2);
            Type keyType = args != null ? args[0] : typeof(string);
            // Example: Dictionary<string,int> gives string keys and int values, while a
            // non-generic Hashtable gives string keys and values of elementType, or string when
            // there is none.
            Type valueType = args != null ? args[1] : (elementType ?? typeof(string));
            // The dictionary is cleared so that entries absent from the file do not survive; a
            // repeated key ends up with its last value.
            dictionary.Clear();
            foreach (XmlElement entry in element.SelectNodes(EntryElement))
            {
               object key = TypeDescriptor.GetConverter(keyType).ConvertFromInvariantString(entry.GetAttribute(KeyAttribute));
               dictionary[key] = ReadValue(entry, valueType, null, null);
            }
            return dictionary;
         }

         if (typeof(IList).IsAssignableFrom(type))
         {
            // The item type comes from CollectionElementTypeAttribute, then from the array element
            // type, then from the single generic argument, and otherwise falls back to string.
            Type itemType = elementType ?? (type.IsArray ? type.GetElementType() : null);
            if (itemType == null)
            {
               Type[] args = GenericArguments(type, 1);
               itemType = args != null ? args[0] : typeof(string);
            }
            ArrayList items = new ArrayList();
            foreach (XmlElement item in element.SelectNodes(ItemElement))
               items.Add(ReadValue(item, itemType, null, null));
            // Arrays have a fixed length, so a new one is built instead of filling the current
            // array.
            if (type.IsArray)
            {
               Array array = Array.CreateInstance(itemType, items.Count);
               items.CopyTo(array);
               return array;
            }
            IList list = (current as IList) ?? (IList)Activator.CreateInstance(type);
            list.Clear();
            foreach (object item in items)
               list.Add(item);
            return list;
         }

         // The true argument allows a non-public parameterless constructor; a type without one
         // throws, and ReadMembers logs the failure and keeps the old value.
         object result = current ?? Activator.CreateInstance(type, true);
         ReadMembers(element, result);
         return result;
      }

      #endregion

      #region Writing

      private void WriteMembers(XmlElement element, object source)
      {
         foreach (PropertyInfo property in SerializedProperties(source.GetType()))
         {
            // Write-only properties are skipped, so they never appear in the file.
            if (!property.CanRead)
               continue;
            XmlElement child = CreateElement(PropertyElement, KeyOf(property));
            WriteValue(child, property.GetValue(source, null));
            element.AppendChild(child);
         }
      }

      private void WriteValue(XmlElement element, object value)
      {
         if (value == null)
         {
            element.SetAttribute(NullAttribute, "true");
            return;
         }
         Type type = value.GetType();
         if (IsSimple(type))
         {
            element.InnerText = TypeDescriptor.GetConverter(type).ConvertToInvariantString(value);
            return;
         }
         if (value is IDictionary)
         {
            foreach (DictionaryEntry pair in (IDictionary)value)
            {
               XmlElement entry = m_document.CreateElement(EntryElement);
               // The key is converted with the converter of its runtime type; ReadValue reads it
               // back with the generic key type, or as a string.
               entry.SetAttribute(KeyAttribute, TypeDescriptor.GetConverter(pair.Key.GetType()).ConvertToInvariantString(pair.Key));
               WriteValue(entry, pair.Value);
               element.AppendChild(entry);
            }
            return;
         }
         if (value is IList)
         {
            foreach (object item in (IList)value)
            {
               XmlElement child = m_document.CreateElement(ItemElement);
               WriteValue(child, item);
               element.AppendChild(child);
            }
            return;
         }
         // Any other object is written as its own [Serialize] properties; an object with none of
         // them leaves an empty element.
         WriteMembers(element, value);
      }

      #endregion

      #region Helpers

      /// <summary>
      /// The public properties that carry a SerializeAttribute that says to serialize.
      /// </summary>
      private static PropertyInfo[] SerializedProperties(Type type)
      {
         ArrayList result = new ArrayList();
         foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            // Indexers are skipped because they cannot be read without arguments.
            if (property.GetIndexParameters().Length != 0)
               continue;
            object[] attributes = property.GetCustomAttributes(typeof(SerializeAttribute), true);
            // Only the first SerializeAttribute found counts.
            if (attributes.Length > 0 && ((SerializeAttribute)attributes[0]).Serialize)
               result.Add(property);
         }
         return (PropertyInfo[])result.ToArray(typeof(PropertyInfo));
      }

      private static string KeyOf(PropertyInfo property)
      {
         // This is called only for properties that SerializedProperties returned, and those always
         // carry the attribute.
         SerializeAttribute attribute = (SerializeAttribute)property.GetCustomAttributes(typeof(SerializeAttribute), true)[0];
         return string.IsNullOrEmpty(attribute.Key) ? property.Name : attribute.Key;
      }

      private static Type ElementTypeOf(PropertyInfo property)
      {
         object[] attributes = property.GetCustomAttributes(typeof(CollectionElementTypeAttribute), true);
         return attributes.Length > 0 ? ((CollectionElementTypeAttribute)attributes[0]).ElementType : null;
      }

      /// <summary>
      /// A type whose converter turns it to and from a string, such as numbers, enums, strings,
      /// dates, colours and sizes.
      /// </summary>
      private static bool IsSimple(Type type)
      {
         if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
            return true;
         TypeConverter converter = TypeDescriptor.GetConverter(type);
         // The plain base TypeConverter and enumerable types are left out, so collections take the
         // item-by-item path.
         return converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string))
            && converter.GetType() != typeof(TypeConverter) && !typeof(IEnumerable).IsAssignableFrom(type);
      }

      /// <summary>
      /// The generic arguments of the first generic base or interface with that many arguments.
      /// </summary>
      private static Type[] GenericArguments(Type type, int count)
      {
         // Base types are tried before interfaces. For example, List<int> with count 1 matches
         // itself and gives int, while a collection that implements only non-generic interfaces
         // gives null.
         for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
         {
            if (t.IsGenericType && t.GetGenericArguments().Length == count)
               return t.GetGenericArguments();
         }
         foreach (Type i in type.GetInterfaces())
         {
            if (i.IsGenericType && i.GetGenericArguments().Length == count)
               return i.GetGenericArguments();
         }
         return null;
      }

      private XmlElement CreateElement(string sName, string sKey)
      {
         XmlElement element = m_document.CreateElement(sName);
         element.SetAttribute(NameAttribute, sKey);
         return element;
      }

      private static XmlElement FindChild(XmlElement parent, string sName, string sKey)
      {
         foreach (XmlNode node in parent.ChildNodes)
         {
            XmlElement child = node as XmlElement;
            // Only direct children are searched, and the first match wins.
            if (child != null && child.Name == sName && child.GetAttribute(NameAttribute) == sKey)
               return child;
         }
         return null;
      }

      #endregion

      #region Fields

      /// <summary>
      /// These names define the file layout: Parameters, then Parameter name=…, then Property
      /// name=…. Collections get Item children and Entry key=… children, and a null value gets
      /// null="true".
      /// </summary>
      private const string RootElement = "Parameters";
      private const string ParameterElement = "Parameter";
      private const string PropertyElement = "Property";
      private const string ItemElement = "Item";
      private const string EntryElement = "Entry";
      private const string NameAttribute = "name";
      private const string KeyAttribute = "key";
      private const string NullAttribute = "null";

      private readonly string m_sFileName;
      private XmlDocument m_document;

      #endregion
   }
}
