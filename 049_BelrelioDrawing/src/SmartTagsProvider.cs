/*
 * Typed base for smart-tag providers. The untyped interface call casts the element to T, and the
 * default GetSmartTags defers to the inherited Base provider. Overrides can add items and call
 * base to keep the inherited tags.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	public class SmartTagsProvider<T> : InheritableStatelessImplementation<ISmartTagProviderImplementation>, ISmartTagProviderImplementation
		where T : class
	{
		protected string Localize(string name, string @default)
		{
			return LocalizationManager.GetString("SmartTags", name, @default);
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
			GetSmartTags((T)element, items);
		}
	}
}
