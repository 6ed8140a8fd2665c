/*
 * Drag operation for path point editing. It draws a lasso rectangle in view coordinates and, on
 * release, selects the points of the currently selected path shapes that fall inside it. A click
 * without a drag instead selects the path shape under the pointer. endPos follows the pointer from
 * press to release and, with StartPoint, defines the rectangle used by both OnEndOperation and
 * DrawOverlay.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public class SelectPathPointLassoOperation : PathShapeOperationBase
    {
        public SelectPathPointLassoOperation(IContainer container)
            : base(container)
        {
        }

        private Vector2D endPos;

        protected override void OnStartOperation(MouseData data)
        {
            // Starting at StartPoint gives an empty rectangle until the pointer moves.
            endPos = StartPoint;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            endPos = data.Position;
        }

        protected override void OnEndOperation(MouseData data)
        {
            // The drag vector is negative when dragging up or left, so the rectangle is passed
            // through GetPositiveRectangle before conversion to model space.
            Rectangle2D modelRect = ViewModel.ToModel(new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle());
            List<IPathShapePoint> points = new List<IPathShapePoint>();

            foreach (var item in SelectionService.Selection)
            {
                var pathShape = item as IPathShape;
                if (pathShape != null)
                {
                    foreach (var figure in pathShape.Figures)
                    {
                        foreach (var point in figure.Points)
                        {
                            // Each point position goes through its shape's ToExternalPoint before
                            // the containment test in model space.
                            if (modelRect.Contains(point.Figure.Shape.ToExternalPoint(point.Position)))
                            {
                                points.Add(point);
                            }
                        }
                    }
                }
            }

            // An empty lasso leaves the point selection unchanged. Shift or SelectMany sets the
            // many flag passed to SelectPoints.
            if (points.Count > 0)
            {
                bool many = data.ShiftPressed || PathShapeService.SelectMany;
                PathShapeService.SelectPoints(points, many);
            }
        }

        protected override void OnClick(MouseData data)
        {
            IDrawingElement modelItem = ViewModel.HitTest(ViewModel.ToModel(data.Position));
            // The hit element is walked outward first, and only a path shape found that way is
            // selected. Shift or SelectMany toggles it; otherwise it replaces the selection.
            modelItem = DrawingTreeUtilities.Outward(modelItem);

            if (modelItem is IPathShape)
            {
                if (data.ShiftPressed || PathShapeService.SelectMany)
                {
                    SelectionService.Select(modelItem, SelectionMode.Xor);
                }
                else
                {
                    SelectionService.Select(modelItem, SelectionMode.Replace);
                }
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // Markers and the lasso are drawn only once the pointer has moved. Each point gets an
            // X of two diagonals reaching 10 view units each way, red when selected and blue
            // otherwise.
            if (IsMoved)
            {
                int length = 10;

                foreach (var item in SelectionService.Selection)
                {
                    var pathShape = item as IPathShape;
                    if (pathShape != null)
                    {
                        foreach (var figure in pathShape.Figures)
                        {
                            foreach (var point in figure.Points)
                            {
                                Vector2D center = ViewModel.ToView(pathShape.ToExternalPoint(point.Position));
                                Pen pen = Pen.Blue;
                                if (PathShapeService.SelectedPoints.Contains(point))
                                {
                                    pen = Pen.Red;
                                }
                                context.DrawLine(center - new Vector2D(length, length), center + new Vector2D(length, length), pen);
                                context.DrawLine(center - new Vector2D(length, -length), center + new Vector2D(length, -length), pen);
                            }
                        }
                    }
                }

                AdornerPainter.DrawLasso(new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle(), context);
            }
        }
    }
}
