/*
 * Attaches a string to a class, enum, property or field; the constructor stores it and OldKey
 * returns it unchanged, with no check for null or empty.
 */
namespace Siemens.Runtime.Serialization
{
   using System;

   [AttributeUsage(AttributeTargets.Class |
                   AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field)]
   public class OldKeyAttribute : Attribute
   {
      #region Construction

      public OldKeyAttribute(string oldKey)
      {
         m_sOldKey = oldKey;
      }

      #endregion

      #region Properties

      public string OldKey
      {
         get { return m_sOldKey; }
      }

      #endregion

      #region Fields

      string m_sOldKey;

      #endregion
   }
}
