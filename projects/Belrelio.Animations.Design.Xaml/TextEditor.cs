/*
 * Shows a modal window with a multi-line text box and an OK button; the caller's callback runs
 * only when OK closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// A modal text box dialog; OK hands the edited text to setResult, Cancel leaves it unset.
    /// </summary>
    public static class TextEditor
    {
        public static void Show(string text, Action<string> setResult, bool selectAll)
        {
            var textBox = new TextBox { Text = text, AcceptsReturn = true, MinWidth = 300, MinHeight = 80, Margin = new Thickness(8) };
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(8) };
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(textBox);
            var window = new Window { Content = panel, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = "Text" };
            // Setting DialogResult closes the window and makes ShowDialog return true; closing by
            // the title bar returns false.
            ok.Click += (s, e) => window.DialogResult = true;
            // Focus and selection wait for Loaded, because the text box cannot take focus before
            // the window is shown.
            window.Loaded += (s, e) =>
            {
                textBox.Focus();
                if (selectAll)
                    textBox.SelectAll();
            };
            // ShowDialog blocks until the window closes, so setResult runs before Show returns.
            if (window.ShowDialog() == true)
                setResult(textBox.Text);
        }
    }
}
