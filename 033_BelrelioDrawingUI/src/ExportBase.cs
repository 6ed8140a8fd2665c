/*
 * Defines what each exporter subclass supplies: synchronous and asynchronous export of one page to
 * a stream, a format name and a file extension. Also provides a shared helper that renders a page
 * into a bitmap.
 */
using System;
using System.Collections.Generic;
using Belrelio.Diagrams;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Belrelio.Drawing;
using Belrelio.Drawing.Core;
using System.IO;
using System.Windows.Media;
using Belrelio.Drawing.Connections;
using Belrelio.Framework.Services;
using System.Windows.Controls.Primitives;


namespace Belrelio.Drawing.UI
{
    public abstract class ExportBase
    {
        public abstract IOperationResult<VoidResult> ExportAsync(Document document, Page page, Stream stream, bool showWatermark);

        public abstract void Export(Document document, Page page, Stream stream, bool showWatermark);

        public abstract String GetFormatName();

        public abstract String GetDefaultExtension();

        public static WriteableBitmap GetImage(Page page, Double scale, bool showWatermark, bool transparentBackground)
        {
            var source = new Canvas() { Width = page.Size.X, Height = page.Size.Y };

            // The scene builder creates the visual tree for the page. Automatic invalidation is
            // off, and the scene is built once by the explicit Update call below.
            var builder = new SilverlightSceneBuilder(page) { IsInvalidationEnabled = false };
            var root = builder.RootCanvas;
            source.Children.Add(root);

            if (showWatermark)
            {
                Watermark watermark = new Watermark();
                source.Children.Add(watermark);
                
                // Anchors the watermark in the bottom-right corner of the page area.
                Canvas.SetLeft(watermark, source.Width - watermark.Width);
                Canvas.SetTop(watermark, source.Height - watermark.Height);
            }

            var grid = new Grid();
            grid.Children.Add(source);

            // Hosting the content in an open Popup puts it in the visual tree so layout can run
            // before rendering; the popup is closed and the source detached once the bitmap is
            // done.
            var popup = new Popup();
            popup.Child = grid;
            popup.IsOpen = true;

            builder.Update();

            //Otherwise the bitmap will be incorrect
            source.UpdateLayout();

            var size = page.Size;

            // Pixel size is the page size times scale, truncated: an 800 by 600 page at scale 1.5
            // gives 1200 by 900.
            WriteableBitmap bitmap = new WriteableBitmap((Int32)(size.X * scale), (Int32)(size.Y * scale));
            // For an opaque result a white rectangle is drawn first, so the page renders over
            // white instead of transparent pixels.
            if (!transparentBackground)
            {
                var backgroundRect = new System.Windows.Shapes.Rectangle() { Width = bitmap.PixelWidth, Height = bitmap.PixelHeight, Fill = new SolidColorBrush(Colors.White) };
                bitmap.Render(backgroundRect, null);
            }
            bitmap.Invalidate();
            bitmap.Render(source, new ScaleTransform() { CenterX = 0, CenterY = 0, ScaleX = scale, ScaleY = scale });
            bitmap.Invalidate();

            popup.IsOpen = false;
            grid.Children.Remove(source);

            return bitmap;
        }
    }
}
