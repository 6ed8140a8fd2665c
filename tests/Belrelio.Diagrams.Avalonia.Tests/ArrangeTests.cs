using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.VisualTree;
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
        /// Opens the window, selects both shapes and the pane's tab; gives back the pane's button
        /// finder (by the model command each button carries).
        /// </summary>
        private static Func<string, ICommand> OpenArrangePane(out MainWindow window)
        {
            var w = Open();
            window = w;
            w.Model.DocumentModel.SelectAll();
            w.GetVisualDescendants().OfType<TabControl>().Single(t => t.Name == "rightPaneTabControl").SelectedIndex = 3;
            RunUntil(() => w.GetVisualDescendants().OfType<ArrangePane>().Any());
            var buttons = w.GetVisualDescendants().OfType<ArrangePane>().Single().GetVisualDescendants().OfType<Button>().ToList();
            return name => buttons.Single(b => b.Command == w.Model.DocumentModel.Commands[name]).Command;
        }

        [Fact]
        public async Task AlignTopFromThePaneIsUndone()
        {
            await session.Dispatch(() =>
            {
                var button = OpenArrangePane(out var window);
                var shapes = window.Model.DocumentModel.SelectionService.Selection.Cast<IDrawingElement>().ToList();
                double before = shapes[1].GetBoundingBox().Top;
                Assert.NotEqual(shapes[0].GetBoundingBox().Top, before);
                button("AlignTop").Execute(null);
                Assert.Equal(shapes[0].GetBoundingBox().Top, shapes[1].GetBoundingBox().Top, 6);
                window.Model.DocumentModel.Commands["Undo"].Execute(null);
                Assert.Equal(before, shapes[1].GetBoundingBox().Top, 6);
                window.Close();
            }, CancellationToken.None);
        }

        [Fact]
        public async Task GroupAndUngroupFromThePane()
        {
            await session.Dispatch(() =>
            {
                var button = OpenArrangePane(out var window);
                var page = window.Model.DocumentModel.Page;
                button("Group").Execute(null);
                Assert.IsAssignableFrom<IGroup>(Assert.Single(page.Elements));
                Assert.True(button("Ungroup").CanExecute(null));
                button("Ungroup").Execute(null);
                Assert.Equal(2, page.Elements.Count);
                window.Close();
            }, CancellationToken.None);
        }

        [Fact]
        public async Task AutoLayoutFromThePaneMovesConnectedShapes()
        {
            await session.Dispatch(() =>
            {
                OpenArrangePane(out var window);
                var doc = window.Model.DocumentModel;
                var nodes = doc.Page.Elements.OfType<INode>().ToList();
                var connection = new Connection();
                doc.Page.Elements.Add(connection);
                ConnectionHelper.Connect(nodes[0].FigurePort, connection.StartPort);
                ConnectionHelper.Connect(nodes[1].FigurePort, connection.EndPort);
                var before = nodes.Select(n => n.GetBoundingBox().Location).ToList();
                var buttons = window.GetVisualDescendants().OfType<ArrangePane>().Single().GetVisualDescendants().OfType<Button>();
                buttons.Single(b => b.Command == doc.FlowChartModel.Commands["AutoLayout"]).Command.Execute(null);
                RunUntil(() => doc.FlowChartModel.LayoutTime > TimeSpan.Zero);
                Assert.NotEqual(before, nodes.Select(n => n.GetBoundingBox().Location).ToList());
                window.Close();
            }, CancellationToken.None);
        }

        [Fact]
        public async Task LineKindsFromThePaneSetTheRouteAndAreUndone()
        {
            await session.Dispatch(() =>
            {
                var button = OpenArrangePane(out var window);
                var doc = window.Model.DocumentModel;
                var nodes = doc.Page.Elements.OfType<INode>().ToList();
                var connection = new Connection();
                doc.Page.Elements.Add(connection);
                ConnectionHelper.Connect(nodes[0].FigurePort, connection.StartPort);
                ConnectionHelper.Connect(nodes[1].FigurePort, connection.EndPort);
                doc.SelectionService.Select(connection, Belrelio.Drawing.SelectionMode.Replace);
                Assert.True(button("CurvedLines").CanExecute(null));
                button("CurvedLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Curved, connection.RouteType);
                button("OrthogonalLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Stepped, connection.RouteType);
                button("StraightLines").Execute(null);
                Assert.Equal(ConnectionRouteType.Straight, connection.RouteType);
                doc.Commands["Undo"].Execute(null);
                Assert.Equal(ConnectionRouteType.Stepped, connection.RouteType);
                window.Close();
            }, CancellationToken.None);
        }

        [Fact]
        public async Task ConnectFromThePaneJoinsTheTwoShapes()
        {
            await session.Dispatch(() =>
            {
                var button = OpenArrangePane(out var window);
                var page = window.Model.DocumentModel.Page;
                var nodes = page.Elements.OfType<INode>().ToList();
                button("Connect").Execute(null);
                var connection = Assert.Single(page.Elements.OfType<IConnection>());
                Assert.Same(nodes[0], ConnectionHelper.GetConnector(connection.StartPort).Master);
                Assert.Same(nodes[1], ConnectionHelper.GetConnector(connection.EndPort).Master);
                window.Model.DocumentModel.Commands["Undo"].Execute(null);
                Assert.Empty(page.Elements.OfType<IConnection>());
                window.Close();
            }, CancellationToken.None);
        }

        [Fact]
        public async Task LayersPaneAddsAndRemovesALayerRow()
        {
            await session.Dispatch(() =>
            {
                OpenArrangePane(out var window);
                var doc = window.Model.DocumentModel;
                window.GetVisualDescendants().OfType<TabControl>().Single(t => t.Name == "leftPaneTabControl").SelectedIndex = 2;
                RunUntil(() => window.GetVisualDescendants().OfType<LayersPane>().Any());
                var buttons = window.GetVisualDescendants().OfType<LayersPane>().Single().GetVisualDescendants().OfType<Button>().ToList();
                ICommand Button(string name) => buttons.Single(b => b.Command == doc.LayerCommands.Commands[name]).Command;
                Button("AddLayer").Execute(null);
                Assert.True(doc.OutlineService.Outlines[0].IsLayer);
                Button("RemoveLayer").Execute(null);
                Assert.DoesNotContain(doc.OutlineService.Outlines, o => o.IsLayer);
                Assert.Equal(2, doc.OutlineService.Outlines.Count);
                window.Close();
            }, CancellationToken.None);
        }
    }
}
