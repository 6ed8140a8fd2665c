/*
 * An Avalonia control that exposes a raw SKCanvas through the RenderSkia event. Each Render call
 * records the RenderSkia drawing into an SKPicture and queues a custom draw operation. That
 * operation leases Skia's canvas and replays the picture through RenderCall. A lock guards the
 * picture so replacing it and replaying it cannot overlap. InvalidateCanvas posts InvalidateVisual
 * to the UI thread, so callers need not be on that thread.
 */
using SkiaSharp;
using System;
using Avalonia;
using Avalonia.Rendering.SceneGraph;
using Avalonia.Platform;
using Avalonia.Media;
using Avalonia.Input;
using Avalonia.Media.Immutable;
using Avalonia.Media.Imaging;
using Avalonia.Skia;
using Avalonia.Utilities;
using Avalonia.Controls;

namespace Belrelio.Drawing
{
    public class SkiaCanvas : UserControl
    {
        class RenderingLogic : ICustomDrawOperation
        {

            /// <summary>
            /// Set once in the constructor to replay the recorded picture.
            /// </summary>
            public Action<SKCanvas> RenderCall;

            public Avalonia.Rect Bounds { get; set; }

            public void Dispose()
            {

            }

            public bool Equals(ICustomDrawOperation? other)
            {
                // Reference equality, so a comparison matches only this single instance.
                return other == this;
            }

            public bool HitTest(Point p)
            {
                return false;
            }

            public void Render(ImmediateDrawingContext context)
            {
                // Without the Skia lease feature nothing is drawn.
                var leaseFeature = context.PlatformImpl.GetFeature<global::Avalonia.Skia.ISkiaSharpApiLeaseFeature>();
                if (leaseFeature != null)
                {
                    using (var lease = leaseFeature.Lease())
                    {
                        var canvas = lease.SkCanvas;
                        if (canvas != null)
                        {
                            RenderCall?.Invoke(canvas);
                        }
                    }
                }
            }
        }

        private RenderingLogic renderingLogic;
        private SKPicture picture;

        private bool drawDirect;

        private object locker = new object();
        private WriteableBitmap bitmap;

        public event Action<SKCanvas> RenderSkia;

        public SkiaCanvas()
        {
            renderingLogic = new RenderingLogic();
            renderingLogic.RenderCall += (SKCanvas canvas) =>
            {
                DrawFromPicture(canvas);
            };
        }

        private void SkiaCanvas_Initialized(object? sender, EventArgs e)
        {

        }

        public override void Render(Avalonia.Media.DrawingContext context)
        {
            renderingLogic.Bounds = new Avalonia.Rect(0, 0, Bounds.Width, Bounds.Height);
            // Records first, so the operation queued next replays the drawing for the current
            // bounds.
            DrawPicture();
            context.Custom(renderingLogic);
        }

        private void DrawFromPicture(SKCanvas canvas)
        {
            if (drawDirect)
            {
                DrawDirect(canvas);
            }
            else
            {
                lock (locker)
                {
                    if (picture != null)
                        canvas.DrawPicture(picture);

                }
            }
        }

        private void DrawDirect(SKCanvas canvas)
        {
                RenderSkia?.Invoke ( canvas );
        }

        private void DrawPicture()
        {
            if (!drawDirect)
            {
                using (var recorder = new SKPictureRecorder())
                {

                    // The recording area matches the control's current size, with its origin at
                    // 0,0.
                    using (var canvas = recorder.BeginRecording(new SKRect(0, 0, (float)Bounds.Width, (float)Bounds.Height)))
                    {
                        DrawDirect(canvas);

                        var nextPicture = recorder.EndRecording();
                        // The old picture is disposed inside the same lock as the replay, so a
                        // replay never uses a disposed picture.
                        lock (locker)
                        {
                            var prevPicture = picture;
                            picture = nextPicture;

                            prevPicture?.Dispose();
                        }
                    }
                }
            }
        }

        private void RenderWithBitmap(DrawingContext drawingContext)
        {
            var info = new SKImageInfo((int)Bounds.Width, (int)Bounds.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);

            if (bitmap == null || info.Width != bitmap.PixelSize.Width || info.Height != bitmap.PixelSize.Height)
            {
                bitmap = new WriteableBitmap(new PixelSize(info.Width, info.Height), new Avalonia.Vector(96, 96));
            }

            using (var frameBuffer = bitmap.Lock())
            {
                var imageInfo = new SKImageInfo(frameBuffer.Size.Width, frameBuffer.Size.Height, frameBuffer.Format.ToSkColorType());

                var surface = SKSurface.Create(info, frameBuffer.Address, frameBuffer.RowBytes);

                DrawDirect(surface.Canvas);
            }

            drawingContext.DrawImage(bitmap, new Rect(0, 0, Bounds.Width, Bounds.Height));
        }

        public void InvalidateCanvas()
        {
            // Runs asynchronously at Default priority, so the repaint happens after the caller
            // returns.
            Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(InvalidateVisual, Avalonia.Threading.DispatcherPriority.Default);
        }
    }
}
