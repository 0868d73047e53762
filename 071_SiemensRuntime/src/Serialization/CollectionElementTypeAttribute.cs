/*
 * Attaches a Type to a property; the constructor stores it and ElementType returns it unchanged.
 */
namespace Siemens.Runtime.Serialization
{
   using System;

   [AttributeUsage(AttributeTargets.Property)]
   public class CollectionElementTypeAttribute : Attribute
   {
      #region Construction

      public CollectionElementTypeAttribute(Type elementType)
      {
         this.elementType = elementType;
      }

      #endregion

      #region Properties

      public Type ElementType
      {
         get { return elementType; }
      }

      #endregion

      #region Fields

      /// <summary>
      /// Assigned only by the constructor, so a null argument is returned as null.
      /// </summary>
      Type elementType;

      #endregion
   }
}
