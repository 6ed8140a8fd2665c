/*
 * Extension helpers that put attribute values on an XmlElement, plus a method that serialises a
 * tree to a stream. Numbers are written with a '.' separator and at most four decimals, so the
 * output does not depend on the current culture.
 */
using System.Globalization;
using System.IO;
using System.Xml;

namespace Belrelio.Drawing.Svg
{
    public static class XmlWriterHelper
    {
        public static void WriteImage(Stream stream, XmlElement image)
        {
            var settings = new XmlWriterSettings { Indent = true, NewLineOnAttributes = false };
            // Disposing the writer flushes it. Under these settings the underlying stream stays
            // open for the caller.
            using (var wr = XmlWriter.Create(stream, settings))
            {
                image.Write(wr);
            }
        }


        /// <summary>
        /// Добавить строковый атрибут
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void WriteString(this XmlElement element, string name, string? value)
        {
            // A null or empty value leaves any existing attribute untouched instead of writing an
            // empty one.
            if (!string.IsNullOrEmpty(value))
                element.Attributes[name] = value;
        }

        /// <summary>
        /// Добавить число
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void WriteDouble(this XmlElement element, string name, double value, double defValue = 0)
        {
            // An earlier value under the same name is overwritten.
            element.Attributes[name] = DoubleToString(value);            
        }


        public static void WriteVector(this XmlElement element, string nameX, string nameY, Vector2D vector)
        {
            element.WriteDouble(nameX, vector.X);
            element.WriteDouble(nameY, vector.Y);
        }

        public static void WriteVector(this XmlElement element, string name, Vector2D vector)
        {
            // Writes one combined attribute, so (1.5, 2) becomes "1.5,2".
            element.WriteString(name, DoubleToString(vector.X) + "," + DoubleToString(vector.Y));
        }

        public static string DoubleToString(this double val)
        {
            var provider = new CultureInfo("")
            {
                NumberFormat =
                {
                    NumberDecimalSeparator = "."
                }
            };
            // "0.####" rounds to four decimals and drops trailing zeros: 3.14159 gives "3.1416",
            // 2.0 gives "2", and 0.00004 gives "0".
            return val.ToString("0.####", provider);
        }
    }
}
