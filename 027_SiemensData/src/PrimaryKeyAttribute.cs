/*
 * Marker that DataSet.AddTable reads to put a property's column into the primary key.
 */
namespace Siemens.Data
{
  using System;

  public class PrimaryKeyAttribute: Attribute
  {
    public PrimaryKeyAttribute()
    {
    }
  }
}
