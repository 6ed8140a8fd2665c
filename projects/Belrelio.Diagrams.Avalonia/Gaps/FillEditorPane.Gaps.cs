using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;

namespace Belrelio.Diagrams
{
  public partial class FillEditorPane : UserControl
  {
    /// <summary>
    /// The face of one fill source (in the source list and on the source button): its display name.
    /// </summary>
    private Control BuildFillSourceContent()
    {
      var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Avalonia.Thickness(4, 2) };
      text.Bind(TextBlock.TextProperty, new Binding("DisplayName"));
      return text;
    }
  }
}
