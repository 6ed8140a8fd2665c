/*
 * Shows a popup of smart tag items at a given position.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public interface ISmartTagExecutor
    {
        void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos);
    }
}
