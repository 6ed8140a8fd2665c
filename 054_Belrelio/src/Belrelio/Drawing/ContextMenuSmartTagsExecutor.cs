/*
 * Builds and shows a right-click flyout for a diagram. The caller's smart-tag items come first,
 * turned into menu entries by a nested visitor. A fixed set of clipboard, grouping and
 * stacking-order commands follows. Each fixed entry takes its label from the model's LS lookup and
 * its command from the document model's command table, and both lookups use the same key stem. The
 * flyout opens at the control returned by the supplied delegate.
 */
using Avalonia.Controls;
using Belrelio.Diagrams.UI;
using System;
using System.Collections.Generic;
using Avalonia;
using FluentAvalonia.UI.Controls;
using Belrelio.Diagrams;

namespace Belrelio.Drawing
{
    public class ContextMenuSmartTagsExecutor : ISmartTagExecutor
    {
        private readonly DesignerModel _model;
        /// <summary>
        /// Called only when a menu is shown, so the flyout attaches to whichever control the
        /// delegate returns at that moment rather than one captured at construction.
        /// </summary>
        private readonly Func<Control> _getControl;

        /// <summary>
        /// Double dispatch: each smart-tag item's Visit calls the overload for its own type, which
        /// appends the matching flyout entry, so entries keep the order of the caller's list.
        /// </summary>
        class SmartTagVisitor : ISmartTagVisitor
        {
            private readonly FAMenuFlyout _popupMenu;

            public SmartTagVisitor(FAMenuFlyout popupMenu)
            {
                _popupMenu = popupMenu;
            }

            public void Visit(SmartTagSeparatorItem item)
            {
                _popupMenu.Items.Add(new FAMenuFlyoutSeparator());
            }

            public void Visit(SmartTagCommandItem item)
            {
                // Caption and command pass straight through, so the entry runs the smart tag's own
                // command.
                _popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = item.Caption, Command = item.Command});
            }
        }

        public ContextMenuSmartTagsExecutor(DesignerModel model, Func<Control> getControl)
        {
            _model = model;
            _getControl = getControl;
        }

        public void ShowSmartTagsPopup(IList<SmartTagItem> items, Vector2D pos)
        {
            // A fresh flyout is built on every call, so entries never pile up across invocations.
            var popupMenu = new FAMenuFlyout();
            var visitor = new SmartTagVisitor(popupMenu);
            foreach(var item in items)
            {
                item.Visit(visitor);
            }
            // The divider is added only when smart tags produced entries, so an empty list does
            // not leave a separator at the top of the menu.
            if (popupMenu.Items.Count > 0)
            {
                popupMenu.Items.Add(new FAMenuFlyoutSeparator());
            }

            // Cut
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_Cut"], Command = _model.DocumentModel.Commands["Cut"] });

            // Copy
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_Copy"], Command = _model.DocumentModel.Commands["Copy"] });

            // Paste
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_Paste"], Command = _model.DocumentModel.Commands["Paste"] });

            // Paste format
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_PasteFormat"], Command = _model.DocumentModel.Commands["PasteFormat"] });

            // Paste in place
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_PasteInPlace"], Command = _model.DocumentModel.Commands["PasteInPlace"] });

            // Separator
            popupMenu.Items.Add(new FAMenuFlyoutSeparator());

            // Group
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_Group"], Command = _model.DocumentModel.Commands["Group"] });

            // Ungroup
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_Ungroup"], Command = _model.DocumentModel.Commands["Ungroup"] });

            // Separator
            popupMenu.Items.Add(new FAMenuFlyoutSeparator());

            // To Front
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_MoveToFront"], Command = _model.DocumentModel.Commands["MoveToFront"] });

            // To Back
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_PutToBack"], Command = _model.DocumentModel.Commands["PutToBack"] });

            // Forward
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_MoveForwards"], Command = _model.DocumentModel.Commands["MoveForwards"] });

            // Backward
            popupMenu.Items.Add(new FAMenuFlyoutItem() { Text = _model.LS["Menu_MoveBackwards"], Command = _model.DocumentModel.Commands["MoveBackwards"] });

            // The true flag asks the flyout to open at the pointer position rather than aligned to
            // the control.
            popupMenu.ShowAt(_getControl(), true);
        }
    }
}
