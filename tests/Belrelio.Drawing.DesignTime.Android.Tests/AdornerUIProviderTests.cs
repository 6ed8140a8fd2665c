/*
 * Drives the Android adorner UI providers against a live document model. A helper builds a
 * container from the engine and provider assemblies, opens a one-rectangle page on a touch-screen
 * view and selects the rectangle, then the tests take their adorners from the selection adorner
 * group. Each test resolves the IAdornerUIProvider for an adorner from its container, and then
 * either draws it onto an 800 by 600 bitmap and checks pixel colours, or hit-tests and clicks with
 * a small square around the adorner's view point.
 */
using System.Linq;
using Android.Graphics;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.DesignTime;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Xunit;

namespace Belrelio.Drawing.DesignTime.Tests
{
    /// <summary>
    /// The screen that the Android designer's DiagramView gives the page view: medium density, touch.
    /// </summary>
    class TouchScreen : IDrawingView
    {
        public void InvalidateView() { }
        public void StartViewManipulation(bool useAnimation) { }
        public void EndViewManipulation() { }
        public void StartContentManipulation() { }
        public void EndContentManipulation() { }
        public double Dpi => 160;
        /// <summary>
        /// At 160 dpi this gives 160 / 96 × 0.6 = 1.0, so adorners are drawn at a scale of exactly
        /// 1.
        /// </summary>
        public double AdornerScale => Dpi / 96.0 * 0.6;
        public MousePointerType PointerType => MousePointerType.Touch;
        public IHitTestContext HitTestContext => null;
    }

    public class AdornerUIProviderTests
    {
        /// <summary>
        /// A document with one rectangle, opened and selected; the container knows the engine's and the
        /// two adorner UI provider assemblies, as the Android designer's environment registers them.
        /// </summary>
        static DocumentModel OpenWithSelectedRectangle()
        {
            // The shared current service is set first and that same instance is registered, so
            // both lookups return one object.
            LocalizationService.Current = new LocalizationService();
            Container c = new Container();
            c.RegisterInstance<LocalizationService>(typeof(LocalizationService), LocalizationService.Current);
            c.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService());
            c.RegisterInstance<ToolboxService>(typeof(ToolboxService), new ToolboxService());
            // This provider is registered under the IClipboardProvider interface, not under its
            // own type.
            c.RegisterInstance<InternalClipboardProvider>(typeof(IClipboardProvider), new InternalClipboardProvider());
            // Registering each assembly lets the container resolve the adorner UI provider for
            // each adorner type.
            foreach (var asm in new[] { typeof(Automated).Assembly, typeof(IDrawingElement).Assembly, typeof(Element).Assembly,
                typeof(DocumentModel).Assembly, typeof(IAdornerUIProvider).Assembly, typeof(LinkAdornerUIProvider).Assembly })
                c.Register(asm);
            Document document = new Document();
            document.Pages.Add(new Page { PaperSize = PaperSize.A4 });
            document.Pages[0].Elements.Add(new RectangleBlock { Location = new Vector2D(100, 100), Size = new Vector2D(100, 50) });
            DocumentModel model = new DocumentModel(c, document, "");
            PageViewModel view = (PageViewModel)model.ViewModel;
            view.DrawingView = new TouchScreen();
            view.ClientSize = new Vector2D(800, 600);
            // The drawing view and client size are already set when the selection is made, and the
            // tests read their adorners from SelectionAdorner afterwards.
            model.SelectionService.Select(model.Page.Elements[0], SelectionMode.Add);
            return model;
        }

        /// <summary>
        /// A newly created Argb8888 bitmap starts fully transparent, so a pixel still at 0 was
        /// never drawn on.
        /// </summary>
        static Bitmap Draw(Adorner adorner)
        {
            Bitmap bitmap = Bitmap.CreateBitmap(800, 600, Bitmap.Config.Argb8888);
            using (Canvas canvas = new Canvas(bitmap))
                adorner.Container.Resolve<IAdornerUIProvider>(adorner).Draw(adorner, canvas);
            return bitmap;
        }

        /// <summary>
        /// The view point is truncated to whole pixels. GetPixel packs ARGB into an int with blue
        /// in the lowest byte.
        /// </summary>
        static int Pixel(Bitmap bitmap, Vector2D point)
        {
            return bitmap.GetPixel((int)point.X, (int)point.Y);
        }

        /// <summary>
        /// This is a 4 by 4 square centred on the point, standing in for a finger tap; for 100,100
        /// it spans 98,98 to 102,102.
        /// </summary>
        static Rectangle2D Tap(Vector2D point)
        {
            return new Rectangle2D(point - new Vector2D(2, 2), new Vector2D(4, 4));
        }

        [Fact]
        public void ASelectedShapeGetsItsAdornerViews()
        {
            DocumentModel model = OpenWithSelectedRectangle();
            AdornerGroup adorners = model.SelectionBehaviourService.SelectionAdorner;

            Bitmap bitmap = Draw(adorners);

            // A resize handle: a half transparent blue disc with a white rim.
            int resize = Pixel(bitmap, adorners.Adorners.OfType<ResizeAdorner>().First().ViewPoint);
            // The blue byte is full and the red byte is zero, and an alpha between 100 and 160
            // means roughly half transparent.
            Assert.Equal(0xFF, resize & 0xFF);
            Assert.Equal(0, (resize >> 16) & 0xFF);
            Assert.InRange((resize >> 24) & 0xFF, 100, 160);
            // The rotate and delete buttons: purple and red discs (sampled left of their white glyphs).
            Vector2D beside = new Vector2D(-14, 0);
            // These colours are compared exactly, 14 pixels left of each button's centre.
            Assert.Equal(unchecked((int)0xFFAF00B8), Pixel(bitmap, adorners.Adorners.OfType<RotateAdorner>().Single().ViewPoint + beside));
            Assert.Equal(unchecked((int)0xFFCC0000), Pixel(bitmap, adorners.Adorners.OfType<DeleteAdorner>().Single().ViewPoint + beside));
        }

        [Fact]
        public void TappingTheDeleteButtonDeletesTheShape()
        {
            DocumentModel model = OpenWithSelectedRectangle();
            AdornerGroup adorners = model.SelectionBehaviourService.SelectionAdorner;
            IAdornerUIProvider provider = adorners.Container.Resolve<IAdornerUIProvider>(adorners);
            DeleteAdorner delete = adorners.Adorners.OfType<DeleteAdorner>().Single();

            // The tap has to hit the delete adorner itself before the click is sent.
            Assert.Same(delete, provider.HitAdorner(adorners, Tap(delete.ViewPoint)));
            provider.Click(adorners, Tap(delete.ViewPoint));

            Assert.Empty(model.Page.Elements);
        }

        [Fact]
        public void TheTextHandleShowsOnlyWhenTheShapeHasText()
        {
            DocumentModel model = OpenWithSelectedRectangle();
            RectangleBlock shape = (RectangleBlock)model.Page.Elements[0];
            // Placement and displacement are set while the shape still has no text.
            shape.TextPlacement = TextPlacement.Middle;
            shape.TextDisplacement = new Vector2D(0, 100);
            TextBlockTextPositionAdorner handle = model.SelectionBehaviourService.SelectionAdorner.Adorners.OfType<TextBlockTextPositionAdorner>().Single();
            IAdornerUIProvider provider = handle.Container.Resolve<IAdornerUIProvider>(handle);

            // Without text, the handle's pixel stays 0 and a tap there hits nothing.
            Assert.Equal(0, Pixel(Draw(handle), handle.ViewPoint));
            Assert.Null(provider.HitAdorner(handle, Tap(handle.ViewPoint)));

            // Setting the text alone, with no reselection, makes the same handle drawn and
            // hittable.
            shape.Text = "Order received";
            Assert.NotEqual(0, Pixel(Draw(handle), handle.ViewPoint));
            Assert.Same(handle, provider.HitAdorner(handle, Tap(handle.ViewPoint)));
        }
    }
}
