using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    /// <summary>
    /// The connector tool and the designer's side panels, from the demo launcher through the host; tree numbers (#n) are
    /// the rows of a panel's lists (route, style, theme, paper size, colour, gallery item, tab) as the host numbers them.
    /// </summary>
    public class PanelTests : AppTests
    {
        // two rectangles on a new diagram, (100, 200)-(300, 350) and (600, 400)-(800, 550)
        static readonly string[] TwoShapes = { "tap GalleryGrid[0]", "tap RectangleToolButton", "drag DiagramView 100 200 300 350",
            "tap RectangleToolButton", "drag DiagramView 600 400 800 550" };

        string Png(string name)
        {
            return Path.Combine(Storage, name + ".png");
        }

        static SKColor Pixel(string png, int x, int y)
        {
            using (SKBitmap bitmap = SKBitmap.Decode(png))
                return bitmap.GetPixel(x, y);
        }

        // a stroke of a shape or connector (the grid's lines are lighter)
        static bool Dark(SKColor c)
        {
            return c.Alpha == 255 && c.Red < 160;
        }

        [Fact]
        public void ConnectorTakesTheElbowRouteChosenInTheProperties()
        {
            Host("GrapholiteSplashActivity", TwoShapes.Concat(new[] { "tap ConnectToolButton", "drag DiagramView 200 275 700 475",
                "tap ShowPanelButton", "tap ObjectPropButton", "tap #150", "png DiagramView " + Png("route") }).ToArray());

            // The elbow runs from (293, 277) right to x = 447, down to y = 477 and on to (600, 477); it is a stroke, so the
            // space between it and the straight line stays unfilled.
            Assert.Contains(Enumerable.Range(445, 5), x => Dark(Pixel(Png("route"), x, 300)));
            Assert.False(Dark(Pixel(Png("route"), 430, 300)));
        }

        [Fact]
        public void ArrangeAlignsAndGroupsTheSelection()
        {
            string output = Host("GrapholiteSplashActivity", TwoShapes.Concat(new[] { "tap SelectMenuButton", "tap #3",
                "tap ShowPanelButton", "tap ArrangeButton", "tap ArrangeAlignLeftButton", "tap GroupButton",
                "png DiagramView " + Png("arranged"), "tap DocumentTreeButton", "tree docTreeView" }).ToArray());

            Assert.Contains("TextView BTextView \"Group\"", output);
            Assert.DoesNotContain("RectangleBlock", output);
            // the second rectangle's left edge moved from x = 600 to the first one's, x = 94
            Assert.True(Dark(Pixel(Png("arranged"), 94, 450)));
        }

        [Fact]
        public void FillPickerPaintsTheSelectedShape()
        {
            Host("GrapholiteSplashActivity", "tap GalleryGrid[0]", "tap RectangleToolButton", "drag DiagramView 100 200 300 350",
                "tap ShowPanelButton", "tap ObjectPropButton", "tap FillButton", "tap #45", "png DiagramView " + Png("fill"));

            Assert.Equal(new SKColor(102, 102, 102), Pixel(Png("fill"), 200, 300));
        }

        [Fact]
        public void StyleThenThemeRecolourTheShape()
        {
            Host("GrapholiteSplashActivity", "tap GalleryGrid[0]", "tap RectangleToolButton", "drag DiagramView 100 200 300 350",
                "tap ShowPanelButton", "tap StylePickerButton", "tap #33", "png DiagramView " + Png("style"),
                "tap ThemesButton", "tap #116", "png DiagramView " + Png("theme"));

            // the style "Node 4", yellow in the default theme, light blue in the Blue theme
            Assert.Equal(new SKColor(255, 255, 102), Pixel(Png("style"), 200, 300));
            Assert.Equal(new SKColor(148, 228, 255), Pixel(Png("theme"), 200, 300));
        }

        [Fact]
        public void PagePropertiesSetPaperOrientationUnitAndNameThePage()
        {
            string output = Host("GrapholiteSplashActivity", "tap #17", "tap ShowPanelButton", "tap PaperSizeButton", "tap #30",
                "tap PanelBackButton", "tap #29", "tap #34", "tree FrameHolder", "tap AddPageButton", "tap RenamePageButton",
                "type #1 Second sheet", "answer positive", "tree PageListView", "tap DeletePageButton", "tree PageListView");

            Assert.Contains("PaperSizeButton BButton \"A3\"", output);
            Assert.Contains("PageWidthEditor NumberEditor \"0.420\"", output);
            Assert.Contains("PageUnitText BTextView \"m\"", output);
            Assert.Contains("- TextView \"Metres\"", output);
            var pages = Regex.Matches(output, @"\[activity GrapholiteActivity\]\s+#\d+ +PageListView[^\[]*").Select(m => m.Value).ToList();
            Assert.Contains("\"Second sheet\"", pages[0]);
            Assert.DoesNotContain("\"Second sheet\"", pages[1]);
        }

        [Fact]
        public void StructureLaysTheFlowChartOut()
        {
            Host("GrapholiteSplashActivity", "tap #17", "tap RectangleToolButton", "drag DiagramView 100 200 250 300",
                "tap RectangleToolButton", "drag DiagramView 500 600 650 700", "tap ConnectToolButton", "drag DiagramView 175 250 575 650",
                "tap ShowPanelButton", "tap StructureButton", "tap LayoutButton", "tap HidePanelButton", "png DiagramView " + Png("layout"));

            // top to bottom, one above the other in the middle of the page
            Assert.True(Dark(Pixel(Png("layout"), 560, 300)));
            Assert.True(Dark(Pixel(Png("layout"), 560, 480)));
        }

        [Fact]
        public void ObjectTreeSelectsAndHidesAnElement()
        {
            Host("GrapholiteSplashActivity", TwoShapes.Concat(new[] { "touch DiagramView 850 100", "tap ShowPanelButton",
                "tap DocumentTreeButton", "tap #31", "png DiagramView " + Png("selected"), "tap #32", "png DiagramView " + Png("hidden") }).ToArray());

            // the row's name selects the second rectangle (a blue handle on its corner); its Visible button hides it
            Assert.True(Pixel(Png("selected"), 600, 400).Blue > 200);
            Assert.True(Dark(Pixel(Png("selected"), 650, 550)));
            Assert.False(Dark(Pixel(Png("hidden"), 650, 550)));
            Assert.True(Dark(Pixel(Png("hidden"), 94, 250)));
        }

        [Fact]
        public void DocumentAndPageTabsSwitchTheDiagramAndThePage()
        {
            string output = Host("GrapholiteSplashActivity", "tap #20", "tap NewButton", "tap #17", "tap RectangleToolButton",
                "drag DiagramView 100 200 250 300", "tap ShowPanelButton", "tap AddPageButton", "click #58", "tree PageListView",
                "click #61", "tree PageListView", "tap #126", "tap HidePanelButton", "png DiagramView " + Png("page"));

            var pages = Regex.Matches(output, @"PageListView HListView((\s+#\d+ +- LinearLayout\s+#\d+ +TextView TextView[^\n]*)+)")
                .Select(m => Regex.Matches(m.Groups[1].Value, "LinearLayout").Count).ToList();
            Assert.Equal(new[] { 1, 2 }, pages);
            Assert.True(Dark(Pixel(Png("page"), 94, 250)));
        }
    }
}
