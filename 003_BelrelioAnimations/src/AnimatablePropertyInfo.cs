/*
 * Wraps one reflected property of a type and records whether it carries
 * AnimatablePropertyAttribute. It reads and writes that property on elements, and builds or
 * updates key frames for it. Double properties map to DoubleKeyFrame and FillPattern properties
 * map to FillKeyFrame. GetProperty looks instances up in a static dictionary keyed by type and
 * property name, and passes GetOrCreate a factory that builds a new wrapper from the key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public sealed class AnimatablePropertyInfo
    {
        private readonly PropertyInfo propertyInfo;

        public AnimatablePropertyInfo(Type type, string propertyName)
        {
            this.Type = type;
            this.PropertyName = propertyName;
            // GetRuntimeProperty finds public properties the type declares or inherits. For an
            // unknown name it returns null, and the attribute lookup on the next line then fails,
            // so the constructor throws.
            this.propertyInfo = Type.GetRuntimeProperty(propertyName);
            this.IsAnimatable = propertyInfo.GetCustomAttribute<AnimatablePropertyAttribute>() != null;
        }

        public Type Type { get; }

        public string PropertyName { get; }

        public bool IsAnimatable { get; }

        public object GetValue(object element)
        {
            return propertyInfo.GetValue(element);
        }

        public void SetValue(object element, object value)
        {
            propertyInfo.SetValue(element, value);
        }

        /// <summary>
        /// Writes into an existing key frame, choosing the subclass from the property type. For any
        /// other property type nothing happens. A key frame of the wrong subclass becomes null
        /// through the `as` cast and throws on assignment.
        /// </summary>
        public void SetValue(KeyFrame keyFrame, object value)
        {
            if (propertyInfo.PropertyType == typeof (double))
            {
                (keyFrame as DoubleKeyFrame).Value = (double) value;
            }
            if (propertyInfo.PropertyType == typeof (FillPattern))
            {
                (keyFrame as FillKeyFrame).Value = (FillPattern) value;
            }
        }
        
        /// <summary>
        /// For a double property, CreateKeyframe(500, 1.0) returns a DoubleKeyFrame with Time 500
        /// and Value 1.0. The value must already be boxed as the exact type, so an int passed for a
        /// double property throws InvalidCastException. Any other property type throws
        /// NotImplementedException.
        /// </summary>
        public KeyFrame CreateKeyframe(int time, object value)
        {
            if (propertyInfo.PropertyType == typeof(double))
            {
                return new DoubleKeyFrame() { Time = time, Value = (double)value };
            }
            if (propertyInfo.PropertyType == typeof (FillPattern))
            {
                return new FillKeyFrame() {Time = time, Value = (FillPattern) value};
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shared by every caller for the whole process; entries are never removed.
        /// </summary>
        private static Dictionary<Tuple<Type, string>, AnimatablePropertyInfo> props =
            new Dictionary<Tuple<Type, string>, AnimatablePropertyInfo>();

        public static AnimatablePropertyInfo GetProperty(Type type, string propertyName)
        {
            return props.GetOrCreate(Tuple.Create(type, propertyName), (t) => new AnimatablePropertyInfo(t.Item1, t.Item2));
        }
    }
}
