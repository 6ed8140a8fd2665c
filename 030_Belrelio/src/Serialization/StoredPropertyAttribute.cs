using System;

namespace Belrelio.Serialization
{
    [ExcludeDocumentation]
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StoredPropertyAttribute : Attribute
    {
        /// <summary>
        /// Without arguments the mode is Content and StoredName stays null.
        /// </summary>
        public StoredPropertyAttribute()
        {
            StoreMode = PropertyStoreMode.Content;
        }
        public StoredPropertyAttribute(PropertyStoreMode mode)
        {
            StoreMode = mode;
        }
        /// <summary>
        /// Only the name is set here, so StoreMode keeps the enum's default value, which may differ
        /// from Content.
        /// </summary>
        public StoredPropertyAttribute(string storedName)
        {
            StoredName = storedName;
        }
        /// <summary>
        /// Both settings are given explicitly, so nothing falls back to a default.
        /// </summary>
        public StoredPropertyAttribute(PropertyStoreMode mode, string storedName)
        {
            StoreMode = mode;
            StoredName = storedName;
        }
        
        /// <summary>
        /// Gets or sets save mode for property
        /// </summary>
        public PropertyStoreMode StoreMode
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets name by which property will be saved
        /// </summary>
        public string StoredName
        {
            get;
            set;
        }        
    }
}
