/*
 * Headless tests that draw and drop shapes on the drawing surface of the main window and then
 * check the page's element list. OnSurface turns a point on the visible surface into window
 * coordinates, so that raw mouse and drag events from the window land on it. It also returns the
 * same point as a view vector, which the model can convert into page coordinates. The tests draw a
 * freehand stroke, drop a toolbox item with a simulated drag, and swap one flow chart shape for
 * another through DragReplaceManager.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Input.Raw;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Drawing;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    public class ShapeToolsTests
    {
        // A point on the drawing surface, in the window's and in the surface's coordinates.
        internal static (Point window, Vector2D view) OnSurface(MainWindow window, double x, double y)
        {
            // Takes the first surface that is effectively visible. TranslatePoint yields null if
            // the surface and the window share no visual ancestor, and .Value then throws.
            var surface = window.GetVisualDescendants().OfType<ViewSurface>().First(s => s.IsEffectivelyVisible);
            // For (100, 100) the result is that point mapped into the window, paired with
            // Vector2D(100, 100) in view coordinates.
            return (surface.TranslatePoint(new Point(x, y), window).Value, new Vector2D(x, y));
        }

        [Fact]
        public async Task FreehandStrokeOnThePageAddsAShape()
        {
            await InWindow(window =>
            {
                var document = window.Model.DocumentModel;
                // The tool is set before counting, so the count holds only the shapes that were
                // there before the stroke.
                document.SetTool(document.FreeHandTool);
                int before = document.Page.Elements.Count;

                window.MouseDown(OnSurface(window, 100, 100).window, MouseButton.Left);
                // Ten moves step x from 115 to 250 by 15 while y alternates, with odd steps at 130
                // and even steps at 100. The last move, i = 10, lands on (250, 100), where the
                // button is released.
                for (int i = 1; i <= 10; i++)
                    window.MouseMove(OnSurface(window, 100 + i * 15, 100 + (i % 2) * 30).window);
                window.MouseUp(OnSurface(window, 250, 100).window, MouseButton.Left);
                Dispatcher.UIThread.RunJobs();

                // The stroke appends exactly one element, at index before, and that element is a
                // path shape.
                Assert.Equal(before + 1, document.Page.Elements.Count);
                Assert.IsAssignableFrom<IPathShape>(document.Page.Elements[before]);
            });
        }

        [Fact]
        public async Task ToolboxItemDroppedOnThePageLandsWhereDropped()
        {
            await InWindow(window =>
            {
                var toolbox = Toolbox(window);
                var document = window.Model.DocumentModel;
                int before = document.Page.Elements.Count;

                // As the toolbox pane starts its drag: the item in DragDropManager, a "toolBox" marker in the data.
                DragDropManager.DragObject = toolbox.Items[0];
                var data = new DataTransfer();
                data.Add(DataTransferItem.Create(DataFormat.CreateStringApplicationFormat("toolBox"), ""));
                var (point, view) = OnSurface(window, 200, 150);
                // Enter, over and drop, in the order a real drag delivers them, all at the same
                // point.
                window.DragDrop(point, RawDragEventType.DragEnter, data, DragDropEffects.Copy);
                window.DragDrop(point, RawDragEventType.DragOver, data, DragDropEffects.Copy);
                window.DragDrop(point, RawDragEventType.Drop, data, DragDropEffects.Copy);
                Dispatcher.UIThread.RunJobs();

                Assert.Equal(before + 1, document.Page.Elements.Count);
                var shape = document.Page.Elements[before];
                Assert.Same(shape, document.SelectionService.PrimarySelection);
                // The shape's logical bounds come from the ITransformer that the document's
                // container resolves for it.
                var bounds = document.LocalContainer.Resolve<ITransformer>(shape).GetLogicalBounds().GetBoundingBox();
                // The shape's location and the drop point are compared in model coordinates, after
                // ToModel maps the view point. They must lie within 20 units of each other.
                Assert.True((bounds.Location - document.ViewModel.ToModel(view)).Length < 20, $"dropped at {bounds.Location}");
            });
        }

        [Fact]
        public async Task ShapeDragReplacingALaterShapeOfItsPageTakesTheTargetsSlot()
        {
            await InWindow(window =>
            {
                var document = window.Model.DocumentModel;
                var dragged = new FlowCharts.FlowChartProcess { Location = new Vector2D(100, 500), Size = new Vector2D(120, 60) };
                var target = new FlowCharts.FlowChartDecision { Location = new Vector2D(400, 500), Size = new Vector2D(100, 80) };
                document.Page.Elements.Add(dragged);
                document.Page.Elements.Add(target);
                // slot is the index of dragged, and target sits right after it at slot + 1, the
                // end of the list.
                int slot = document.Page.Elements.Count - 2;

                // What DragReplaceBehaviour does when a dragged flow chart shape is let go over another one.
                var manager = new DragReplaceManager(document.LocalContainer, dragged);
                // The target's bounding box is given as the area the drag is over, and the replace
                // is then tried.
                manager.Update(target.GetBoundingBox());
                manager.TryReplace();

                // After the swap the page has one element fewer, target is gone, and dragged is
                // still at index slot, now the last element.
                Assert.Equal(slot + 1, document.Page.Elements.Count);
                Assert.Same(dragged, document.Page.Elements[slot]);
                Assert.DoesNotContain<Element>(target, document.Page.Elements);
            });
        }
    }
}
