/*
 * Renders one diagram page to a bitmap through WPF and hands it to an encoder chosen by a
 * subclass. Export wraps the scene builder's canvas in a page-sized canvas, optionally over a
 * white rectangle, and forces layout. It then paints the canvas through a VisualBrush into a
 * RenderTargetBitmap sized by Scale and resolved at DpiX and DpiY. Encode writes the bitmap using
 * the encoder from GetBitmapEncoder, and a subclass may override either step.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Belrelio.Export
{
    /// <summary>
    /// Экспорт рисунка в формат Image
    /// </summary>
    public abstract class ImageExportBase : ExportBase
    {
        private const int DefaultDpi = 96;
        private const bool DefaultTransparentBackground = false;
        /// <summary>
        /// False by default, so a white background is drawn unless this is set.
        /// </summary>
        private bool transparentBackground;


        private int dpiX = DefaultDpi;
        private int dpiY = DefaultDpi;

        /// <summary>
        /// Multiplies the page size to give the pixel size of the bitmap.
        /// </summary>
        private double scale = 1.0;

        public abstract BitmapEncoder GetBitmapEncoder();

        public bool TransparentBackground
        {
            get
            {
                return transparentBackground;
            }
            set
            {
                transparentBackground = value;
            }
        }

        public int DpiX
        {
            get
            {
                return dpiX;
            }
            set
            {
                dpiX = value;
            }
        }

        public int DpiY
        {
            get
            {
                return dpiY;
            }
            set
            {
                dpiY = value;
            }
        }

        public double Scale
        {
            get
            {
                return scale;
            }

            set
            {
                scale = value;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="page">Страница</param>
        /// <param name="stream">Поток для вывода</param>
        public override void Export(Document document, Belrelio.Diagrams.Page page, Stream stream)
        {
            double hight = page.Size.Y;
            double width = page.Size.X;

            // The pixel size is truncated to int when the bitmap is created; for example, an
            // 800.6-wide page at Scale 1 yields 800 pixels.
            var outputHight = hight * Scale;
            var outputWidth = width * Scale;

            var builder = new XamlSceneBuilder(page);
            builder.IsInvalidationEnabled = false;

            Canvas rootCanvas = builder.RootCanvas;

            Canvas canvas = new Canvas()
            {
                Width = width,
                Height = hight
            };

            // Because it is added first, the rectangle lies beneath the diagram canvas, since
            // later Canvas children draw on top.
            if (!TransparentBackground)
            {
                var rect = new Rectangle()
                {
                    Width = page.Size.X,
                    Height = page.Size.Y,
                    Fill = new SolidColorBrush(System.Windows.Media.Colors.White)
                };

                canvas.Children.Add(rect);
            }

            canvas.Children.Add(rootCanvas);

            builder.Update();

            //Важные операции
            // Не смотреть на то что свойства уже выставлены(Измерения для визуализации)

            canvas.UpdateLayout();
            // The canvas is not hosted in a window, so layout is run by hand to give the elements
            // their final positions before the brush captures them.
            canvas.Measure(page.Size.AsSize());
            canvas.Arrange(new Rect(0, 0, width, hight));

            //Рендеринг

            var renderTargetBitmap = new RenderTargetBitmap((int)outputWidth, (int)outputHight, DpiX, DpiY, PixelFormats.Pbgra32);

            VisualBrush visualBrush = new VisualBrush(canvas);

            var drawingVisual = new DrawingVisual();

            using (var drawingContext = drawingVisual.RenderOpen())
            {
                // Scaling the drawing by Scale, corrected for the bitmap DPI, makes the page fill the enlarged bitmap exactly.
                drawingContext.PushTransform(new ScaleTransform(Scale * DefaultDpi / DpiX, Scale * DefaultDpi / DpiY));
                // Take an 800×600 page with Scale 2 and DpiX and DpiY at 192. This gives a
                // 1600×1200 bitmap and a transform of 2·96/192 = 1. At 192 DPI one unit covers two
                // pixels, so the 800-unit page fills 1600 pixels. At 96 DPI the transform would be
                // 2 instead.
                drawingContext.DrawRectangle(visualBrush, null, new Rect(new Point(0, 0), new Point(width, hight)));
            }

            renderTargetBitmap.Render(drawingVisual);

            // Encode is virtual, so a subclass can bypass GetBitmapEncoder entirely.
            Encode(stream, renderTargetBitmap);
        }

        /// <summary>
        /// Оформляет и записывает в поток дату
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="renderTargetBitmap"></param>
        protected virtual void Encode(Stream stream, RenderTargetBitmap renderTargetBitmap)
        {
            // A new encoder is created on each call and holds a single frame.
            BitmapEncoder bitmapEncoder = GetBitmapEncoder();
            bitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            bitmapEncoder.Save(stream);
        }
    }
}
