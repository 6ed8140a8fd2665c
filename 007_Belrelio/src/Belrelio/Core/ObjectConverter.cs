/*
 * Converts between strings and simple values. ToString accepts value types and strings and maps
 * null to null. FromString parses a string by the target type's name, covering string, int, float,
 * double, bool and enums.
 */
using System;

namespace Belrelio.Core
{
    public class ObjectConverter
    {
        public static string ToString(object obj)
        {
            if (obj != null)
            {
                Type type=obj.GetType();
                // Any other reference type throws NotImplementedException carrying the type's
                // name.
                if(type.IsValueType || type==typeof(string))
                    return obj.ToString();
                else
                    throw new NotImplementedException(type.Name);
            }
            return null;
        }
        
        /// <summary>
        /// Get string and return object
        /// </summary>
        public static object FromString(string strObj, Type type)
        {
            // Matching uses Type.Name, so for example Nullable<int> does not match "Int32" and
            // falls through to the throw. Numbers parse with the current culture, and bad text
            // throws FormatException; "3.5" as Single gives 3.5f.
            switch(type.Name)
            {
                case "String":
                    return strObj;
                case "Int32":
                    return Int32.Parse(strObj);
                    
                case "Single":
                    return float.Parse(strObj);
                    
                case "Double":
                    return double.Parse(strObj);
                    
                case "Boolean":
                    return bool.Parse(strObj);
                    
                default:
                    // Enum names are matched case-sensitively, and numeric strings are also
                    // accepted.
                    if (type.IsEnum)
                        return Enum.Parse(type, strObj);
                    break;
            }
            throw new NotImplementedException(type.Name);
        }
        
    }
}
