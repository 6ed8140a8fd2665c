/*
 * Stores a bool as an XML attribute through XmlConvert, which writes "true" or "false" and also
 * accepts "1" or "0" when reading.
 */
using Xml = System.Xml;

namespace Belrelio.Serialization
{
	public class BoolSerializer: TypeSerializer
	{
		public override object FromAttribute (string value, ISerializationContext context)
		{
			return Xml.XmlConvert.ToBoolean(value);
		}

		public override string ToAttribute (object value, ISerializationContext context)
		{
			return Xml.XmlConvert.ToString((bool)value);
		}

		public override bool EncodeAsAttribute (object target, ISerializationContext context)
		{
			return true;
		}
	}
}
