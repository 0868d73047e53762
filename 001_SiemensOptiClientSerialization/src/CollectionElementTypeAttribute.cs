/*
 * Marks a property with the element type of its collection, passing that type straight to the
 * runtime serialization base attribute.
 */
using System;

namespace Siemens.OptiClient.Serialization {

  [AttributeUsage(AttributeTargets.Property)]
    public class CollectionElementTypeAttribute : Siemens.Runtime.Serialization.CollectionElementTypeAttribute {

    public CollectionElementTypeAttribute(Type elementType)
      : base(elementType) {
    }

  }

}
