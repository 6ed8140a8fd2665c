/*
 * Accepts smart-tag popup requests and ignores them; no popup is shown.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing.Blazor
{
    class FakeSmartTagsProvider : ISmartTagExecutor
    {
        public void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos)
        {
        }
    }
}
