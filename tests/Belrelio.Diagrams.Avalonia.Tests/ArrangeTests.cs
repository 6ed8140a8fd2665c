/*
 * Exercises the diagram window's arrange and layers panes by running the commands bound to their
 * buttons. It then checks the page's shapes, groups, connections and outlines, and that Undo
 * brings back the earlier state. Each test runs in a freshly opened headless window through
 * InWindow. ShowArrangePane selects everything, shows the pane from the right tab control and
 * returns a lookup from command name to the single button carrying that command. Tests that need a
 * connection build one with ConnectTheShapes, which joins the page's first two nodes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    /// <summary>
    /// The arrange pane's buttons on the start document's two shapes, as a user clicks them.
    /// </summary>
    public class ArrangeTests
    {
        /// <summary>
        /// Selects both shapes and shows the pane; gives back the pane's button finder (by the
        /// command each button carries, of the document model or of another of its models).
        /// </summary>
        private static Func<string, ICommand> ShowArrangePane(MainWindow window, CommandManager commands = null)
        {
            // Selecting comes first so that the pane's commands see both shapes selected.
            window.Model.DocumentModel.SelectAll();
            // Index 3 of the right tab control is the arrange pane; ShowPane waits until it is in
            // the visual tree, and its buttons are collected once.
            var buttons = ShowPane<ArrangePane>(window, "rightPaneTabControl", 3).GetVisualDescendants().OfType<Button>().ToList();
            // The lookup goes from the name to a command and back through the matching button, so
            // Single throws unless exactly one button in the pane carries that command. When
            // another model's commands are passed, as the auto layout test does, names are looked
            // up there instead.
            return name => buttons.Single(b => b.Command == (commands ?? window.Model.DocumentModel.Commands)[name]).Command;
        }

        /// <summary>
        /// Joins the first shape to the second by a connection between their figure ports.
        /// </summary>
        private static Connection ConnectTheShapes(DocumentModel doc)
        {
            // The start page must hold at least two nodes; the connection joins the page before
            // its ports are connected to the first and second node.
            var nodes = doc.Page.Elements.OfType<INode>().ToList();
            var connection = new Connection();
            doc.Page.Elements.Add(connection);
            ConnectionHelper.Connect(nodes[0].FigurePort, connection.StartPort);
            ConnectionHelper.Connect(nodes[1].FigurePort, connection.EndPort);
            return connection;
        }

        [Fact]
        public async Task AlignTopFromThePaneIsUndone()
        {
            await InWindow(window =>
            {
                var button = ShowArrangePane(window);
                var shapes = window.Model.DocumentModel.SelectionService.Selection.Cast<IDrawingElement>().ToList();
                // The second shape's top is recorded and must differ from the first's, or the
                // alignment below would change nothing visible.
                double before = shapes[1].GetBoundingBox().Top;
                Assert.NotEqual(shapes[0].GetBoundingBox().Top, before);
                button("AlignTop").Execute(null);
                // Tops are compared to six decimal places, since bounding boxes are doubles.
                Assert.Equal(shapes[0].GetBoundingBox().Top, shapes[1].GetBoundingBox().Top, 6);
                window.Model.DocumentModel.Commands["Undo"].Execute(null);
                Assert.Equal(before, shapes[1].GetBoundingBox().Top, 6);
            });
        }

        [Fact]
        public async Task GroupAndUngroupFromThePane()
        {
            await InWindow(window =>
            {
                var button = ShowArrangePane(window);
                var page = window.Model.DocumentModel.Page;
                button("Group").Execute(null);
                // Grouping leaves a single IGroup on the page; Ungroup must then be enabled, and
                // it brings back two elements.
                Assert.IsAssignableFrom<IGroup>(Assert.Single(page.Elements));
                Assert.True(button("Ungroup").CanExecute(null));
                button("Ungroup").Execute(null);
                Assert.Equal(2, page.Elements.Count);
            });
        }

        [Fact]
        public async Task AutoLayoutFromThePaneMovesConnectedShapes()
        {
            await InWindow(window =>
            {
                var doc = window.Model.DocumentModel;
                var button = ShowArrangePane(window, doc.FlowChartModel.Commands);
                var nodes = doc.Page.Elements.OfType<INode>().ToList();
                ConnectTheShapes(doc);
                var before = nodes.Select(n => n.GetBoundingBox().Location).ToList();
                button("AutoLayout").Execute(null);
                // Auto layout completes asynchronously, so the test waits for a positive
                // LayoutTime before comparing positions.
                RunUntil(() => doc.FlowChartModel.LayoutTime > TimeSpan.Zero);
                Assert.NotEqual(before, nodes.Select(n => n.GetBoundingBox().Location).ToList());
            });
        }

        [Fact]
        public async Task LineKindsFromThePaneSetTheRouteAndAreUndone()
        {
            await InWindow(window =>
            {
                var button = ShowArrangePane(window);
                var doc = window.Model.DocumentModel;
                var connection = ConnectTheShapes(doc);
                // The line kind commands act on the selection, so the selection is replaced with
                // the connection.
                doc.SelectionService.Select(connection, Belrelio.Drawing.SelectionMode.Replace);
                Assert.True(button("CurvedLines").CanExecute(null));
                button("CurvedLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Curved, connection.RouteType);
                button("OrthogonalLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Stepped, connection.RouteType);
                button("StraightLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Straight, connection.RouteType);
                // Undo reverts only the last route change, from Straight back to Stepped, so each
                // line kind change is its own undo step.
                doc.Commands["Undo"].Execute(null);
                Assert.Equal(ConnectionRouteType.Stepped, connection.RouteType);
            });
        }

        [Fact]
        public async Task ConnectFromThePaneJoinsTheTwoShapes()
        {
            await InWindow(window =>
            {
                var button = ShowArrangePane(window);
                var page = window.Model.DocumentModel.Page;
                var nodes = page.Elements.OfType<INode>().ToList();
                button("Connect").Execute(null);
                var connection = Assert.Single(page.Elements.OfType<IConnection>());
                // The start port must be joined to the first node and the end port to the second,
                // in page order.
                Assert.Same(nodes[0], ConnectionHelper.GetConnector(connection.StartPort).Master);
                Assert.Same(nodes[1], ConnectionHelper.GetConnector(connection.EndPort).Master);
                window.Model.DocumentModel.Commands["Undo"].Execute(null);
                Assert.Empty(page.Elements.OfType<IConnection>());
            });
        }

        [Fact]
        public async Task LayersPaneAddsAndRemovesALayerRow()
        {
            await InWindow(window =>
            {
                var doc = window.Model.DocumentModel;
                // Index 2 of the left tab control is the layers pane, and its buttons are matched
                // against the layer commands rather than the document's commands.
                var buttons = ShowPane<LayersPane>(window, "leftPaneTabControl", 2).GetVisualDescendants().OfType<Button>().ToList();
                ICommand Button(string name) => buttons.Single(b => b.Command == doc.LayerCommands.Commands[name]).Command;
                Button("AddLayer").Execute(null);
                // A new layer is the first outline; after its removal no layer is left and two
                // outline entries remain.
                Assert.True(doc.OutlineService.Outlines[0].IsLayer);
                Button("RemoveLayer").Execute(null);
                Assert.DoesNotContain(doc.OutlineService.Outlines, o => o.IsLayer);
                Assert.Equal(2, doc.OutlineService.Outlines.Count);
            });
        }
    }
}
