/*
 * Property attribute carrying a name, a default value and a flag for whether the property belongs
 * in state, all fixed at construction because the setters are private.
 */
using System;

namespace Belrelio
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LinkPropertyAttribute : Attribute
    {
        public LinkPropertyAttribute(string name, object defaultValue, bool includeInState)
        {
            Name = name;
            DefaultValue = defaultValue;
            IncludeInState = includeInState;
        }

        public string Name { get; private set; }
        public object DefaultValue { get; private set; }
        public bool IncludeInState { get; private set; }
    }
}
