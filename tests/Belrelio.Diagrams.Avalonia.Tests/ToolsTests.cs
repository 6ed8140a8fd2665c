using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Diagrams.UI;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    public class ToolsTests
    {
        [Fact]
        public async Task ToolBarButtonsSwitchBetweenShapeToolsAndSelection()
        {
            await InWindow(window =>
            {
                var document = window.Model.DocumentModel;
                var buttons = window.GetVisualDescendants().OfType<ToolGroupButton>().ToList();
                var rectangle = buttons.Single(b => b.ToolGroup == window.Model.ToolModel.Rect);
                Assert.Equal(3, buttons.Count(b => b.IsVisible));

                // A click on the button, as the mouse gives it.
                var centre = rectangle.TranslatePoint(new Avalonia.Point(rectangle.Bounds.Width / 2, rectangle.Bounds.Height / 2), window).Value;
                window.MouseDown(centre, Avalonia.Input.MouseButton.Left);
                window.MouseUp(centre, Avalonia.Input.MouseButton.Left);
                Dispatcher.UIThread.RunJobs();
                Assert.Same(document.RectangleTool, document.Tool);
                Assert.True(rectangle.IsChecked);
                Assert.False(window.Model.ToolModel.Cancel);

                window.Model.ToolModel.Cancel = true;
                Assert.Same(document.SelectTool, document.Tool);
                Assert.False(rectangle.IsChecked);
            });
        }

        [Fact]
        public async Task ToolboxClickSelectsOnlyTheNewShape()
        {
            await InWindow(window =>
            {
                var toolbox = Toolbox(window);
                var document = window.Model.DocumentModel;
                document.Insert(toolbox.Items[0]);
                document.Insert(toolbox.Items[0]);
                Assert.Single(document.SelectionService.Selection);
                Assert.Same(document.Page.Elements[document.Page.Elements.Count - 1], document.SelectionService.Selection[0]);
            });
        }
    }
}
