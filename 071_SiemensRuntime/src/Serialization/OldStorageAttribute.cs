/*
 * Attaches an int to a class, enum, property or field; the constructor stores it and OldStorage
 * returns it unchanged.
 */
namespace Siemens.Runtime.Serialization
{
   using System;

   [AttributeUsage(AttributeTargets.Class |
                   AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field)]
   public class OldStorageAttribute : Attribute
   {
      #region Construction

      public OldStorageAttribute(int oldStorageRelevancy)
      {
         m_eOldStorageRelevancy = oldStorageRelevancy;
      }

      #endregion

      #region Properties

      public int OldStorage
      {
         get { return m_eOldStorageRelevancy; }
      }

      #endregion

      #region Fields

      /// <summary>
      /// Holds any int, including zero or negatives, since the constructor applies no range check.
      /// </summary>
      int m_eOldStorageRelevancy;

      #endregion
   }
}
