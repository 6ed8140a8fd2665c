/*
 * Marks a property for storage, with an optional PropertyStoreMode and an optional stored name.
 */
using System;

namespace Belrelio.Serialization
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class StoredPropertyAttribute: Attribute
	{
		public StoredPropertyAttribute ()
		{
			StoreMode = PropertyStoreMode.Content;
		}
		
		public StoredPropertyAttribute (PropertyStoreMode mode)
		{
			StoreMode = mode;
		}

		/// <summary>
		/// StoreMode is not assigned here, so it keeps the default value of PropertyStoreMode. Only
		/// the parameterless constructor sets Content.
		/// </summary>
		public StoredPropertyAttribute (string storedName)
		{
			StoredName = storedName;
		}

		public StoredPropertyAttribute (PropertyStoreMode mode, string storedName)
		{
			StoreMode = mode;
			StoredName = storedName;
		}

		public PropertyStoreMode StoreMode { get; set; }
		public string StoredName { get; set; }
	}
}
