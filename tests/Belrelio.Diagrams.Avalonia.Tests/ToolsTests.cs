/*
 * Headless tests of the main window's tools and of moving shapes. They cover the toolbar buttons
 * that switch between a shape tool and selection, the selection left after a toolbox insert,
 * dragging one of two selected shapes, and dropping an org chart image group with auto-connect
 * turned off. Each test runs inside InWindow and drives the window either with raw mouse events or
 * through the document model directly. It then pumps the dispatcher and checks the models.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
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
                // Every ToolGroupButton in the window. The rectangle button is found by its
                // ToolGroup, and exactly three buttons must be visible.
                var buttons = window.GetVisualDescendants().OfType<ToolGroupButton>().ToList();
                var rectangle = buttons.Single(b => b.ToolGroup == window.Model.ToolModel.Rect);
                Assert.Equal(3, buttons.Count(b => b.IsVisible));

                // A click on the button, as the mouse gives it.
                var centre = rectangle.TranslatePoint(new Avalonia.Point(rectangle.Bounds.Width / 2, rectangle.Bounds.Height / 2), window).Value;
                // A press and release at the same point is a click with no drag.
                window.MouseDown(centre, Avalonia.Input.MouseButton.Left);
                window.MouseUp(centre, Avalonia.Input.MouseButton.Left);
                Dispatcher.UIThread.RunJobs();
                // The click makes the rectangle tool current, checks its button and leaves Cancel
                // false.
                Assert.Same(document.RectangleTool, document.Tool);
                Assert.True(rectangle.IsChecked);
                Assert.False(window.Model.ToolModel.Cancel);

                // Setting Cancel on its own must bring back the select tool and uncheck the
                // button.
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
                // Both inserts use the same toolbox item, and only the one inserted last may
                // remain selected.
                document.Insert(toolbox.Items[0]);
                document.Insert(toolbox.Items[0]);
                Assert.Single(document.SelectionService.Selection);
                Assert.Same(document.Page.Elements[document.Page.Elements.Count - 1], document.SelectionService.Selection[0]);
            });
        }

        [Fact]
        public async Task DragOfOneOfTwoSelectedShapesMovesBoth()
        {
            await InWindow(window =>
            {
                var document = window.Model.DocumentModel;
                document.SelectAll();
                var shapes = document.SelectionService.Selection.Cast<IDrawingElement>().ToList();
                // The test relies on a new window's page holding exactly two elements, which
                // SelectAll must put into the selection.
                Assert.Equal(2, shapes.Count);
                var before = shapes.Select(s => s.GetBoundingBox().Location).ToList();

                // A mouse drag that grabs the first shape by its centre.
                Vector2D grab = document.ViewModel.ToView(shapes[0].GetBoundingBox().Center);
                Point At(double dx, double dy) => ShapeToolsTests.OnSurface(window, grab.X + dx, grab.Y + dy).window;
                window.MouseDown(At(0, 0), Avalonia.Input.MouseButton.Left);
                // Ten moves of (4, 3) each, ending 40 by 30 from the grab point, which is where
                // the button is released.
                for (int i = 1; i <= 10; i++)
                    window.MouseMove(At(i * 4, i * 3));
                window.MouseUp(At(40, 30), Avalonia.Input.MouseButton.Left);
                Dispatcher.UIThread.RunJobs();

                Assert.Equal(2, document.SelectionService.Selection.Count);
                Vector2D moved = shapes[0].GetBoundingBox().Location - before[0];
                // The grabbed shape must move more than 10 units, and the other shape must move by
                // the same vector to within 1e-6.
                Assert.True(moved.Length > 10, $"moved by {moved}");
                Vector2D other = shapes[1].GetBoundingBox().Location - before[1];
                Assert.True((other - moved).Length < 1e-6, $"first moved by {moved}, second by {other}");
            });
        }

        [Fact]
        public async Task ImageGroupDroppedOnAShapeWithAutoConnectOffStaysUnconnected()
        {
            await InWindow(window =>
            {
                var document = window.Model.DocumentModel;
                var shapes = document.Page.Elements.OfType<Element>().ToList();
                // The page's first shape is grouped with a new PictureBlock, and the move
                // behaviour is resolved for that group.
                var group = OrgChartImageGroup.Composite(shapes[0], new PictureBlock());
                var move = document.LocalContainer.Resolve<IMoveBehaviour>(group);
                // The flag is static, so the finally block sets it back to true even if the move
                // throws.
                OrgChartHelper.IsFigureAutoConnectMode = false;
                try
                {
                    // Dragged until its centre lies on the other shape, then let go.
                    move.StartTransform();
                    // The difference between the centres moves the group's centre onto the second
                    // shape's centre.
                    move.Move(shapes[1].GetBoundingBox().Center - group.GetBoundingBox().Center);
                    move.EndTransform();
                }
                finally
                {
                    OrgChartHelper.IsFigureAutoConnectMode = true;
                }
                // With auto-connect off, the drop must not create any connection on the page.
                Assert.Empty(document.Page.Elements.OfType<Connection>());
            });
        }
    }
}
