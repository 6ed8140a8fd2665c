/*
 * Implements ISmartTagExecutor by handing each request to show smart-tag items at a position
 * straight to the DesignerForm given at construction, which draws the popup menu.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio;
using Android.Widget;
using System.Xml.Serialization;

namespace Belrelio.Diagrams.UI
{
    public class SmartTagExecutor : ISmartTagExecutor
    {
        public SmartTagExecutor(DesignerForm form)
        {
            Form = form;
        }
        public DesignerForm Form { get; private set; }

        public void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos)
        {
            Form.ShowSmartMenu(items, pos);
        }
    }
}
