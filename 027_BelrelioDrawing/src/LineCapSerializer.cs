/*
 * Writes line caps as attributes by name: a PathLineCap is stored as its Name and read back by
 * looking the name up among the caps in LineCap.Caps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	public class LineCapSerializer : ClassSerializer
	{
		public LineCapSerializer(System.Type type, StoredClassAttribute storedAttribute)
			: base(type, storedAttribute)
		{
		}

		/// <summary>
		/// Lazy cache of the built-in caps keyed by name, built on first access.
		/// </summary>
		private static IDictionary<string, LineCap> builtInCaps;

		private static IDictionary<string, LineCap> BuiltInCaps
		{
			get
			{
				if (builtInCaps == null)
				{
					// Every entry in LineCap.Caps must be a PathLineCap with a distinct name, or
					// building the dictionary throws.
					builtInCaps = LineCap.Caps.ToDictionary(cap => (cap as PathLineCap).Name);
				}
				return builtInCaps;
			}
		}

		public override object FromAttribute(string value, ISerializationContext context)
		{
			// Passes null as the fallback for names that are not among the built-in caps.
			return BuiltInCaps.GetOrDefault(value, null);
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			var lineCap = value as PathLineCap;
			if (lineCap == null)
			{
				// Any value that is not a PathLineCap is written as an empty string.
				return string.Empty;
			}
			return lineCap.Name;
		}

		public override bool EncodeAsAttribute(object value, ISerializationContext context)
		{
			return value is PathLineCap;
		}
	}
}
