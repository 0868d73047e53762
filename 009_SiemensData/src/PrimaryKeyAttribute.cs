using System;

namespace Siemens.Data
{
    /// <summary>
    /// Attribute marks a class property to be handled as primary key data column.
    /// Primary key columns needs to be unique.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property ,AllowMultiple = false) ]  
    public class PrimaryKeyAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PrimaryKeyAttribute()
        {
        }
    }
}
