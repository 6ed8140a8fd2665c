/*
 * Converts an AffineTransform to and from one attribute string of six numbers separated by
 * semicolons. The numbers are in XmlConvert's culture-invariant format, in the order M00, M01,
 * M02, M10, M11, M12. FromAttribute passes the parts by position to the AffineTransform
 * constructor, so that constructor's argument order must match this order.
 */
using System;
using Xml = System.Xml;
using System.Text;

namespace Belrelio.Serialization
{
	public class AffineTransformSerializer: TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// For example "1;0;5;0;1;7" splits into six parts. Fewer than six throws
			// IndexOutOfRangeException, and any parts after the sixth are ignored.
			var parts = value.Split (new char[]{ ';' });

			return new AffineTransform(Xml.XmlConvert.ToDouble (parts[0]), 
									   Xml.XmlConvert.ToDouble (parts[1]),
									   Xml.XmlConvert.ToDouble (parts[2]),
									   Xml.XmlConvert.ToDouble (parts[3]), 
									   Xml.XmlConvert.ToDouble (parts[4]), 
									   Xml.XmlConvert.ToDouble (parts[5]));
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			var m = (AffineTransform)value;

			var sb = new StringBuilder ();
			sb.Append (Xml.XmlConvert.ToString(m.M00));
			sb.Append (';');
			sb.Append (Xml.XmlConvert.ToString(m.M01));
			sb.Append (';');
			sb.Append (Xml.XmlConvert.ToString(m.M02));
			sb.Append (';');
			sb.Append (Xml.XmlConvert.ToString(m.M10));
			sb.Append (';');
			sb.Append (Xml.XmlConvert.ToString(m.M11));
			sb.Append (';');
			sb.Append (Xml.XmlConvert.ToString(m.M12));

			return sb.ToString();

		}

		/// <summary>
		/// The transform is always written as an attribute, never as a child element.
		/// </summary>
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
