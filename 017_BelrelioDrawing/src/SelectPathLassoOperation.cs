/*
 * Freehand lasso selection: pointer positions are collected in view coordinates and joined into a
 * path whose fill is hit-tested. An element is selected only when all four corners of its bounding
 * box, mapped to view coordinates, hit inside that fill, so partly covered elements are left out.
 * Visibility and lock state are not checked here. Release replaces the selection, or toggles it
 * when Shift is held or selectMany is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public class SelectPathLassoOperation : OperationHandle
    {
        private readonly List<Vector2D> points = new List<Vector2D>();
        private readonly List<IDrawingElement> selection = new List<IDrawingElement>();
        private readonly bool selectMany;
        private readonly bool holding;
        readonly bool intersectMode;
        readonly bool showHighlight;

        public SelectPathLassoOperation(IContainer container, bool selectMany, bool holding, bool showHighlight = true) : base(container)
        {
            this.selectMany = selectMany;
            this.holding = holding;
            this.showHighlight = showHighlight;
        }
        protected override void OnStartOperation(MouseData data)
        {
            // The path always starts at the press position, so points[0] exists for
            // CreateSelectionGeometry.
            points.Clear();
            points.Add(data.Position);
        }
        protected override void OnProceedOperation(MouseData data)
        {
            points.Add(data.Position);
            // Rebuilding the path and testing every element happens on each move only when
            // highlighting is on.
            if (showHighlight)
                UpdateSelection(data);
        }

        private void UpdateSelection(MouseData data)
        {
            selection.Clear();

            var g = CreateSelectionGeometry();

            var hitTest = Container.Resolve<IDrawingProcessor>();

            foreach (var item in ViewModel.GetElementsOnSurface(data.CtrlPressed))
            {
                var viewBounds = ViewModel.ToView(item.GetBoundingBox());

                // An element whose box crosses the path edge fails at least one corner. A concave
                // path can hold all four corners while cutting through the box, and such an
                // element still counts.
                var hit = hitTest.HitTestFill(g, viewBounds.BottomLeft) && hitTest.HitTestFill(g, viewBounds.BottomRight) && hitTest.HitTestFill(g, viewBounds.TopLeft) && hitTest.HitTestFill(g, viewBounds.TopRight);

                if (hit)
                {
                    selection.Add(item);
                }
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            // Recomputed here so the result reflects the final path even when highlighting was
            // off.
            UpdateSelection(data);

            if (data.ShiftPressed || selectMany)
            {
                SelectionService.SelectMany(selection, SelectionMode.Xor);
            }
            else
            {
                SelectionService.SelectMany(selection, SelectionMode.Replace);
            }
        }

        protected override void OnClick(MouseData data)
        {
            if (holding)
            {
                // A click while holding opens the smart tag popup at the pointer with an empty
                // item list.
                var srv = Container.Resolve<ISmartTagExecutor>();
                var list = new List<SmartTagItem>();
                srv.ShowSmartTagsPopup(list, data.Position);
            }
        }

        protected override void OnPointerUp(MouseData data)
        {

        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (holding)
            {
                var d = 60 * ViewModel.DrawingView.AdornerScale;
                context.DrawEllipse(CurrentPoint - new Vector2D(d), new Vector2D(d * 2), new SolidFill(Color.FromArgb(90, 200, 200, 200)));

            }
            if (IsMoved)
            {
                if (showHighlight)
                    AdornerPainter.DrawSelectionHighlight(context, selection, ViewModel);

                // The path is rebuilt from the collected points on each draw.
                AdornerPainter.DrawLasso(CreateSelectionGeometry(), context);
            }
        }

        /// <summary>
        /// Builds a path from the first collected point with a line to each later one in order; it
        /// needs at least one point.
        /// </summary>
        DrawingPathGeometry CreateSelectionGeometry()
        {
            var g = new DrawingPathGeometry(points[0], true, true);
            for (int i = 1; i < points.Count; i++)
                g.AddLine(points[i]);
            return g;
        }

    }
}
