/*
 * Adds two drag handles to an AdvancedArrow, after the base adorners: one for the cap control
 * point and one for the width control point. Each handle reads and writes the element's Actual…
 * properties through a getter and setter pair given to AddAdornerPoint. Both handles are
 * registered with the same comma-separated list of six property names.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(AdvancedArrow))]
    public class AdvancedArrowAdornersProvider: AdornersProvider<AdvancedArrow>
    {
        public override void GetAdorners(AdvancedArrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // The name list covers the start and end points, both cap kinds, the width and the cap
            // control point. The width handle below repeats the same list.
            this.AddAdornerPoint(adorners, element, this.GetCapControlPoint, this.SetCapControlPoint,
                LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," + AdvancedArrow.StartCapKindPropertyName +
                "," + AdvancedArrow.EndCapKindPropertyName + "," + AdvancedArrow.WidthPropertyName + "," + AdvancedArrow.CapControlPointPropertyName);

            this.AddAdornerPoint(adorners, element, this.GetWidthControlPoint, this.SetWidthControlPoint,
                LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," + AdvancedArrow.StartCapKindPropertyName +
                "," + AdvancedArrow.EndCapKindPropertyName + "," + AdvancedArrow.WidthPropertyName + "," + AdvancedArrow.CapControlPointPropertyName);
        }

        public Vector2D GetCapControlPoint(AdvancedArrow element)
        {
            return element.ActualCapControlPoint;
        }

        /// <summary>
        /// Writes ActualCapControlPoint rather than CapControlPoint, so any mapping between the two
        /// is left to AdvancedArrow.
        /// </summary>
        public void SetCapControlPoint(AdvancedArrow element, Vector2D value)
        {
            element.ActualCapControlPoint = value;
        }

        public Vector2D GetWidthControlPoint(AdvancedArrow element)
        {
            return element.ActualWidthControlPoint;
        }

        public void SetWidthControlPoint(AdvancedArrow element, Vector2D value)
        {
            element.ActualWidthControlPoint = value;
        }
    }
}
