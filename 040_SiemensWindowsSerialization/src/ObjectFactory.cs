/*
 * Base for factories that build objects from text: it creates an instance from a type name and
 * assigns a property from a string converted to the property's type. Derived classes supply
 * CreateObject. SetProperty relies on CreateObjectFromString, and failures are traced, leaving the
 * property unset or the result null.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;


namespace Siemens.Windows.Serialization
{
    /// <summary>
    /// Helps to set properties using object oriented reflection.
    /// </summary>
	internal abstract class ObjectFactory
	{
		public abstract object CreateObject();

		#region Protected methods

        /// <summary>
        /// The assembly name is everything before the last dot, so "My.Lib.Widget" loads assembly
        /// "My.Lib" and then that type. A name without a dot throws in Substring and yields null.
        /// </summary>
        protected object CreateObject(string qualifiedName)
        {
            object obj = null;

            try
            {
                string assemblyName = qualifiedName.Substring(0, qualifiedName.LastIndexOf('.'));

                System.Reflection.Assembly assembly = AssemblyFactory.GetAssembly(assemblyName);
                if (assembly != null)
                {
                    System.Type type = assembly.GetType(qualifiedName, true);
                    if (type != null)
                    {
                        obj = System.Activator.CreateInstance(type);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("CreateObject exception: " + e.Message);
            }

            return obj;
        }

		protected void SetProperty( Object obj, PropertyInfo property, string value )
		{
			try
			{
				MethodInfo		mi			= property.GetSetMethod();
				// A property without a public setter makes mi null, so Invoke throws and only this
				// property is skipped.
				object 			setValue	= CreateObjectFromString( value, property.PropertyType );
				
				mi.Invoke( obj, new object[] { setValue } );
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("ObjectFactory.SetProperty: EXCEPTION: - property.Name = <" + property.Name + "> - value = <" + value + "> - Message:" + e.Message );
			}
		}

        protected object CreateObjectFromString(string value, Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);

            if (converter != null && converter.CanConvertFrom(typeof(string)))
            {
                try
                {
                    // The invariant culture makes a value such as "1.5" parse the same under any
                    // UI culture.
                    return converter.ConvertFromInvariantString(value);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("CreateObjectFromString: '" + value + "' <" + type.Name + "> Conversion failed: " + e.Message);
                }
            }
            else if (converter is ImageConverter)
            {
                try
                {
                    return Image.FromFile(value);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("CreateObjectFromString: Conversion failed: " + e.Message);
                }
            }

            return null;
        }

		#endregion
	}
}
