/*
 * Selects by stroking: each pointer move hit-tests the model point under the pointer, maps the hit
 * through DrawingTreeUtilities.Outward and collects the result once in a set. The stroke is drawn
 * as a dashed blue open path, rebuilt lazily from the points. Release replaces the selection with
 * the collected elements, or toggles them when Shift is held or selectMany is set.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SelectPathOperation : OperationHandle
    {
        bool selectMany;
        HashSet<IDrawingElement> toSelect;
        List<Vector2D> points;
        DrawingPathGeometry geometry;

        Pen pen = new Pen(new SolidFill(Color.FromArgb(255, 0, 0, 255)), 1, LinePattern.Dash);

        public SelectPathOperation(IContainer container, bool selectMany) : base(container)
        {
            this.selectMany = selectMany;
        }
        protected override void OnStartOperation(MouseData data)
        {
            // A fresh set and point list are made for each drag; both stay null before the first
            // start, which DrawOverlay checks for points.
            toSelect = new HashSet<IDrawingElement>();
            points = new List<Vector2D>();
        }
        protected override void OnProceedOperation(MouseData data)
        {
            points.Add(data.Position);

            var hit = ViewModel.HitTest(ViewModel.ToModel(data.Position));
            var pc = DrawingTreeUtilities.Outward(hit);
            // Misses, where Outward gives null, are skipped.
            if (pc != null && !toSelect.Contains(pc))
            {
                toSelect.Add(pc);
            }
            // Clears the cached geometry so the next DrawOverlay rebuilds it including the new
            // point.
            geometry = null;
        }

        protected override void OnEndOperation(MouseData data)
        {
            if (data.ShiftPressed || selectMany)
            {
                SelectionService.SelectMany(toSelect, SelectionMode.Xor);
            }
            else
            {
                SelectionService.SelectMany(toSelect, SelectionMode.Replace);
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The stroke is drawn only once there are at least three points.
            if (points != null && points.Count > 2)
            {
                if (geometry == null)
                {
                    geometry = new DrawingPathGeometry(points[0], false, false);
                    for (int i = 1; i < points.Count; i++)
                    {
                        geometry.AddLine(points[i]);
                    }
                }

                context.DrawGeometry(geometry, null, pen);
            }
        }
    }
}
