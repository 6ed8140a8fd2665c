/*
 * Outside adorner that, when clicked, opens a popup of the element's smart tags instead of
 * starting an operation.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SmartTagAdorner : OutsideAdorner
    {
        public SmartTagAdorner(IContainer container, IDrawingElement element, bool atBoundingBox = true, IMoveBehaviour moveBehaviour = null)
            : base(container, element, new Vector2D(1, -1), atBoundingBox, moveBehaviour)
        {
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 57, 125, 212);
        }

        protected override OperationHandle CreateOperation()
        {
            // No operation is provided; the adorner acts only through OnClick.
            return null; 
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            // Passes 1 to DrawMenuIcon for mouse pointers and 2 for any other pointer type.
            AdornerPainter.DrawMenuIcon(context, center, r / 2, PointerType == MousePointerType.Mouse ? 1 : 2, Pen.White);
        }

        protected override void OnClick(MouseData data)
        {
            // Gathers items from the element's ISmartTagsProvider into a new list, then asks the
            // container's ISmartTagExecutor to show them at ViewPoint.
            List<SmartTagItem> list = new List<SmartTagItem>();
            Container.Resolve<ISmartTagsProvider>(Element).GetSmartTags(list);
            Container.Resolve<ISmartTagExecutor>().ShowSmartTagsPopup(list, ViewPoint);
        }
    }
}
