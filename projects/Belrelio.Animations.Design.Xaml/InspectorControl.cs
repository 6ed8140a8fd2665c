/*
 * Lists the current document's selection through the binding path
 * DocumentModel.SelectionService.Selection; with no DisplayMemberPath, each item is shown by its
 * ToString.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The selected elements of the current animation.
    /// </summary>
    public class InspectorControl : UserControl
    {
        public InspectorControl()
        {
            var list = new ListBox();
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DocumentModel.SelectionService.Selection"));
            Content = list;
        }
    }
}
