using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Styling;
using Belrelio.Drawing;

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

    /// <summary>
    /// A gradient editor's stops: its gradient line and the stop buttons (CreateFillEditorContent).
    /// </summary>
    private IDataTemplate CreateGradientPositionTemplate()
    {
      return new FuncDataTemplate<object>((_, _) => CreateFillEditorContent());
    }

    /// <summary>
    /// A hatch in the hatch type list: a swatch drawn with it.
    /// </summary>
    private static IDataTemplate CreateComboFillTemplate()
    {
      var converter = new FillConverter { Width = 100, Height = 20 };
      return new FuncDataTemplate<FillPattern>((_, _) =>
      {
        var swatch = new Rectangle { Width = 100, Height = 20 };
        swatch.Bind(Shape.FillProperty, new Binding(".") { Converter = converter });
        return swatch;
      });
    }

    /// <summary>
    /// One fill type (none, solid, linear, radial, image, hatch): a toggle that is on while the fill
    /// is of that type; turning it on switches the fill to that type.
    /// </summary>
    private IDataTemplate CreateEditorTemplate()
    {
      return new FuncDataTemplate<FillTypeEditorModel>((_, _) =>
      {
        var toggle = new ToggleButton { Theme = this.FindResource("ToolToggleButton") as ControlTheme };
        toggle.Bind(ControlHelper.SymbolGlyphProperty, new Binding(nameof(FillTypeEditorModel.IconGlyph)));
        toggle.Bind(ToggleButton.IsCheckedProperty, new Binding(nameof(FillTypeEditorModel.IsFillType)) { Mode = BindingMode.TwoWay });
        return toggle;
      });
    }

    private static ITemplate<Panel> CreateEditorsPanel()
    {
      return new FuncTemplate<Panel>(() => new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center });
    }
  }
}
