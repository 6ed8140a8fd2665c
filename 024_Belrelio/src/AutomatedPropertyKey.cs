using System;
using System.Collections.Generic;
using System.Reflection;
using Belrelio.Serialization;

namespace Belrelio
{
    /// <summary>
    /// Describes a property of Automated type. Usable objects are stored in usable extensions.
    /// </summary>
    public class AutomatedPropertyKey
    {
        /// <summary>
        /// A marker distinct from null, so null can still be a real stored value.
        /// </summary>
        public static readonly object EmptyValue = new object();

        public AutomatedPropertyKey()
        {

        }

        public AutomatedPropertyKey(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public AutomatedPropertyKey(AutomatedPropertyChangedHandler propertyChanged)
        {
            PropertyChanged = propertyChanged;
        }

        public AutomatedPropertyKey(object defaultValue, AutomatedPropertyChangedHandler propertyChanged)
            : this(defaultValue)
        {
            PropertyChanged = propertyChanged;
        }

        /// <summary>
        /// Gets the name of described property.
        /// </summary>
        public string Name { get; private set; }
		
        /// <summary>
        /// Gets the type of described property value. Useful for validation of new values in SetValue operation.
        /// </summary>
		public Type PropertyType { get; private set; }
		
        /// <summary>
        /// Gets a type on which this property is defined.
        /// </summary>
		public Type OwnerType { get; private set; }
		
        /// <summary>
        /// Gets a default value of this property. It is used for removing values. If there is a current value that is not EmptyValue and not equal to this property, the value is removed and HasLocalValue returns false.
        /// </summary>
		public object DefaultValue { get; private set; }

        /// <summary>
        /// Gets a list of custom attributes that are specified for this property.
        /// </summary>
        public IList<AutomatedPropertyExtensionAttribute> CustomAttributes { get; private set; }
		
        /// <summary>
        /// Gets a type of interface that the style must implement in order to supply value of this property.
        /// </summary>
		public Type StyleInterface { get; private set; }
		
        /// <summary>
        /// Gets a value indicating that new value should not be EmptyValue or null.
        /// </summary>
		public bool IsNotNull { get; internal set; }

        /// <summary>
        /// Gets a value indicating that new value is a new owner of existing value.
        /// </summary>
        public bool IsOwned { get; internal set; }
		
        /// <summary>
        /// Gets a value indicating whether property should be saved into file.
        /// </summary>
		public PropertyStoreMode StoreMode { get; private set; }

        /// <summary>
        /// Gets a delegate that performs after the value has been changed and saved into dictionary with current values.
        /// </summary>
		public AutomatedPropertyChangedHandler PropertyChanged{get; private set;}

        /// <summary>
        /// Runs once per key, when AutomatedType first describes the declaring type; the name given
        /// may carry an extension prefix.
        /// </summary>
        internal void Init(string propertyName, Type propertyType, MemberInfo info, AutomatedPropertyAttribute atr)
        {
            // A null attribute default keeps any default passed to the constructor, so null can
            // never override it.
            if (atr.DefaultValue != null)
                DefaultValue = atr.DefaultValue;
            Name = propertyName;
            PropertyType = propertyType;
            // For an extended property this is the class that declares it, not the class it
            // extends.
            OwnerType = info.DeclaringType;
            IsNotNull = atr.IsNotNull;
            IsOwned = atr.IsOwned;
            StoreMode = atr.StoreMode;

            // Extension attributes are read from the member, not from the key field, so they must
            // decorate the property or Get method.
            CustomAttributes = new List<AutomatedPropertyExtensionAttribute>(info.GetCustomAttributes<AutomatedPropertyExtensionAttribute>());
            
            // Without Styled the property has no StyleInterface and never appears in a style's
            // property map.
            var styledAtr = info.GetCustomAttribute<StyledAttribute>();
            if (styledAtr != null)
                StyleInterface = styledAtr.StyleInterface;
        }
		
        /// <summary>
        /// Occurs when the value of AutomatedProperty has been changed and before it is saved into dictionary with current values. The method calls delegate PropertyChanged and sends parameters.
        /// </summary>
        /// <param name="sender">The object whose property has been changed.</param>
        /// <param name="oldValue">The old value of Automated property.</param>
        protected internal virtual void OnPropertyChanged(object sender, object oldValue)
        {
            // The key is matched to its handler by Name, which for extended properties includes
            // the prefix.
            if (PropertyChanged != null)
                PropertyChanged(sender, Name, oldValue);
        }
	}
}
