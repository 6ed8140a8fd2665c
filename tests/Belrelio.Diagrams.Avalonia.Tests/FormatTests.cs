/*
 * Checks formatting from the side panes on the first shape of the start page, each test in a fresh
 * headless window after SelectFirstShape. One test turns the fill into a linear gradient and
 * undoes it. Another applies a theme while the styles pane is shown, so the style named on the
 * shape takes the theme's fill. A third makes the shape's text bold by a mouse click on the shape
 * pane's "B" button.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Drawing;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    public class FormatTests
    {
        [Fact]
        public async Task FillPaneTurnsTheShapesFillIntoAGradientAndUndoTurnsItBack()
        {
            await InWindow(window =>
            {
                var shape = SelectFirstShape(window);
                var document = window.Model.DocumentModel;
                // The pane's linear gradient toggle: the fill editor edits the shape's fill first.
                document.FillEditorService.LinearFillEditor.IsFillType = true;
                Assert.IsType<MultiStepLinearFill>(((ISupportFill)shape).Fill);
                document.Commands["Undo"].Execute(null);
                Assert.IsType<SolidFill>(((ISupportFill)shape).Fill);
            });
        }

        [Fact]
        public async Task AThemeAppliedWhileTheStylesPaneIsShownRecoloursTheStyledShape()
        {
            await InWindow(window =>
            {
                var shape = (RectangleBlock)SelectFirstShape(window);
                ShowPane<StylesPane>(window, "leftPaneTabControl", 4);
                var document = window.Model.DocumentModel;
                // Setting the style name property gives the selected shape the "Node 1" style
                // before the theme is applied.
                document.StyleNameProperty.Value = "Node 1";
                var blue = window.Model.Themes.Single(t => t.Name == "Blue");
                document.ApplyTheme(blue);
                Dispatcher.UIThread.RunJobs();
                Assert.Equal("Node 1", shape.StyleName);
                // The shape's fill must equal the fill of the blue theme's "Node 1" style.
                Assert.Equal(((ElementStyle)blue.GetStyle("Node 1")).Fill, shape.Fill);
            });
        }

        [Fact]
        public async Task BoldButtonOfTheShapePaneMakesTheShapesTextBold()
        {
            await InWindow(window =>
            {
                var shape = SelectFirstShape(window);
                var bold = window.GetVisualDescendants().OfType<ShapePropertiesPane>().Single()
                    .GetVisualDescendants().OfType<ToggleButton>().Single(t => (t.Content as TextBlock)?.Text == "B");
                // The button's centre is translated into window coordinates, where the headless
                // mouse down and up make a click that goes through hit testing.
                var point = bold.TranslatePoint(new Point(bold.Bounds.Width / 2, bold.Bounds.Height / 2), window).Value;
                window.MouseDown(point, MouseButton.Left);
                window.MouseUp(point, MouseButton.Left);
                Dispatcher.UIThread.RunJobs();
                Assert.True(((ISupportText)shape).IsBold);
            });
        }
    }
}
