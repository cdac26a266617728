/*
 * Copies public property values from one object or type to another by matching property names
 * through reflection. For each writable public property on the target, a source property with the
 * same name is read and its value is assigned as it is, so reference values end up shared. Target
 * properties with no match are left alone. Any exception, such as a type mismatch in SetValue, is
 * logged and ends the copy, and the properties already set keep their new values.
 */
using DORLALIA.Helpers.ErrorLog;
using System;

namespace DORLALIA.Helpers.Utility
{
    public class PropertyCloner
    {
        public static void CloneProperties<fromType, toType>(fromType fromObj, toType toObj)
        {
            try
            {
                // The generic type arguments are used, not the objects' runtime types, so
                // properties that exist only on a derived runtime type are skipped.
                Type fromObjType = typeof(fromType);
                Type toObjType = typeof(toType);
                foreach (var toProperty in toObjType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                {
                    if (toProperty.CanWrite)
                    {
                        String strPropertyName = toProperty.Name;
                        var fromProperty = fromObjType.GetProperty(strPropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                        if (fromProperty != null)
                        {
                            var fromValue = fromProperty.GetValue(fromObj, null);
                            toProperty.SetValue(toObj, fromValue, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }

        public static void CloneStaticProperties(Type fromType, Type toType)
        {
            try
            {
                foreach (var toProperty in toType.GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                {
                    if (toProperty.CanWrite)
                    {
                        String strPropertyName = toProperty.Name;
                        var fromProperty = fromType.GetProperty(strPropertyName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                        if (fromProperty != null)
                        {
                            // Static properties are read and written with a null instance.
                            var fromValue = fromProperty.GetValue(null, null);
                            toProperty.SetValue(null, fromValue, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }
    }
}
