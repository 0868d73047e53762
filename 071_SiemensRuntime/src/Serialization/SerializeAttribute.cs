/*
 * Marks a class, enum, property or field with a string Key and a Serialize flag; each constructor
 * sets both fields, and the read-only properties return them.
 */
namespace Siemens.Runtime.Serialization
{
   using System;

   [AttributeUsage(AttributeTargets.Class | 
                   AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field)]
   public class SerializeAttribute : Attribute
   {
      #region Construction

      public SerializeAttribute(string key)
      {
         m_sKey = key;
         m_bSerialize = true;
      }

      /// <summary>
      /// Chains to the key constructor, giving an empty Key with Serialize true.
      /// </summary>
      public SerializeAttribute() : this("")
      {
      }

      /// <summary>
      /// Passing false gives an empty Key with Serialize false.
      /// </summary>
      public SerializeAttribute(bool serialize)
      {
         m_sKey = "";
         m_bSerialize = serialize;
      }

      #endregion

      #region Properties

      public string Key
      {
         get { return m_sKey; }
      }

      public bool Serialize
      {
         get { return m_bSerialize; }
      }

      #endregion

      #region Fields

      protected string  m_sKey       = "";
      protected bool    m_bSerialize = true;

      #endregion
   }
}
