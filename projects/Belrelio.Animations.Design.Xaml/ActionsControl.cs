using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The timelines of the current scene, whose actions (play, pause, go to) the elements start.
    /// </summary>
    public class ActionsControl : UserControl
    {
        public ActionsControl()
        {
            var list = new ListBox { DisplayMemberPath = "Name" };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DocumentModel.Scene.Timelines"));
            Content = list;
        }
    }
}
