/*
 * Writes a MeasureUnit as an attribute holding its Name and reads it back through
 * MeasureUnit.ByName, always choosing attribute encoding. A null or non-MeasureUnit value is
 * written as an empty string, and the constructor ignores its arguments.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	public class MeasureUnitSerializer: TypeSerializer
	{
		public MeasureUnitSerializer(Type type, StoredClassAttribute storedAttribute): base()
		{
		}
		
		public override object FromAttribute(string value, ISerializationContext context)
		{
			return MeasureUnit.ByName(value);
		}
		
		public override string ToAttribute(object value, ISerializationContext context)
		{
			var v = value as MeasureUnit;
			return v == null ? string.Empty : v.Name;
		}
		
		public override bool EncodeAsAttribute(object value, ISerializationContext context)
		{
			return true;
		}

		
	}
}
