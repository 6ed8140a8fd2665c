/*
 * Playback controls for the current document: four buttons that call its AnimationService, and a
 * text box bound to that service's Time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The timeline of the current scene: play, pause, go to start or end, and the current time.
    /// </summary>
    public class TimelineControl : UserControl
    {
        public TimelineControl()
        {
            var panel = new DockPanel();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            // The captions are glyphs for start, play, pause and end, and each lambda receives the
            // service at click time.
            buttons.Children.Add(CreateButton("|<", s => s.GoToStart()));
            buttons.Children.Add(CreateButton(">", s => s.Play()));
            buttons.Children.Add(CreateButton("||", s => s.Pause()));
            buttons.Children.Add(CreateButton(">|", s => s.GoToEnd()));
            DockPanel.SetDock(buttons, Dock.Left);
            panel.Children.Add(buttons);
            var time = new TextBox { MinWidth = 80 };
            // TextBox.Text binds two-way by default in WPF and updates the source when the box
            // loses focus.
            time.SetBinding(TextBox.TextProperty, new Binding("DocumentModel.AnimationService.Time"));
            panel.Children.Add(time);
            Content = panel;
        }

        private Button CreateButton(string caption, System.Action<AnimationService> action)
        {
            var button = new Button { Content = caption, MinWidth = 24, Margin = new Thickness(2) };
            button.Click += (s, e) =>
            {
                // The service is looked up at each click rather than at construction, so the
                // buttons follow whichever document is current. With no designer or no current
                // document, the click does nothing.
                var service = ((DataContext as DesignerModel)?.DocumentModel)?.AnimationService;
                if (service != null)
                    action(service);
            };
            return button;
        }
    }
}
