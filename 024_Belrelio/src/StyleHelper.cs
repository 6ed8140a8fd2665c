/*
 * Copies styled property values between automated objects. Properties are matched by the pair of
 * their style interface and name rather than by key identity, so two different types that share a
 * style interface can exchange values. Each copy method builds a lookup of the target's styled
 * keys and then walks the source's styled keys, either transferring values or resetting the target
 * so that it falls back to its style. ResetToStyle just resets every styled property.
 */
using System;
using System.Collections.Generic;

namespace Belrelio
{
    public static class StyleHelper
    {
        /// <summary>
        /// Copy style from source to target 
        /// </summary>
        public static void CopyStyle(StyledAutomated source, StyledAutomated target)
        {
            // The style name is assigned first. The StyleName key's callback updates the target's
            // style, so the resets below resolve against the newly chosen style.
            target.StyleName = source.StyleName;
            AutomatedType sourceType = AutomatedType.GetModelType(source.GetType());
            AutomatedType targetType = AutomatedType.GetModelType(target.GetType());

            // Keying by (style interface, name) means a property declared separately on two types
            // still matches, as long as both carry the same Styled interface and the same property
            // name.
            Dictionary<Tuple<Type, string>, AutomatedPropertyKey> targetPropertiesByStyle = 
                new Dictionary<Tuple<Type, string>, AutomatedPropertyKey>();
            foreach (AutomatedPropertyKey key in targetType.Properties)
            {
                if (key.StyleInterface != null)
                {
                    // Dictionary.Add throws if the target type has two styled properties with the
                    // same interface and name.
                    targetPropertiesByStyle.Add(Tuple.Create(key.StyleInterface, key.Name), key);
                }
            }
            foreach (AutomatedPropertyKey key in sourceType.Properties)
            {
                if (key.StyleInterface != null)
                {
                    AutomatedPropertyKey targetKey = null;
                    if (targetPropertiesByStyle.TryGetValue(Tuple.Create(key.StyleInterface, key.Name), out targetKey))
                    {
                        // Only local values are copied. Where the source value comes from its
                        // style or a default, the target is reset instead, so it resolves through
                        // its own style.
                        if (source.HasLocalValue(key))
                        {
                            target.SetValue(targetKey, source.GetValue(key));
                        }
                        else
                        {
                            target.ResetValue(targetKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This uses the same matching and transfer as CopyStyle, but the source need only be
        /// Automated and StyleName is not copied.
        /// </summary>
        public static void CopyDefaults(Automated source, StyledAutomated target)
        {
            AutomatedType sourceType = AutomatedType.GetModelType(source.GetType());
            AutomatedType targetType = AutomatedType.GetModelType(target.GetType());

            Dictionary<Tuple<Type, string>, AutomatedPropertyKey> targetPropertiesByStyle =
                new Dictionary<Tuple<Type, string>, AutomatedPropertyKey>();
            foreach (AutomatedPropertyKey key in targetType.Properties)
            {
                if (key.StyleInterface != null)
                {
                    targetPropertiesByStyle.Add(Tuple.Create(key.StyleInterface, key.Name), key);
                }
            }
            foreach (AutomatedPropertyKey key in sourceType.Properties)
            {
                if (key.StyleInterface != null)
                {
                    AutomatedPropertyKey targetKey = null;
                    if (targetPropertiesByStyle.TryGetValue(Tuple.Create(key.StyleInterface, key.Name), out targetKey))
                    {
                        if (source.HasLocalValue(key))
                        {
                            target.SetValue(targetKey, source.GetValue(key));
                        }
                        else
                        {
                            target.ResetValue(targetKey);
                        }
                    }
                }
            }
        }

        public static void CopyStyleElements(StyledAutomated source, StyledAutomated target, Func<Type, bool> interfacesFilter)
        {
            AutomatedType sourceType = AutomatedType.GetModelType(source.GetType());
            AutomatedType targetType = AutomatedType.GetModelType(target.GetType());

            Dictionary<Tuple<Type, string>, AutomatedPropertyKey> targetPropertiesByStyle =
                new Dictionary<Tuple<Type, string>, AutomatedPropertyKey>();
            foreach (AutomatedPropertyKey key in targetType.Properties)
            {
                if (key.StyleInterface != null)
                {
                    targetPropertiesByStyle.Add(Tuple.Create(key.StyleInterface, key.Name), key);
                }
            }
            foreach (AutomatedPropertyKey key in sourceType.Properties)
            {
                // The filter selects which style interfaces take part. Unlike the other two
                // copies, this one transfers the source value whether it is local or inherited and
                // never resets the target.
                if (key.StyleInterface != null && interfacesFilter(key.StyleInterface))
                {
                    AutomatedPropertyKey targetKey = null;
                    if (targetPropertiesByStyle.TryGetValue(Tuple.Create(key.StyleInterface, key.Name), out targetKey))
                    {
                        target.SetValue(targetKey, source.GetValue(key));
                    }
                }
            }
        }

        /// <summary>
        /// Removes every local value on styled properties, so they resolve through the current
        /// style again.
        /// </summary>
        public static void ResetToStyle(StyledAutomated target)
        {
            foreach (AutomatedPropertyKey key in AutomatedType.GetModelType(target.GetType()).Properties)
            {
                if (key.StyleInterface != null)
                {
                    target.ResetValue(key);
                }
            }
        }
    }
}
