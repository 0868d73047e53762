using System;
using System.Data;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;

namespace Siemens.Data
{
    /// <summary>
    /// Class for conversion of dataset entries of DataTables.
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// Converts a field of the <see cref="Siemens.Data.DataTable"/>
        /// into a boolean.
        /// </summary>
        /// <param name="datarow">Data row to convert</param>
        /// <param name="sFieldName">Name of the field</param>
        /// <param name="bDefault">Default value</param>
        /// <returns>Converted value of fieldname or specified default value</returns>
        public static bool ToBoolean(System.Data.DataRow datarow, string sFieldName, bool bDefault)
        {
            // Reading an unknown field name throws from the DataRow indexer; only null and DBNull
            // fall back to the default.
            object oValue = datarow[sFieldName];
            if(oValue == null)
            {
                return bDefault;
            }
            if(oValue is System.DBNull)
            {
                return bDefault;
            }
            // Any string that is not empty and not one of the listed words gives false, not the
            // default, so "maybe" or "0" both read as false.
            if(oValue is string)
            {
                string sValue = oValue as string;
                if(string.IsNullOrEmpty(sValue))
                {
                    return bDefault;
                }
                // Lower-casing with the invariant culture keeps the match independent of the
                // current culture, so "TRUE" and "Yes" read as true.
                string sLower = sValue.ToLowerInvariant();
                switch(sLower)
                {
                    case "1":
                    case "true":
                    case "yes":
                    case "y":
                    case "ja":
                    case "j":
                    case "on":
                        return true;
                }
                return false;
            }

            // Only an actual boxed bool unboxes here; a boxed int or other type throws and ends
            // with the default after the failure report.
            try
            {                    
                return (bool) oValue;
            }
            catch(System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            return bDefault;
        }

        /// <summary>
        /// Converts a field of the <see cref="Siemens.Data.DataTable"/>
        /// into a string.
        /// </summary>
        /// <param name="datarow">Data row to convert</param>
        /// <param name="sFieldName">Name of the field</param>
        /// <param name="sDefault">Default value</param>
        /// <returns>Converted value of fieldname or specified default value</returns>
        public static string ToString(System.Data.DataRow datarow, string sFieldName, string sDefault)
        {
            object oValue = datarow[sFieldName];
            if(oValue == null)
            {
                return sDefault;
            }
            if(oValue is System.DBNull)
            {
                return sDefault;
            }
            try
            {
                // A stored string is returned as it is, so an empty string comes back empty rather
                // than as the default.
                if(oValue is string)
                {
                    return oValue as string;
                }
                // Non-string values use their own ToString, so a DateTime comes out in the current
                // culture's format.
                return oValue.ToString();
            }
            catch(System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            return sDefault;
        }

        /// <summary>
        /// Converts a field of the <see cref="Siemens.Data.DataTable"/>
        /// into a <see cref="System.DateTime"/>.
        /// </summary>
        /// <param name="datarow">Data row to convert</param>
        /// <param name="sFieldName">Name of the field</param>
        /// <param name="datetimeDefault">Default value</param>
        /// <returns>Converted value of fieldname or specified default value</returns>
        public static System.DateTime ToDateTime(System.Data.DataRow datarow, string sFieldName, System.DateTime datetimeDefault)
        {
            object oValue = datarow[sFieldName];
            if(oValue == null)
            {
                return datetimeDefault;
            }
            if(oValue is System.DBNull)
            {
                return datetimeDefault;
            }
            try
            {
                // The cast is an unbox, so only a boxed DateTime succeeds; a date held as a string
                // takes the failure path and returns the default.
                return (System.DateTime) oValue;
            }
            catch(System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            return datetimeDefault;
        }

        /// <summary>
        /// Converts a field of the <see cref="Siemens.Data.DataTable"/>
        /// into a 32 bit signed integer.
        /// </summary>
        /// <param name="datarow">Data row to convert</param>
        /// <param name="sFieldName">Name of the field</param>
        /// <param name="iDefault">Default value</param>
        /// <returns>Converted value of fieldname or specified default value</returns>
        public static int ToInt32(DataRow datarow, string sFieldName, int iDefault)
        {
            object oValue = datarow[sFieldName];
            if(oValue == null)
            {
                return iDefault;
            }
            if(oValue is System.DBNull)
            {
                return iDefault;
            }
            // String values are parsed by the runtime helper, which gets the default to use when
            // parsing fails.
            if(oValue is string)
            {
                return Siemens.Runtime.Convert.ToInt(oValue as string, iDefault);
            }
            try
            {
                // Unboxing needs exactly a boxed Int32; a boxed long or short throws here even
                // when its value fits.
                return (System.Int32) oValue;
            }
            catch(System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            return iDefault;
        }

        /// <summary>
        /// Converts a field of the <see cref="Siemens.Data.DataTable"/> into an object.
        /// </summary>
        /// <param name="datarow">Data row to convert</param>
        /// <param name="sFieldName">Name of the field</param>
        /// <param name="oDefault">Default value</param>
        public static object ToObject(DataRow datarow, string sFieldName, object oDefault)
        {
            // Unlike the typed readers, any non-null value is returned unchanged with no type
            // check.
            object oValue = datarow[sFieldName];
            if(oValue == null)
            {
                return oDefault;
            }
            if(oValue is System.DBNull)
            {
                return oDefault;
            }
            return oValue;
        }
    }
}
