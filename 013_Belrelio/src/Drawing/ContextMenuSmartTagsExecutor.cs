/*
 * Builds and opens a ribbon context menu for a list of smart tags. Each SmartTagItem becomes an
 * entry through a nested visitor: separator items add separators, and command items add buttons
 * bound to the item's command. A fixed block of clipboard, grouping and z-order commands is then
 * appended from the document model's named command table, with labels taken from model.LS. A
 * separator sits between the two parts only when the smart tags produced at least one entry.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using AcpRibbonButton = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
using AcpRibbonMenu = ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
using AcpRibbonSeparator = ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator;

namespace Belrelio.Drawing
{
    public class ContextMenuSmartTagsExecutor : ISmartTagExecutor
    {
        /// <summary>
        /// Double dispatch: each item calls the Visit overload for its own type, which appends the
        /// matching ribbon control to the menu passed to the constructor.
        /// </summary>
        private class SmartTagVisitor : ISmartTagVisitor
        {
            private AcpRibbonMenu popupMenu;
            public SmartTagVisitor(AcpRibbonMenu popupMenu)
            {
                this.popupMenu = popupMenu;
            }

            public void Visit(SmartTagSeparatorItem item)
            {
                popupMenu.Items.Add(new AcpRibbonSeparator());
            }

            public void Visit(SmartTagCommandItem item)
            {
                // The button takes its label from the item's caption, and clicking it invokes the
                // item's command.
                popupMenu.Items.Add(new AcpRibbonButton()
                {
                    Label = item.Caption,
                    Command = item.Command
                });
            }
        }

        /// <summary>
        /// Supplies localized labels through LS and commands by name through
        /// DocumentModel.Commands, looked up each time a popup is built.
        /// </summary>
        private DesignerModel model;

        public ContextMenuSmartTagsExecutor(DesignerModel model)
        {
            this.model = model;
        }

        public void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos)
        {
            // The context menu holds a single ribbon Menu; entries are added to that inner menu,
            // which is placed into the context menu just before opening.
            var menu = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu();
            var PopupMenu = new AcpRibbonMenu();
            SmartTagVisitor visitor = new SmartTagVisitor(PopupMenu);
            foreach (var item in items)
            {
                item.Visit(visitor);
            }

            // With an empty items list the count is 0, so no separator is added and the menu
            // begins with Cut.
            if (PopupMenu.Items.Count > 0)
            {
                PopupMenu.Items.Add(new AcpRibbonSeparator());
            }

            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_Cut"], Command = model.DocumentModel.Commands["Cut"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_Copy"], Command = model.DocumentModel.Commands["Copy"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_Paste"], Command = model.DocumentModel.Commands["Paste"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_PasteFormat"], Command = model.DocumentModel.Commands["PasteFormat"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_PasteInPlace"], Command = model.DocumentModel.Commands["PasteInPlace"] });
            // Separators divide the clipboard, grouping and stacking-order groups.
            PopupMenu.Items.Add(new AcpRibbonSeparator());
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_Group"], Command = model.DocumentModel.Commands["Group"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_Ungroup"], Command = model.DocumentModel.Commands["Ungroup"] });
            PopupMenu.Items.Add(new AcpRibbonSeparator());
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_MoveToFront"], Command = model.DocumentModel.Commands["MoveToFront"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_PutToBack"], Command = model.DocumentModel.Commands["PutToBack"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_MoveForwards"], Command = model.DocumentModel.Commands["MoveForwards"] });
            PopupMenu.Items.Add(new AcpRibbonButton() { Label = model.LS["Menu_MoveBackwards"], Command = model.DocumentModel.Commands["MoveBackwards"] });
            menu.Items.Add(PopupMenu);
            // Setting IsOpen shows the menu; a new menu is built on every call and no reference to
            // it is kept.
            menu.IsOpen = true;
        }
    }
}
