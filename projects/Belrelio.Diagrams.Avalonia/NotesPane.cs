using Avalonia.Controls;

namespace Belrelio.Diagrams;

/// <summary>
/// The right pane's notes tab; nothing looks it up or binds it, so it is an empty pane.
/// </summary>
public class NotesPane : UserControl
{
}
