using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The layers and elements of the current scene.
    /// </summary>
    public class LayersControl : UserControl
    {
        public LayersControl()
        {
            var list = new ListBox { DisplayMemberPath = "Name" };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DocumentModel.Scene.Elements"));
            Content = list;
        }
    }
}
