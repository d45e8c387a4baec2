/*
 * Replaces null values of an object's public string properties with empty strings, in place, by
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class ObjectChecker
    {
        public static void CheckStringIfNull(object obj)
        {
            // Only properties declared exactly as String are touched; a null one without a setter
            // makes SetValue throw.
            foreach (PropertyInfo property in obj.GetType().GetProperties().Where(p => p.PropertyType == typeof(System.String)))
            {
                if (property.GetValue(obj) == null)
                {
                    property.SetValue(obj, String.Empty);
                }
            }
        }
    }
}
