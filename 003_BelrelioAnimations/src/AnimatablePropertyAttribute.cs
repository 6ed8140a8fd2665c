/*
 * Marks a property as animatable; AnimatablePropertyInfo sets IsAnimatable by looking for it.
 */
using System;

namespace Belrelio.Animations
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AnimatablePropertyAttribute : Attribute
    {
        public AnimatablePropertyAttribute()
        {
        }
    }
}
