using System;

namespace Belrelio.Serialization
{
	/// <summary>
	/// Describes one stored property of a class to the serializer.
	/// </summary>
	public interface IPropertyData
	{
		Type OwnerType { get; }
		Type PropertyType { get; }
		string PropertyName { get; }
		string StoredName { get; }
		bool CanWrite { get; }
		PropertyStoreMode StoreMode { get; }
		bool ShouldSerialize(object target);
		void SetValue(object target, object value);
		object GetValue(object target);
	}
}
