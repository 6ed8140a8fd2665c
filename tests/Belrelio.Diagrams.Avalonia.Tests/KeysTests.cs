/*
 * Headless Avalonia tests of keyboard handling in the main window. Each test runs on the shared
 * headless session's UI thread, opens the window with the MainWindowTests helpers, sends raw key
 * presses and typed text into it, pumps the dispatcher and then checks the models. One test checks
 * that Escape in the in-place text editor reports only the starting text. The other checks that
 * Ctrl+A and Ctrl+Z go to a focused find box rather than the page, and that Ctrl+A on the drawing
 * surface selects every shape.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using SelectionMode = Belrelio.Drawing.SelectionMode;
using ViewSurface = Belrelio.Drawing.ViewSurface;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    public class KeysTests
    {
        // Ctrl goes down first, then the key with Ctrl held, as a keyboard sends them.
        private static void CtrlKey(Window window, Key key, PhysicalKey physical)
        {
            window.KeyPress(Key.LeftCtrl, RawInputModifiers.Control, PhysicalKey.ControlLeft, null);
            window.KeyPress(key, RawInputModifiers.Control, physical, null);
            window.KeyRelease(key, RawInputModifiers.Control, physical, null);
            // Ctrl's own release carries no modifier, because by then Ctrl is no longer held.
            window.KeyRelease(Key.LeftCtrl, RawInputModifiers.None, PhysicalKey.ControlLeft, null);
            // Runs the handlers that the key events queued, so the caller's asserts see their
            // effect.
            Dispatcher.UIThread.RunJobs();
        }

        [Fact]
        public async Task EscapeInATextEditReportsTheOriginalTextOnly()
        {
            await InWindow(window =>
            {
                // The resolved editor service is cast to the plain text editor interface to reach
                // EditText; the cast throws if the registered object does not implement it.
                var editor = (Belrelio.Drawing.ITextEditorExecutor)window.Model.Container.Resolve<Belrelio.Drawing.IRichTextEditorExecutor>();
                var results = new System.Collections.Generic.List<string>();
                // Every text the editor reports back is added to results, so the assert sees each
                // report and how many there were.
                editor.EditText("old", default, 0, new Belrelio.Rectangle2D(10, 10, 200, 40), Belrelio.Drawing.VAlign.Center,
                    Belrelio.Drawing.TextAlign.Center, new Belrelio.Drawing.Font("Arial", 12), true, results.Add);
                // Lets the editor show before the typed text is sent to it.
                Dispatcher.UIThread.RunJobs();
                window.KeyTextInput("new");
                window.KeyPress(Key.Escape, RawInputModifiers.None, PhysicalKey.Escape, null);
                Dispatcher.UIThread.RunJobs();
                // "new" was typed and then Escape pressed, yet exactly one report arrives and it
                // holds "old", so the typed text is dropped.
                Assert.Equal(new[] { "old" }, results);
            });
        }

        [Fact]
        public async Task CtrlAAndCtrlZInTheFindBoxEditTheTextAndOnThePageSelectAllShapes()
        {
            await session.Dispatch(() =>
            {
                var window = Open();
                var document = window.Model.DocumentModel;
                RunUntil(() => window.Model.ToolboxModel.Items?.Count > 0);
                document.Insert(window.Model.ToolboxModel.Items[0]);
                document.Insert(window.Model.ToolboxModel.Items[0]);
                var elements = document.Page.Elements.Count;
                // One selected shape is the baseline: if Ctrl+A reached the page while the box has
                // focus, this selection would grow.
                document.SelectionService.Select(document.Page.Elements[elements - 1], SelectionMode.Replace);
                // The left pane's "Find" tab and its text box.
                window.GetVisualDescendants().OfType<TabControl>().Single(t => t.Name == "leftPaneTabControl").SelectedIndex = 3;
                // The box is assigned inside the wait condition, so it is set once the find pane
                // has been built.
                TextBox box = null;
                RunUntil(() => (box = window.GetVisualDescendants().OfType<FindPane>().SingleOrDefault()?
                    .GetVisualDescendants().OfType<TextBox>().FirstOrDefault()) != null);
                box.Focus();
                window.KeyTextInput("abc");

                // With the box focused, Ctrl+A selects its whole text and leaves the single-shape
                // selection alone.
                CtrlKey(window, Key.A, PhysicalKey.A);
                Assert.Equal("abc", box.SelectedText);
                Assert.Single(document.SelectionService.Selection);
                // Ctrl+Z must not reach the document's undo, which would remove one of the two
                // inserted shapes.
                CtrlKey(window, Key.Z, PhysicalKey.Z);
                Assert.Equal(elements, document.Page.Elements.Count);

                window.GetVisualDescendants().OfType<ViewSurface>().Single().Focus();
                CtrlKey(window, Key.A, PhysicalKey.A);
                // With the surface focused, the same keys select every element, so the selection
                // count equals the element count.
                Assert.Equal(elements, document.SelectionService.Selection.Count);
                // Closed here because this test calls session.Dispatch directly rather than
                // InWindow, which would close the window itself.
                window.Close();
            }, CancellationToken.None);
        }
    }
}
