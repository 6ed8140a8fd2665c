/*
 * A converter handles writing back through a bound expression. It recognises an expression shape,
 * names the sub-expression whose property actually receives the value, and maps the incoming value
 * back. Four shared instances cover ToString calls on int and double, logical not and the ??
 * operator, and Converters lists them in the order they are tried.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belrelio
{
    public abstract class BindBackConverter
    {
        /// <summary>
        /// Converter for string.ToString(int)
        /// </summary>
        public static readonly BindBackConverter StringIntConverter =
            new MethodBindBackConverter("ToString", typeof(int), ConvertStringToInt);

        /// <summary>
        /// Converter for string.ToString(double)
        /// </summary>
        public static readonly BindBackConverter StringDoubleConverter =
            new MethodBindBackConverter("ToString", typeof(double), ConvertStringToDouble);

        /// <summary>
        /// Converter for booleans
        /// </summary>
        public static readonly BindBackConverter NotConverter = new NotBindBackConverter();

        /// <summary>
        /// Converter for binary exressions with "??"
        /// </summary>
        public static readonly BindBackConverter CoalesceConverter = new CoalesceBindBackConverter();

        /// <summary>
        /// ExpressionBind.Assign stops at the first converter in this list whose CanConvert
        /// matches, so the order decides which one wins. The list is public and mutable, and any
        /// converter added to it joins that search.
        /// </summary>
        public static List<BindBackConverter> Converters { get; } = new List<BindBackConverter>
        {
            StringIntConverter, StringDoubleConverter, NotConverter, CoalesceConverter
        };

        private static object ConvertStringToInt(object value)
        {
            // A value that is not a string, including null, yields 0. A string is parsed, so "12"
            // gives 12 and "abc" makes int.Parse throw FormatException.
            string s = value as string;
            if (s != null)
            {
                return int.Parse(s);
            }
            return 0;
        }

        private static object ConvertStringToDouble(object value)
        {
            // This follows the same rule as the int case, with 0.0 as the fallback and
            // double.Parse for strings.
            string s = value as string;
            if (s != null)
            {
                return double.Parse(s);
            }
            return 0.0;
        }

        public abstract bool CanConvert(Expression expression);

        public abstract Expression GetTargetExpression(Expression expression);

        public abstract object ConvertBack(object value);
    }
}
