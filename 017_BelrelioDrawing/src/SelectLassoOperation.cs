/*
 * Rectangle selection: the drag from StartPoint to the pointer is normalized, mapped to model
 * space, and tested against each element on the surface. An element must lie fully inside the
 * rectangle, or only overlap it in intersect mode, and must be actually visible and not locked. On
 * release the result replaces the selection, or toggles it when Shift is held or selectMany is
 * set. With showHighlight on, the candidates are recomputed on every move so they can be drawn.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SelectLassoOperation : OperationHandle
    {
        private Vector2D endPos;
        private readonly List<IDrawingElement> selection = new List<IDrawingElement>();

        private readonly bool selectMany;
        private readonly bool holding;
        readonly bool intersectMode;
        readonly bool showHighlight;

        public SelectLassoOperation(IContainer container, bool selectMany, bool holding, bool intersectMode=false, bool showHighlight=false) : base(container)
        {
            this.selectMany = selectMany;
            this.holding = holding;
            this.intersectMode = intersectMode;
            this.showHighlight = showHighlight;
        }
        protected override void OnStartOperation(MouseData data)
        {
            // Starts with a zero-size rectangle so an overlay drawn before the first move has a
            // defined extent.
            endPos = StartPoint;
        }
        protected override void OnProceedOperation(MouseData data)
        {
            endPos = data.Position;
            if (showHighlight)
                UpdateSelection(data);
        }

        private void UpdateSelection(MouseData data)
        {
            // The offset to endPos is negative when dragging up or left, so the rectangle goes
            // through GetPositiveRectangle before it is mapped to model coordinates.
            var modelBounds = ViewModel.ToModel(new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle());

            selection.Clear();
            // The Ctrl state is passed to GetElementsOnSurface, so it can change which elements
            // are candidates.
            foreach (var item in ViewModel.GetElementsOnSurface(data.CtrlPressed))
            {
                var bounds = item.GetBoundingBox();
                if (
                    (!intersectMode && modelBounds.Contains(bounds)) ||
                    (intersectMode && modelBounds.IntersectsWith(bounds)))
                {
                    if (DrawingTreeUtilities.IsActualVisible(item) && !DrawingTreeUtilities.IsActualLocked(item))
                        selection.Add(item);
                }
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            // Recomputed here so the result is current even when showHighlight is off.
            UpdateSelection(data);

            if (data.ShiftPressed || selectMany)
            {
                // Xor toggles each element found, so a second lasso over the same elements
                // deselects them.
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
                // A translucent circle with a radius of 60 adorner-scaled units around the pointer
                // marks the hold.
                var d = 60 * ViewModel.DrawingView.AdornerScale;
                context.DrawEllipse(CurrentPoint-new Vector2D(d), new Vector2D(d*2), new SolidFill(Color.FromArgb(90, 200, 200, 200)), null);
                
            }
            if (IsMoved)
            {
                if (showHighlight)
                    AdornerPainter.DrawSelectionHighlight(context, selection, ViewModel);

                AdornerPainter.DrawLasso(new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle(),context);                
            }
        }

    }
}
