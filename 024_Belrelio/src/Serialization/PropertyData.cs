/*
 * Reads and writes one property of TOwner through reflection, with the stored name and store mode
 * taken from its StoredPropertyAttribute and the skip-if-default rule from its
 * DefaultValueAttribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Belrelio.Serialization
{
	/// <summary>
	/// A CLR property marked with StoredPropertyAttribute. A value equal to the property's
	/// DefaultValueAttribute is not written.
	/// </summary>
	public class PropertyData<TOwner, TProperty> : IPropertyData
	{
		PropertyInfo info;
		StoredPropertyAttribute storedAttribute;
		DefaultValueAttribute defaultValue;

		public PropertyData(string propertyName, StoredPropertyAttribute storedAttribute)
		{
			// propertyName must name a property of TOwner; otherwise info is null and the next
			// line throws.
			this.info = typeof(TOwner).GetRuntimeProperty(propertyName);
			this.storedAttribute = storedAttribute;
			this.defaultValue = info.GetCustomAttribute<DefaultValueAttribute>();
		}

		public Type OwnerType { get { return typeof(TOwner); } }

		public Type PropertyType { get { return typeof(TProperty); } }

		public string PropertyName { get { return info.Name; } }

		public string StoredName { get { return storedAttribute.StoredName ?? info.Name; } }

		public bool CanWrite { get { return info.CanWrite && info.SetMethod != null; } }

		public PropertyStoreMode StoreMode { get { return storedAttribute.StoreMode; } }

		public bool ShouldSerialize(object target)
		{
			// object.Equals compares the boxed values, so with [DefaultValue(0)] on an int
			// property a value of 0 is skipped; without the attribute every value is written.
			return defaultValue == null || !Equals(defaultValue.Value, GetValue(target));
		}

		public void SetValue(object target, object value)
		{
			info.SetValue(target, value);
		}

		public object GetValue(object target)
		{
			return info.GetValue(target);
		}
	}
}
