using Avalonia;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Attached properties that the tool button themes (ToolButton, ToolToggleButton) show: the
    /// icon font glyph in the button's icon and the text of its label.
    /// </summary>
    public class ControlHelper : AvaloniaObject
    {
        public static readonly AttachedProperty<string> SymbolGlyphProperty =
            AvaloniaProperty.RegisterAttached<ControlHelper, AvaloniaObject, string>("SymbolGlyph");

        public static readonly AttachedProperty<string> LabelProperty =
            AvaloniaProperty.RegisterAttached<ControlHelper, AvaloniaObject, string>("Label");

        public static string GetSymbolGlyph(AvaloniaObject element)
        {
            return element.GetValue(SymbolGlyphProperty);
        }

        public static void SetSymbolGlyph(AvaloniaObject element, string value)
        {
            element.SetValue(SymbolGlyphProperty, value);
        }

        public static string GetLabel(AvaloniaObject element)
        {
            return element.GetValue(LabelProperty);
        }

        public static void SetLabel(AvaloniaObject element, string value)
        {
            element.SetValue(LabelProperty, value);
        }
    }
}
