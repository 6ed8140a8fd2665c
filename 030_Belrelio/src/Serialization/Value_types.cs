/*
 * Provides serializers for string, int, double and bool values, each always encoded as an
 * attribute. Numbers and booleans convert through XmlConvert, which uses culture-independent XML
 * Schema formats, so the text reads back the same on any locale. Strings pass through unchanged.
 */
using System;
using System.Xml;

namespace Belrelio.Serialization
{
    /// <summary>
    /// Serializer for for generic strings  
    /// </summary>
	[ExcludeDocumentation]
	public class StringSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			return value;
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			// A string is returned as is; any other value is stored as its ToString text and comes
			// back from FromAttribute as a string.
			return value.ToString();
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}       
	}
	/// <summary>
	/// Serializer for for C# generic int 
	/// </summary>
	[ExcludeDocumentation]
	public class IntSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// Text that is not an integer throws FormatException, and values beyond the Int32
			// range throw OverflowException.
			return XmlConvert.ToInt32(value);
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			// The unboxing cast needs a boxed int exactly; a boxed long or short throws
			// InvalidCastException.
			return XmlConvert.ToString((int)value);
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
	/// <summary>
	/// Serializer for for C# generic struct Double
	/// </summary>
	[ExcludeDocumentation]
	public class DoubleSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// XmlConvert reads INF, -INF and NaN, so infinite and NaN doubles round-trip.
			return XmlConvert.ToDouble(value);
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString((double)value);
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
	/// <summary>
	/// Serializer for for C# generic stuct bool  
	/// </summary>
	[ExcludeDocumentation]
	public class BoolSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// Accepts "true", "false", "1" and "0"; ToAttribute always writes lowercase true or
			// false.
			return XmlConvert.ToBoolean(value);
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString((bool)value);
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
