/*
 * Checks the fill pane's image fill end to end, with fixed bytes written to a temporary file that
 * the open dialog answers with. Load image must put those bytes into the selected shape's fill,
 * Clear image must leave a transparent fill, and Undo must bring the same bytes back. The
 * temporary file is deleted however the test ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Drawing;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    /// <summary>
    /// The fill pane's image fill on the selected shape.
    /// </summary>
    public class FillTests
    {
        [Fact]
        public async Task FillPaneLoadsAnImageIntoTheShapeAndClearsIt()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
            File.WriteAllBytes(path, png);
            try
            {
                await InWindow(window =>
                {
                    var document = window.Model.DocumentModel;
                    var shape = (ISupportFill)SelectFirstShape(window);
                    // The "%" tab, then the image fill toggle: the image section with its two buttons.
                    window.GetLogicalDescendants().OfType<TabItem>().Single(t => t.Content is FillEditorPane).IsSelected = true;
                    // Turning on the image fill type shows the image section, and running the
                    // dispatcher lets its buttons appear before they are collected by their text.
                    document.FillEditorService.BitmapFillEditor.IsFillType = true;
                    Dispatcher.UIThread.RunJobs();
                    var buttons = window.GetVisualDescendants().OfType<FillEditorPane>().Single().GetVisualDescendants().OfType<Button>()
                        .Where(b => b.IsEffectivelyVisible && b.Content is string).ToDictionary(b => (string)b.Content);
                    buttons["Load image..."].Command.Execute(null);
                    // Loading is asynchronous, so the wait ends when the fill's image has the same
                    // length as the written bytes.
                    RunUntil(() => (shape.Fill as BitmapFill)?.Image?.Length == png.Length);
                    buttons["Clear image"].Command.Execute(null);
                    Assert.True(FillPattern.IsFillTransparent(shape.Fill));
                    document.Commands["Undo"].Execute(null);
                    // Undo must restore the image byte for byte, not only a bitmap fill.
                    Assert.Equal(png, ((BitmapFill)shape.Fill).Image);
                }, new FileAt(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
