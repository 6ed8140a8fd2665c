/*
 * Adapts an AutomatedPropertyKey to the IPropertyData shape the serializer uses. Reading, writing
 * and the decision to store a value all go through the Automated element's own value storage,
 * keyed by that property.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio
{
	/// <summary>
	/// Provides serialization information about Belrelio.Automated property.
	/// </summary>
	public class AutomatedPropertyData : IPropertyData
	{
		AutomatedPropertyKey property;
		
		public AutomatedPropertyData(AutomatedPropertyKey property)
		{
			this.property = property;
		}
		
		public AutomatedPropertyKey Property
		{
			get { return property; }
		}
		
		public Type OwnerType
		{
			get { return property.OwnerType; }
		}
		
		public Type PropertyType
		{
			get { return property.PropertyType; }
		}
		
		public string PropertyName
		{
			get { return property.Name; }
		}
		
		/// <summary>
		/// The stored name equals the key's full name, so extension properties are written as
		/// Prefix.Name, which AutomatedSerializer.GetProperty later routes by its dot.
		/// </summary>
		public string StoredName
		{
			get { return property.Name; }
		}
		
		public bool CanWrite
		{
			get { return true; }
		}
		
		public PropertyStoreMode StoreMode
		{
			get { return property.StoreMode; }
		}
		
		/// <summary>
		/// Only locally set values are written, so a property left at its default is skipped;
		/// target must be an Automated.
		/// </summary>
		public bool ShouldSerialize(object target)
		{
			return (target as Automated).HasLocalValue(Property);
		}
		
		public void SetValue(object target, object value)
		{
			(target as Automated).SetValue(Property, value);
		}
		
		public object GetValue(object target)
		{
			return (target as Automated).GetValue(Property);
		}
	}
}
