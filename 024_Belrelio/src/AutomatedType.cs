/*
 * Describes an Automated CLR type by collecting, once per type, the AutomatedPropertyKey of each
 * member marked with AutomatedPropertyAttribute and initialising that key from the member.
 * GetModelType caches these descriptions in a shared dictionary. A type carrying
 * DeclaresExtendedPropertiesAttribute also contributes its marked public static methods. Each key
 * of such a type is named with the prefix and registered in the static extension table that the
 * serializer reads for dotted names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Belrelio
{
    /// <summary>
    /// Holds information about properties and their extensions for objects that inherit from Automated class.
    /// </summary>
	public class AutomatedType
	{
        internal static Dictionary<string, AutomatedPropertyKey> extensionProperties = new Dictionary<string, AutomatedPropertyKey>();
        static Dictionary<Type, AutomatedType> types = new Dictionary<Type, AutomatedType>();

		string extensionsPrefix;

		Type clrType;
		
		public Type ClrType { get { return clrType; } }

		List<AutomatedPropertyKey> properties;
		
		AutomatedType(Type clrType)
		{
			this.clrType = clrType;
            // A missing or blank prefix leaves the type's properties unprefixed and skips its
            // static methods.
            var customAttribute = clrType.GetTypeInfo().GetCustomAttribute<DeclaresExtendedPropertiesAttribute>();
            if (customAttribute != null)
                extensionsPrefix = customAttribute.Prefix;
			GetPropertiesInformation();
		}

		void GetPropertiesInformation()
		{
			properties = new List<AutomatedPropertyKey>();
			foreach (var p in clrType.GetRuntimeProperties())
			{
				// With prefix Grid, property Row gets the full name Grid.Row; without a prefix the
				// full name is just Row.
				var fullName = string.IsNullOrWhiteSpace(extensionsPrefix) ? p.Name : (extensionsPrefix + "." + p.Name);
				InitProperty(p, p.Name, fullName, p.PropertyType, !string.IsNullOrWhiteSpace(extensionsPrefix));
			}
			
			if (!string.IsNullOrWhiteSpace(extensionsPrefix))
			{
				foreach (var m in clrType.GetRuntimeMethods())
				{
					if (m.IsStatic && m.IsPublic)
					{
						// The first three characters are dropped, so a method GetRow yields Row
						// and, with prefix Grid, the full name Grid.Row.
						var fullName = m.Name.Remove(0, 3);
						InitProperty(m, fullName, extensionsPrefix + "." + fullName, m.ReturnType, true);
					}
				}
			}
		}
		
		void InitProperty(MemberInfo info, string propertyName, string fullPropertyName, Type propertyType, bool extendedProperty)
		{
			var atr = info.GetCustomAttribute<AutomatedPropertyAttribute>();
			if (atr != null)
			{
				// Each marked member needs a static field on its declaring type named after it
				// plus PropertyKey, for example RowPropertyKey; the key object lives in that field
				// and Init fills it in place.
				var key = info.DeclaringType.GetRuntimeField(propertyName + "PropertyKey").GetValue(null) as AutomatedPropertyKey;
				key.Init(fullPropertyName, propertyType, info, atr);
				properties.Add(key);
                // Dictionary.Add throws if the same prefixed name is registered twice, for
                // instance by two marked members that share a name.
                if (extendedProperty)
                    extensionProperties.Add(extensionsPrefix + "." + propertyName, key);
			}
		}

		public static AutomatedType GetModelType(Type clrType)
		{
			AutomatedType type = null;
			// Describing a type runs once; later calls return the cached instance. The toolbox
			// creates its items on a background thread, hence the lock.
			lock (types)
			{
				if (!types.TryGetValue(clrType, out type))
				{
					type = new AutomatedType(clrType);
					types.Add(clrType, type);
				}
			}
			return type;
		}
		
		private List<AutomatedPropertyKey> InternalProperties { get { return properties; } }

		ReadOnlyCollection<AutomatedPropertyKey> readonlyProperties;
        /// <summary>
        /// Gets a collection of property keys defined for this automated type.
        /// </summary>
		public ReadOnlyCollection<AutomatedPropertyKey> Properties
		{
			get
			{
				// The read-only wrapper is created once, over the live list rather than over a
				// copy.
				if (readonlyProperties == null)
					readonlyProperties = new ReadOnlyCollection<AutomatedPropertyKey>(InternalProperties);
				return readonlyProperties;
			}
		}
	}
}
