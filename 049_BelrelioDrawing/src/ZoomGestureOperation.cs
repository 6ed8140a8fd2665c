/*
 * Pinch-zooms the view. Each gesture step multiplies the running scale by ScaleDelta and pans by
 * TranslationDelta. The scale snaps to display scale 1, and the whole-page fit is offered when the
 * scale comes close to it. The offer is taken only when the gesture ends.
 */
using System;

namespace Belrelio.Drawing;

public class ZoomGestureOperation(IContainer container) : GestureOperation(container)
{
    private double zoomFactor;
    private ZoomMode proposedZoomMode;

    public override void StartGesture(GestureType type)
    {
        zoomFactor = ViewModel.Zoom!.Scale;
        proposedZoomMode = ZoomMode.Scale;
        ViewModel.StartViewManipulation(false);
    }

    public override void GestureDelta(GestureData data)
    {
        zoomFactor = data.ScaleDelta * zoomFactor;
        // zoomFactor keeps the unsnapped value, so a pinch can leave a snap. If
        // FromDisplayZoomScale(1) gives 1.0, a running value of 1.03 shows as 1.0, but 1.06 shows
        // as is.
        var finalZoom = zoomFactor;

        proposedZoomMode = ZoomMode.Scale;
        var excellentZoom = ViewModel.FromDisplayZoomScale(1);

        if (Math.Abs(finalZoom - excellentZoom) < 0.05)
        {
            finalZoom = excellentZoom;
        }
        else if (Math.Abs(finalZoom - ViewModel.GetEffectiveZoom(new Zoom(ZoomMode.WholePage))!.Scale) < 0.02)
        {
            proposedZoomMode = ZoomMode.WholePage;
        }


        ViewModel.ChangeZoomAndPan(data.Position, finalZoom, data.TranslationDelta);
    }

    public override void EndGesture()
    {
        if (proposedZoomMode == ZoomMode.WholePage)
        {
            ViewModel.Zoom = new Zoom(ZoomMode.WholePage);
        }
        ViewModel.EndViewManipulation();
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        AdornerPainter.DrawZoom(ViewModel!, proposedZoomMode, context);
    }
}
