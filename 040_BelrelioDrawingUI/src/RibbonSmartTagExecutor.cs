/*
 * Shows smart tags as a context popup menu. A visitor turns each item into a separator or a
 * command menu item in list order, and the popup opens at the given position over the element.
 * When the popup closes, the commands are cleared from its menu items.
 */
namespace Belrelio.Drawing.UI
{
    using System.Collections.Generic;
    using System.Windows;
    using Divelements.SandRibbon;

    public class RibbonSmartTagExecutor : ISmartTagExecutor
    {
        public void ShowSmartTagsPopup(IList<SmartTagItem> items, FrameworkElement element, Vector2D position)
        {
            var popup = new ContextPopup();
            var menu = new Menu();
            var visitor = new SmartTagVisitor(menu);
            foreach (var item in items)
            {
                item.Visit(visitor);
            }

            popup.Items.Add(menu);

            // A zero-size rectangle anchors the popup at a single point; the Vector2D position is
            // cast to Point.
            popup.Show(element, new Rect((Point)position, new Size()));
            popup.Closed += (e, f) =>
            {
                // Only MenuItem entries have a Command to clear; separators are passed over.
                foreach (var item in menu.Items)
                {
                    var menuItem = item as MenuItem;
                    if (menuItem != null)
                    {
                        menuItem.Command = null;
                    }
                }
            };
        }

        /// <summary>
        /// Each Visit overload appends one entry to the menu passed in, so the menu order follows
        /// the order of visiting.
        /// </summary>
        private class SmartTagVisitor : ISmartTagVisitor
        {
            private Menu popupMenu;

            public SmartTagVisitor(Menu popupMenu)
            {
                this.popupMenu = popupMenu;
            }

            public void Visit(SmartTagSeparatorItem item)
            {
                popupMenu.Items.Add(new Separator());
            }

            public void Visit(SmartTagCommandItem item)
            {
                var items = popupMenu.Items;
                items.Add(new MenuItem()
                {
                    Text = item.Caption,
                    Command = item.Command,
                });
            }
        }
    }
}
