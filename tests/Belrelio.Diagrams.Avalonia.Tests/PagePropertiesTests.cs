/*
 * Selecting landscape in the page-properties pane's orientation box should turn the model page so
 * its new width is the old height, and the document's Undo command should restore portrait on both
 * the page and the box.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    public class PagePropertiesTests
    {
        [Fact]
        public async Task OrientationOfThePagePaneTurnsThePageAndUndoTurnsItBack()
        {
            await InWindow(window =>
            {
                var page = window.Model.DocumentModel.Page;
                // The right pane's first tab, "Page properties".
                var pane = ShowPane<PagePropertiesPane>(window, "rightPaneTabControl", 0);
                ComboBox orientation = null;
                // The orientation box is the one whose items are a list of PageOrientation values,
                // and RunUntil repeats the search until it finds one.
                RunUntil(() => (orientation = pane.GetVisualDescendants().OfType<ComboBox>().FirstOrDefault(c => c.ItemsSource is IList<PageOrientation>)) != null);
                Assert.Equal(PageOrientation.Portrait, orientation.SelectedItem);
                var size = page.Size;

                orientation.SelectedItem = PageOrientation.Landscape;
                Assert.Equal(PageOrientation.Landscape, page.PageOrientation);
                Assert.Equal(size.Y, page.Size.X);

                window.Model.DocumentModel.Commands["Undo"].Execute(null);
                // Running the pending dispatcher jobs lets the box show the undone orientation
                // before it is checked.
                Dispatcher.UIThread.RunJobs();
                Assert.Equal(PageOrientation.Portrait, page.PageOrientation);
                Assert.Equal(PageOrientation.Portrait, orientation.SelectedItem);
            });
        }
    }
}
