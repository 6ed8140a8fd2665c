/*
 * Fills a smart-tag list by passing it, along with the dispatch Key, to the implementation chosen
 * for that key. ISmartTagsProvider callers never see the implementation.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [ExcludeDocumentation]
    public class SmartTagProviderApplicator :
        DispatchApplicator<object, ISmartTagProviderImplementation>,
        ISmartTagsProvider
    {
        #region Методы

        public void GetSmartTags(IList<SmartTagItem> items)
        {
            // Получение элементов интерфейса смарт-меню через обращение
            // к метафункции поставщика смарт-меню
            Implementation.GetSmartTags(Key, items);
        }

        #endregion
    }
}
