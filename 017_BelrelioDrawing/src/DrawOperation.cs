/*
 * Collects pointer positions during a freehand stroke. On release it passes them to
 * HandDrawRecognizer and applies the result through IApplyRecognizedService. While drawing,
 * DrawOverlay previews either the raw polyline or, when recognition is disabled, a smoothed
 * spline. A new point list starts at each pointer-down.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using Belrelio.Drawing.HandDraw;

namespace Belrelio.Drawing
{
    public class DrawOperation : OperationHandle
    {
        private bool autoClose;
        private bool disableRecognition;
        private double smoothness;

        private List<Vector2D> points;

        private IApplyRecognizedService RecognizeService;

        /// <summary>
        /// smoothness feeds both the preview tolerance and RecognizeService.Apply. By default
        /// recognition and auto-close are both on.
        /// </summary>
        public DrawOperation(IContainer container, bool disableRecognition = false, bool autoClose = true,
            double smoothness = 0.5) : base(container)
        {
            this.RecognizeService = this.Container.Resolve<IApplyRecognizedService>();
            this.disableRecognition = disableRecognition;
            this.autoClose = autoClose;
            this.smoothness = smoothness;
        }

        protected override void OnPointerDown(MouseData data)
        {
            this.points = new List<Vector2D>();
            this.points.Add(data.Position);
        }

        protected override void OnPointerMove(MouseData data)
        {
            this.points.Add(data.Position);
        }

        protected override void OnPointerUp(MouseData data)
        {
            // A press without movement, or a stroke of only one point, produces no shape.
            if (this.IsMoved && this.points.Count > 1)
            {
                // One millimetre converted to pixels, divided by the zoom scale and multiplied by
                // Dpi/96. At zoom scale 2 and 96 dpi this is half a millimetre's pixel count.
                var handDrawTolerance = MeasureUnit.ConvertTo(
                   MeasureUnit.Millimeter,
                   MeasureUnit.Pixel, 1.0) / this.ViewModel.Zoom.Scale * this.ViewModel.DrawingView.Dpi / 96;
                var shape = HandDrawRecognizer.Recognize(this.points, this.disableRecognition, this.autoClose, handDrawTolerance);                
                this.RecognizeService.Apply(shape, this.disableRecognition, this.smoothness);
            }
        }
        public override void DrawOverlay(IDrawingContext context)
        {
            // Nothing is drawn until the stroke has more than three points.
            if (this.points.Count > 3)
            {
                if (this.disableRecognition)
                {
                    var points = this.points;
                    // The preview first reduces the points with Douglas-Peucker, at a tolerance
                    // derived from smoothness and Dpi/96. It then draws spline cross points
                    // through the points that remain.
                    var tolerance = MeasureUnit.ConvertTo(
                        MeasureUnit.Millimeter,
                        MeasureUnit.Pixel, DrawingUtilities.GetToleranceK(this.smoothness)) * this.ViewModel.DrawingView.Dpi / 96;
                    var cloud = DrawingUtilities.BuildSplineCrossPoints(DrawingUtilities.DouglasPeuckerReduction(points, tolerance).ToArray(), 1);
                    context.DrawGeometry(cloud, null, Pen.Black);
                }
                else
                {
                    context.DrawPolyline(this.points, Pen.Black);
                }
            }
        }
    }
}
