/*
 * Zooms by dragging a rectangle from StartPoint to the pointer; at release the rectangle is
 * converted to model space and zoomed to. A click zooms in by 1.5 around the pointer, so a scale
 * of 2 becomes 3.
 */
namespace Belrelio.Drawing;

public class ZoomLassoOperation(IContainer container) : OperationHandle(container)
{
    private Vector2D endPos;

    /// <summary>
    /// endPos − StartPoint is negative on an axis when the drag goes up or left;
    /// GetPositiveRectangle is applied to the result.
    /// </summary>
    protected Rectangle2D LassoBounds => new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle();

    protected override void OnStartOperation(MouseData data)
    {
        endPos = StartPoint;
    }

    protected override void OnProceedOperation(MouseData data)
    {
        endPos = data.Position;
    }

    protected override void OnEndOperation(MouseData data)
    {
        ViewModel.StartViewManipulation(true);
        ViewModel.ZoomToRegion(ViewModel.ToModel(LassoBounds));
        ViewModel.EndViewManipulation();
    }

    protected override void OnClick(MouseData data)
    {
        ViewModel.StartViewManipulation(true);
        ViewModel.ChangeZoom(data.Position, ViewModel.Zoom!.Scale * 1.5);
        ViewModel.EndViewManipulation();
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        if (IsMoved)
        {
            AdornerPainter.DrawLasso(LassoBounds, context);
        }
    }
}
