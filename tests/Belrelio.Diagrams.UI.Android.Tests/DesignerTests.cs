using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SkiaSharp;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    /// <summary>
    /// The designer form as the launchers open it: the gallery and blank drawings, shapes from the toolbox and the tools,
    /// selection, moves, the menus, undo and redo, text in a shape. Points are those of the host's 1280x800 screen,
    /// where a new flow chart page fills the view's middle and a shape from the toolbox lands on its centre (640, 400).
    /// </summary>
    public class DesignerTests : AppTests
    {
        // A flow chart from the gallery, then the Stencils panel with its toolbox loaded; #58 is its Process item, #62 its
        // Document item.
        static readonly string[] FlowChartStencils = { "tap ImageView[0]", "tap ShowPanelButton", "tap StencilsButton", "wait 2000" };

        [Fact]
        public void TheGalleryOpensANewFlowChartAndATemplateNamedAfterItsItem()
        {
            // ImageView[11] is the Swimlanes template; the gallery comes back through the New button.
            string output = Host("GrapholiteMainActivity", "tap ImageView[11]", "tap NewButton", "tap ImageView[0]", "tree DocumentListView");
            int designer = output.IndexOf("form Belrelio.Diagrams.UI.DesignerForm", StringComparison.Ordinal);
            Assert.True(designer > output.IndexOf("> tap ImageView[11]", StringComparison.Ordinal));
            Assert.Contains("TextView TextView \"Swimlanes\"", output.Substring(designer));
            Assert.Contains("TextView TextView \"FlowChart\"", output.Substring(designer));
        }

        [Fact]
        public void TheArtStudiosBlankDrawingTakesTheCulturesPaperAndOnlyItsOwnToolboxes()
        {
            // The rule of ArtDesignerForm: three English cultures draw on US Letter in inches, the others on A4 in cm.
            bool us = new[] { "en-us", "en-gb", "en-ca" }.Contains(CultureInfo.CurrentCulture.Name.ToLower());
            string output = Host("VectorArtStudio.GrapholiteSplashActivity", "tap ShowPanelButton", "tree FrameHolder",
                "tap StencilsButton", "wait 2000", "tree ToolboxGroupComboBox");
            Assert.Contains("PaperSizeButton BButton \"" + (us ? "US Letter" : "A4") + "\"", output);
            Assert.Contains("PageUnitText BTextView \"" + (us ? "in" : "cm") + "\"", output);
            Assert.Contains("GridSpacingEditor NumberEditor \"" + (us ? 0.25 : 0.5).ToString("F3") + "\"", output);
            string groups = output.Substring(output.IndexOf("ToolboxGroupComboBox ComboBox", StringComparison.Ordinal));
            Assert.Equal(new[] { "Common", "Text" }, groups.Split('\n').Skip(1).TakeWhile(l => l.Contains("- TextView"))
                .Select(l => l.Split('"')[1]));
        }

        [Fact]
        public void ShapesComeFromTheToolboxAndFromEachDrawingTool()
        {
            string png = Path.Combine(Storage, "shapes.png");
            string output = Host("GrapholiteMainActivity", FlowChartStencils.Concat(new[] { "tap #58", "longpress #62",
                "drop DiagramView 460 150", "tap HidePanelButton",
                "tap RectangleToolButton", "drag DiagramView 400 500 480 580", "tap EllipseToolButton", "drag DiagramView 520 500 600 580",
                "tap LineToolButton", "drag DiagramView 400 650 600 650", "tap ConnectToolButton", "drag DiagramView 400 720 600 720",
                "tap FreeHandToolButton", "drag DiagramView 700 500 850 500", "tap SelectButton", "touch DiagramView 800 700",
                "png DiagramView " + png }).ToArray());
            Assert.Contains("dropped", output);
            using (SKBitmap b = SKBitmap.Decode(png))
            {
                Assert.True(Drawn(b, 600, 380, 610, 420), "the toolbox's Process at the page centre");
                Assert.True(Drawn(b, 440, 140, 540, 230), "the Document dropped at the point");
                Assert.True(Drawn(b, 390, 535, 410, 545), "the rectangle's left side");
                Assert.True(Drawn(b, 510, 535, 530, 545), "the ellipse's left side");
                Assert.True(Drawn(b, 495, 640, 505, 660), "the line");
                Assert.True(Drawn(b, 495, 710, 505, 730), "the connector");
                Assert.True(Drawn(b, 770, 495, 780, 505), "the free hand stroke");
            }
        }

        [Fact]
        public void SelectMoveTheSmartAndContextMenusUndoAndRedo()
        {
            string[] shots = Enumerable.Range(0, 5).Select(i => Path.Combine(Storage, "step" + i + ".png")).ToArray();
            // The smart menu (the selected shape's "⋮" adorner) cuts it; the context menu (a long press) pastes it back at
            // the centre; then it is selected, moved right, and the move is undone and redone.
            Host("GrapholiteMainActivity", FlowChartStencils.Concat(new[] { "tap #58", "tap HidePanelButton",
                "touch DiagramView 715 325", "tap #7", "png DiagramView " + shots[0],
                "longpress DiagramView 500 650", "tap #11", "touch DiagramView 450 700", "png DiagramView " + shots[1],
                "touch DiagramView 640 400", "drag DiagramView 640 400 760 400", "touch DiagramView 450 700", "png DiagramView " + shots[2],
                "tap UndoButton", "png DiagramView " + shots[3], "tap RedoButton", "png DiagramView " + shots[4] }).ToArray());
            // The Process's left side: at 604 where it was inserted, at 712 after the move.
            bool[][] expected = { new[] { false, false }, new[] { true, false }, new[] { false, true }, new[] { true, false }, new[] { false, true } };
            for (int i = 0; i < shots.Length; i++)
                using (SKBitmap b = SKBitmap.Decode(shots[i]))
                    Assert.Equal(expected[i], new[] { Drawn(b, 601, 395, 607, 405), Drawn(b, 709, 395, 715, 405) });
        }

        [Fact]
        public void TheTextAdornersEditorPutsTextInTheShape()
        {
            string png = Path.Combine(Storage, "text.png");
            string output = Host("GrapholiteMainActivity", FlowChartStencils.Concat(new[] { "tap #58", "tap HidePanelButton",
                "touch DiagramView 640 325", "type EditText Hello", "answer OK", "touch DiagramView 450 700", "png DiagramView " + png }).ToArray());
            Assert.Contains("dialog AlertDialog \"Text Editor\"", output);
            using (SKBitmap b = SKBitmap.Decode(png))
                Assert.True(Drawn(b, 615, 385, 665, 415), "the text inside the Process");
        }

        /// <summary>Whether the rectangle holds a dark pixel (a stroke or text; the grid is lighter).</summary>
        static bool Drawn(SKBitmap b, int left, int top, int right, int bottom)
        {
            for (int x = left; x <= right; x++)
                for (int y = top; y <= bottom; y++)
                {
                    SKColor c = b.GetPixel(x, y);
                    if (c.Alpha > 128 && c.Red < 160 && c.Green < 160 && c.Blue < 160)
                        return true;
                }
            return false;
        }
    }
}
