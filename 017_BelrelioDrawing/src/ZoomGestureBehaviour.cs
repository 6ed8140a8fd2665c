/*
 * Zooms the view with a pinch. The scale is accumulated from its value at the start and snapped to
 * the display scale for 1.0 when within 0.05 of it. It is flagged as a whole-page proposal when
 * within 0.02 of the whole-page scale. A hint adorner shows the proposal during the gesture, and a
 * whole-page proposal still in place at the end switches the zoom mode to WholePage.
 */
using Belrelio.Drawing.DesignTime.Adorners;
using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Behavior for the zoom gesture
    /// </summary>
    public class ZoomGestureBehaviour : GestureBehaviour
    {
        private double zoomFactor;
        private ZoomMode proposedZoomMode;
        private ZoomHintAdorner zoomAdorner;
        
        public ZoomGestureBehaviour(Tool tool)
            : base(tool)
        {
        }

        public override void StartGesture(GestureType type)
        {
            zoomFactor = this.ViewModel.Zoom.Scale;
            proposedZoomMode = ZoomMode.Scale;
            this.ViewModel.StartViewManipulation(false);

            zoomAdorner = new ZoomHintAdorner(Tool.Container);
            this.ViewModel.HighlightAdornerGroup.Adorners.Add(zoomAdorner);
        }

        public override void GestureDelta(GestureData data)
        {
            // Deltas multiply; for example, a start scale of 1.0 and deltas 1.1 then 1.1 give
            // 1.21. The unsnapped value is kept so that later deltas can leave the snap range.
            this.zoomFactor = data.ScaleDelta * this.zoomFactor;

            double zoom = this.zoomFactor;

            this.proposedZoomMode = ZoomMode.Scale;

            double one = this.ViewModel.FromDisplayZoomScale(1.0);
            if (Math.Abs(zoom - one) < 0.05)
            {
                zoom = one;
            }
            else if (Math.Abs(zoom - (this.ViewModel as ElementDrawingViewModel).GetEffectiveZoom(new Zoom(ZoomMode.WholePage)).Scale) < 0.02)
            {
                this.proposedZoomMode = ZoomMode.WholePage;
            }

            this.zoomAdorner.ProposedZoomMode = this.proposedZoomMode;
            this.ViewModel.ChangeZoomAndPan(data.Position, zoom, data.TranslationDelta);
        }

        public override void EndGesture()
        {
            if(this.proposedZoomMode == ZoomMode.WholePage)
            {
                this.ViewModel.Zoom = new Zoom(ZoomMode.WholePage);
            }

            this.ViewModel.HighlightAdornerGroup.Adorners.Remove(zoomAdorner);
            zoomAdorner = null;

            this.ViewModel.EndViewManipulation();
        }
    }
}
