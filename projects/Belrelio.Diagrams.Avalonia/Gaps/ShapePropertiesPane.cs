using Avalonia.Controls;

namespace Belrelio.Diagrams;

/// <summary>
/// The right pane's shape properties tab; nothing looks it up or binds it, so it is an empty pane.
/// </summary>
public class ShapePropertiesPane : UserControl
{
}
