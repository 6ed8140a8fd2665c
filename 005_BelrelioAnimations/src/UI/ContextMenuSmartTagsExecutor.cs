/*
 * Shows a context menu for the designer. Smart tag items come first, turned into menu entries by a
 * private visitor. After them comes a fixed block of clipboard, grouping and z-order commands,
 * which are looked up by name in the document model's command table and labelled through model.LS.
 */
using Belrelio.Drawing;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using System.Collections.Generic;
using Belrelio.Animations;
using Belrelio;
using ActiproSoftware.Windows.Controls.Ribbon;

namespace Belrelio.Animations.UI
{
    public class ContextMenuSmartTagsExecutor : ISmartTagExecutor
    {
        private DesignerModel model;

        public ContextMenuSmartTagsExecutor(DesignerModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// pos is not used here. The menu is built fresh on every call and opened by setting
        /// IsOpen.
        /// </summary>
        public void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos)
        {
            var cm = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu();
            var pm = new Menu();
            // Each item.Visit(v) dispatches to the Visit overload for that item's type, so entries
            // are appended to pm in the same order as the items.
            var v = new SmartTagVisitor(pm);

            foreach (var item in items)
            {
                item.Visit(v);
            }

            // A separator is added only when smart tags produced entries, so an empty list gives a
            // menu that starts with Cut.
            if (pm.Items.Count > 0)
            {
                pm.Items.Add(new Separator());
            }

            // Each fixed entry pairs a localization key with a command of the same name from
            // DocumentModel.Commands.
            pm.Items.Add(new Button() { Label = model.LS["Menu_Cut"], Command = model.DocumentModel.Commands["Cut"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_Copy"], Command = model.DocumentModel.Commands["Copy"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_Paste"], Command = model.DocumentModel.Commands["Paste"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_PasteFormat"], Command = model.DocumentModel.Commands["PasteFormat"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_PasteInPlace"], Command = model.DocumentModel.Commands["PasteInPlace"] });
            pm.Items.Add(new Separator());
            pm.Items.Add(new Button() { Label = model.LS["Menu_Group"], Command = model.DocumentModel.Commands["Group"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_Ungroup"], Command = model.DocumentModel.Commands["Ungroup"] });
            pm.Items.Add(new Separator());
            pm.Items.Add(new Button() { Label = model.LS["Menu_MoveToFront"], Command = model.DocumentModel.Commands["MoveToFront"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_PutToBack"], Command = model.DocumentModel.Commands["PutToBack"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_MoveForwards"], Command = model.DocumentModel.Commands["MoveForwards"] });
            pm.Items.Add(new Button() { Label = model.LS["Menu_MoveBackwards"], Command = model.DocumentModel.Commands["MoveBackwards"] });
            // The ribbon ContextMenu holds the whole Menu as its single item.
            cm.Items.Add(pm);
            cm.IsOpen = true;
        }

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
                // The item's Caption and Command are copied unchanged onto the button.
                popupMenu.Items.Add(new Button() { Label = item.Caption, Command = item.Command });
            }
        }
    }

}
