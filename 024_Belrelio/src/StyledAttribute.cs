/*
 * Marks a property as styled and names the style interface under which its value is looked up in a
 * style.
 */
using System;

namespace Belrelio
{
    [AttributeUsage(AttributeTargets.Property)]
    public class StyledAttribute : Attribute
    {
		public StyledAttribute(Type styleInterface)
        {
            StyleInterface = styleInterface;
		}

        public Type StyleInterface { get; private set; }
    }
}
