/*
 * Typed base for smart-tag providers. The untyped interface call casts the element to T and
 * reaches the virtual GetSmartTags, whose default only forwards to the inherited implementation
 * when one is defined. Localize reads from the "SmartTags" section and falls back to the given
 * default.
 */
using Belrelio.Dispatch;
using System.Collections.Generic;
namespace Belrelio.Drawing
{
    public class SmartTagsProvider<T> : InheritableStatelessImplementation<ISmartTagProviderImplementation>, ISmartTagProviderImplementation
        where T : class
    {
        protected string Localize(string name, string @default)
        {
            return LocalizationService.Current.GetString("SmartTags", name, @default);
        }
        
        protected string Localize(string name)
        {
            return Localize(name, name);
        }

        public virtual void GetSmartTags(T element, IList<SmartTagItem> items)
        {
            if (IsBaseDefined)
                Base.GetSmartTags(element, items);
        }

        void ISmartTagProviderImplementation.GetSmartTags(object element, IList<SmartTagItem> items)
        {
            // An element that is not a T throws InvalidCastException here, while null passes
            // through.
            GetSmartTags((T)element, items);
        }
    }
}
