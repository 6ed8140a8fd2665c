using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using SkiaSharp;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    /// <summary>
    /// Files as the launchers join them: opening (intents at a cold start and while the app runs, the file picker, the
    /// recent list), a picture from a file, export in each format, save and save as under the billing nag, and the
    /// demo's designer form, which refuses saving and offers its upgrade form.
    /// </summary>
    public class FileTests : AppTests
    {
        const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"100\"><rect width=\"80\" height=\"50\"/></svg>";
        const string Vdx = "<VisioDocument xmlns=\"http://schemas.microsoft.com/visio/2003/core\"><Pages><Page ID=\"0\"><PageSheet>"
            + "<PageProps><PageWidth>8</PageWidth><PageHeight>4</PageHeight></PageProps></PageSheet><Shapes><Shape ID=\"1\"><XForm>"
            + "<PinX>2</PinX><PinY>2</PinY><Width>2</Width><Height>2</Height><LocPinX>1</LocPinX><LocPinY>1</LocPinY></XForm>"
            + "<Geom IX=\"0\"><MoveTo IX=\"1\"><X>0</X><Y>0</Y></MoveTo><LineTo IX=\"2\"><X>2</X><Y>2</Y></LineTo></Geom>"
            + "</Shape></Shapes></Page></Pages></VisioDocument>";

        /// <summary>The app's home folder, where the pickers start.</summary>
        string Home()
        {
            return Directory.CreateDirectory(Path.Combine(Storage, "sdcard", "Grapholite Diagrams")).FullName;
        }

        /// <summary>The captions of the document tabs in the last tree of the output.</summary>
        static string[] Tabs(string output)
        {
            return output.Substring(output.LastIndexOf("DocumentListView HListView", StringComparison.Ordinal)).Split('\n')
                .Where(l => l.Contains("TextView TextView")).Select(l => l.Split('"')[1]).ToArray();
        }

        [Fact]
        public void FilesOpenFromIntentsAtAColdStartAndWhileRunningFromThePickerAndFromTheRecentList()
        {
            File.WriteAllText(Path.Combine(Home(), "a.svg"), Svg);
            File.WriteAllText(Path.Combine(Storage, "b.vdx"), Vdx);
            File.WriteAllText(Path.Combine(Storage, "c.svg"), Svg);
            // c.svg comes while the gallery and the recent list are up: the designer closes them and opens it. #15 is
            // the picker's a.svg (after ".."), #19 the recent list's third file, b.vdx.
            string output = Host("GrapholiteSplashActivity --open " + Path.Combine(Storage, "b.vdx"),
                "tap NewButton", "tap RecentFilesButton", "open " + Path.Combine(Storage, "c.svg"),
                "tap OpenButton", "tap #15", "tap NewButton", "tap RecentFilesButton", "tap #19", "tree DocumentListView");
            Assert.Equal(new[] { "b", "c", "a", "b" }, Tabs(output));
        }

        [Fact]
        public void APictureFromTheInsertMenuLandsInTheMiddleOfTheView()
        {
            string picture = Path.Combine(Storage, "green.png"), png = Path.Combine(Storage, "view.png");
            Directory.CreateDirectory(Storage);
            using (var bitmap = new SKBitmap(40, 30))
            {
                bitmap.Erase(new SKColor(0, 128, 0));
                using (var stream = File.Create(picture))
                    bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
            }
            string output = Host("VectorArtStudio.GrapholiteSplashActivity", "tap MenuButton", "click InsertPictureButton",
                "pick " + picture, "png DiagramView " + png);
            Assert.Contains("outside intent android.intent.action.GET_CONTENT", output);
            using (SKBitmap view = SKBitmap.Decode(png))
                Assert.Equal(new SKColor(0, 128, 0), view.GetPixel(640, 400));
        }

        [Fact]
        public void ExportWritesEachFormatThatTheExportFormOffers()
        {
            // A rectangle with "Hi" in it and a Text tool text "Hello". The formats are the export list's items #11 to #15:
            // PNG, JPEG, PDF, VDX, SVG.
            string[] names = { "p", "j", "d", "v", "s" };
            string output = Host("GrapholiteSplashActivity", new[] { "tap ImageView[0]",
                "tap RectangleToolButton", "drag DiagramView 400 300 600 450", "touch DiagramView 500 375", "type EditText Hi", "answer OK",
                "tap TextToolButton", "drag DiagramView 700 550 900 620", "touch DiagramView 800 585", "type EditText Hello", "answer OK"
            }.Concat(names.SelectMany((n, i) => new[] {
                "tap ExportButton", "tap #" + (11 + i), "tap ExportFileButton", "type EditText " + n, "tap ImageButton" })).ToArray());
            byte[] Read(string file) => File.ReadAllBytes(Path.Combine(Home(), file));
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Read("p.png").Take(4));
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, Read("j.jpg").Take(3));
            Assert.Equal("%PDF", Encoding.ASCII.GetString(Read("d.pdf"), 0, 4));
            Assert.StartsWith("<?xml", Encoding.UTF8.GetString(Read("v.vdx")).TrimStart('\uFEFF'));
            Assert.Contains("<VisioDocument", Encoding.UTF8.GetString(Read("v.vdx")));
            XNamespace svg = "http://www.w3.org/2000/svg";
            Assert.Equal(new[] { "Hi", "Hello" }, XDocument.Load(Path.Combine(Home(), "s.svg")).Descendants(svg + "text").Select(t => t.Value));
        }

        [Fact]
        public void SaveGoesThroughTheBillingNagThenThePickerAndTheFileOpensAgain()
        {
            // Buy finds no purchase (billing answers unpaid), so the nag comes again; Not now, or the nag's 5 s running out,
            // goes on to the picker.
            string output = Host("GrapholiteMainActivity", "tap ImageView[0]", "tap RectangleToolButton", "drag DiagramView 400 300 600 450",
                "tap SaveButton", "answer Buy", "answer NotNow", "type EditText mine", "tap ImageButton",
                "tap SaveAsButton", "wait 5500", "type EditText copy", "tap ImageButton",
                "tap OpenButton", "tap #15", "tree DocumentListView", "png DiagramView " + Path.Combine(Storage, "view.png"));
            Assert.Equal(3, output.Split("[positive: Buy] [negative: NotNow]").Length - 1);
            Assert.Equal("PK", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(Home(), "mine.grl")), 0, 2));
            Assert.True(File.Exists(Path.Combine(Home(), "copy.grl")));
            // #15 is the picker's first file, copy.grl; its rectangle's left side is drawn again.
            Assert.Equal(new[] { "copy", "copy" }, Tabs(output));
            using (SKBitmap view = SKBitmap.Decode(Path.Combine(Storage, "view.png")))
                Assert.True(Enumerable.Range(395, 10).Any(x => view.GetPixel(x, 375).Red < 160));
        }

        [Fact]
        public void TheDemoRefusesSavingWithItsMessageAndItsUpgradeFormGoesOnToTheProPageOrBack()
        {
            string output = Host("GrapholiteSplashActivity", "tap ImageView[0]", "tree TrialText", "tap SaveButton", "answer Upgrade",
                "tap ContinueFreeButton", "tap SaveAsButton", "answer Upgrade", "tap UpgradeNowButton");
            Assert.Contains("form Grapholite.DemoDesignerForm", output);
            // The environment sets ShowTrial to false, so the trial label stays hidden.
            Assert.Matches("TrialText BTextView .* gone", output);
            Assert.Contains("Saving is not available in this version", output);
            Assert.Contains("[positive: Upgrade]", output);
            Assert.Equal(2, output.Split("form Belrelio.Diagrams.UI.UpgradeForm, title \"UPGRADE TO GRAPHOLITE DIAGRAMS PRO\"").Length - 1);
            int pro = output.IndexOf("outside intent android.intent.action.VIEW https://play.google.com/", StringComparison.Ordinal);
            Assert.True(pro > output.IndexOf("> tap UpgradeNowButton", StringComparison.Ordinal));
            Assert.Empty(Directory.GetFiles(Home()));
        }
    }
}
