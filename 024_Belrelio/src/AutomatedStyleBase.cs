/*
 * Gives styles a name and a lookup from a style interface plus a property name to the property key
 * that supplies that value. The lookup table is built lazily, once per instance, from the keys
 * whose StyleInterface is set.
 */
using System;
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio
{
    /// <summary>
    /// Represents the base class for automated styles that do not store their values internally, but supply them to controls.
    /// </summary>
	public class AutomatedStyleBase : Automated
	{
		public static readonly AutomatedPropertyKey NamePropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = "", IsNotNull = true)]
		public string Name
		{
			get { return (string)GetValue(NamePropertyKey); }
			set { SetValue(NamePropertyKey, value); }
		}
		
		/// <summary>
		/// Returns null when no key pairs that interface with that name; for example, a key with
		/// StyleInterface IFoo and Name Color is found by GetProperty(typeof(IFoo), "Color").
		/// </summary>
		public AutomatedPropertyKey GetProperty(Type propertyInterface, string propertyName)
		{
			if (propertyMap == null)
				BuildMap();
			
			AutomatedPropertyKey key;
			if (propertyMap.TryGetValue(new Tuple<Type, string>(propertyInterface, propertyName), out key))
				return key;
			else
				return null;
		}
		
		Dictionary<Tuple<Type, string>, AutomatedPropertyKey> propertyMap;
		
		/// <summary>
		/// Keys are stored under their full Name, so an extension key is found only by its
		/// Prefix.Name form; Dictionary.Add throws if two keys share both interface and name.
		/// </summary>
		void BuildMap()
		{
			propertyMap = new Dictionary<Tuple<Type, string>, AutomatedPropertyKey>();
			var type = AutomatedType.GetModelType(GetType());
			foreach (var p in type.Properties)
			{
				if (p.StyleInterface != null)
					propertyMap.Add(new Tuple<Type, string>(p.StyleInterface, p.Name), p);
			}
		}
	}
}
