/*
 * Declares two attached properties, IconSource as a string and PreviewControl as a
 * FrameworkElement, each with static get and set wrappers. Both change callbacks are empty, so
 * setting either property only stores the value on the object until something reads it back.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrelio
{
    public static class TabPreviewService
    {
        public static readonly DependencyProperty IconSourceProperty =
            DependencyProperty.RegisterAttached("IconSource", typeof(string), typeof(TabPreviewService),
            new PropertyMetadata(OnIconSourceChanged));

        public static string GetIconSource(DependencyObject obj)
        {
            // The cast throws if a value of another type was stored through the property directly.
            return (string)obj.GetValue(IconSourceProperty);
        }

        public static void SetIconSource(DependencyObject obj, string value)
        {
            obj.SetValue(IconSourceProperty, value);
        }

        /// <summary>
        /// Nothing reacts to a change; the value is only kept.
        /// </summary>
        static void OnIconSourceChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty PreviewControlProperty =
            DependencyProperty.RegisterAttached("PreviewControl", typeof(FrameworkElement), typeof(TabPreviewService),
            new PropertyMetadata(OnPreviewControlChanged));

        public static FrameworkElement GetPreviewControl(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(PreviewControlProperty);
        }

        public static void SetPreviewControl(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(PreviewControlProperty, value);
        }

        static void OnPreviewControlChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
