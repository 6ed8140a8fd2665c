/*
 * Lasso selection of control points. A drag tracks a rectangle from StartPoint to the latest mouse
 * position. On release, the selected path shapes' points that fall inside it are selected. A click
 * without dragging instead hit-tests a shape and selects or toggles it. While dragging, a cross is
 * drawn at every control point of the selected path shapes, along with the rectangle itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Provides process handler for control point selection process.
    /// </summary>
    public class SelectPathPointLassoOperation : PathShapeOperationBase
    {
        public SelectPathPointLassoOperation(IContainer container) : base(container) { }

        /// <summary>
        /// Starting at StartPoint means a release with no move yields a zero-size rectangle.
        /// </summary>
        protected override void OnStartOperation(MouseData data)
        {
            endPos = StartPoint;
        }

        /// <summary>
        /// End pos of rectangle.
        /// </summary>
        private Vector2D endPos;

        protected override void OnProceedOperation(MouseData data)
        {
            endPos = data.Position;
        }

        protected override void OnEndOperation(MouseData data)
        {
            // The rectangle is normalised in view coordinates and then converted to the model.
            // Example: start (100,100), end (40,60) gives size (−60,−40), normalised to origin
            // (40,60) with size 60×40. Points are tested in their shape's external coordinates to
            // match.
            var rect = ViewModel.ToModel(
                new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle()
                );
            var selectedPoints = new List<IPathShapePoint>();
            foreach (var obj in SelectionService.Selection)
            {
                var shape = obj as IPathShape;
                if (shape != null)
                {
                    foreach (var figure in shape.Figures)
                    {
                        foreach (var point in figure.Points)
                        {
                            if (rect.Contains(point.Figure.Shape.ToExternalPoint(point.Position)))
                            {
                                selectedPoints.Add(point);
                            }
                        }
                    }
                }
            }

            // An empty lasso changes nothing, even without Shift, so the existing point selection
            // is not cleared.
            if (selectedPoints.Count > 0)
            {
                // Shift and the SelectMany flag both switch to toggling points in and out of the
                // selection.
                var selectMany = data.ShiftPressed || PathShapeService.SelectMany;
                PathShapeService.SelectPoints(selectedPoints, selectMany);
            }
        }

        protected override void OnClick(MouseData data)
        {            
            // Clicks that hit anything other than an IPathShape leave the selection as it is.
            var op = ViewModel.HitTest(ViewModel.ToModel(data.Position)).Outward();
            if (op is IPathShape)
            {
                if (data.ShiftPressed || PathShapeService.SelectMany)
                {
                    // Xor toggles the clicked shape; Replace makes it the only selected shape.
                    SelectionService.Select(op, SelectionMode.Xor);                    
                }
                else
                {
                    SelectionService.Select(op, SelectionMode.Replace);
                }
            }            
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // Drawn only after the mouse has moved. Crosses with a half-size of 10 view units sit
            // at each point's view position, red when the point is selected and blue otherwise.
            // The lasso itself uses raw view coordinates.
            if (IsMoved)
            {
                // Draws control points.
                var size = 10;
                foreach (var obj in SelectionService.Selection)
                {
                    var shape = obj as IPathShape;
                    if (shape != null)
                    {
                        foreach (var figure in shape.Figures)
                        {
                            foreach (var point in figure.Points)
                            {
                                var center = ViewModel.ToView(shape.ToExternalPoint(point.Position));
                                var pen = Pen.Blue;
                                if (PathShapeService.SelectedPoints.Contains(point))
                                {
                                    pen = Pen.Red;
                                }
                                context.DrawLine(center - new Vector2D(size, size), center + new Vector2D(size, size), pen);
                                context.DrawLine(center - new Vector2D(size, -size), center + new Vector2D(size, -size), pen);
                            }
                        }
                    }
                }

                // Draws lasso.
                AdornerPainter.DrawLasso(new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle(), context);
            }
        }
    }    
}
