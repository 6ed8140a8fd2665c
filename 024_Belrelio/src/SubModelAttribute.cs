using System;

namespace Belrelio
{
    /// <summary>
    /// Defines a Model for Row.
    /// When <see cref="SubModelKeyType"/> is null Model is constant and defined by <see cref="ParentModelType"/>, otherwise
    /// is defined by <see cref="SubModelKeyType"/> and is obtained from parent model <see cref="ParentModelType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SubModelAttribute : Attribute
    {
        /// <summary>
        /// Pass null for subModelKeyType when the row model is fixed by the parent type; both
        /// values are stored unchecked.
        /// </summary>
        public SubModelAttribute(Type parentModelType, Type subModelKeyType)
        {
            this.ParentModelType = parentModelType;
            this.SubModelKeyType = subModelKeyType;
        }

        /// <summary>
        /// Gets the parent model type.
        /// </summary>
        /// <value>The type of the parent model.</value>
        public Type ParentModelType { get; private set; }

        /// <summary>
        /// Gets the sub model key type.
        /// </summary>
        /// <value>The type of the sub model key.</value>
        public Type SubModelKeyType { get; private set; }
    }
}
