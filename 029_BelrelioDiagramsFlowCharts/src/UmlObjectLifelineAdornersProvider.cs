/*
 * Adds a draggable handle at the lifeline's line end; it is shown by converting LineEnd to
 * external coordinates and, when dragged, converted back to set the line length below the head.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Implementation of AdornersProvider for UmlObjectLifeline.
    /// </summary>
    [Drawing.AdornersProvider(typeof(UmlObjectLifeline))]
    public class UmlObjectLifelineAdornersProvider : Drawing.AdornersProvider<UmlObjectLifeline>
    {
        public override void GetAdorners(UmlObjectLifeline element, System.Collections.Generic.IList<Drawing.Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetLineControlPoint, SetLineControlPoint,
                "Location,Size,Rotation,LineLength");
        }

        /// <summary>
        /// Gets the line control point.
        /// </summary>
        public Vector2D GetLineControlPoint(UmlObjectLifeline element)
        {
            return element.ToExternalCoords(element.LineEnd);
        }

        public void SetLineControlPoint(UmlObjectLifeline element, Vector2D value)
        {
            // Length is the handle's internal Y minus the head height; e.g. internal Y 250 with
            // Size.Y 50 gives 200.
            element.AbsoluteLineLength = element.ToInternalCoords(value).Y - element.Size.Y;
        }
    }
}
