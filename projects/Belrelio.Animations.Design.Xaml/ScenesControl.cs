using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The scenes of the current animation; the selected one is the scene edited.
    /// </summary>
    public class ScenesControl : UserControl
    {
        public ScenesControl()
        {
            var list = new ListBox { DisplayMemberPath = "Name" };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DocumentModel.Document.Scenes"));
            list.SetBinding(Selector.SelectedItemProperty, new Binding("DocumentModel.Scene") { Mode = BindingMode.TwoWay });
            Content = list;
        }
    }
}
