/*
 * Exposes a UmlNode's control point as a draggable adorner. The point is stored as an offset from
 * the node's internal top-right corner, (width, 0). The getter adds that corner and converts to
 * external coordinates; the setter reverses both steps. On drop, the offset is tripled.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;
using Image = System.Windows.Controls.Image;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(UmlNode))]
    public class UmlNodeAdornersProvider : AdornersProvider<UmlNode>
    {
        public override void GetAdorners(UmlNode element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint<UmlNode>(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ControlPoint");
        }

        public Vector2D GetControlPoint(UmlNode element)
        {
            // For example, with Size (100,60) and AbsoluteControlPoint (10,-5), the internal point
            // is (110,-5) before the conversion to external coordinates.
            return element.ToExternalCoords(element.Size.MultiplyComponents(1, 0) + element.AbsoluteControlPoint);
        }

        public void SetControlPoint(UmlNode element, Vector2D value)
        {
            element.AbsoluteControlPoint = element.ToInternalCoords(value) - element.Size.MultiplyComponents(1, 0);
        }
    }

    [Initializer(typeof(UmlNode))]
    public class UmlNodeInitializer : Initializer<UmlNode>
    {
        public override void Drop(UmlNode element, Vector2D point)
        {
            base.Drop(element, point);
            // For example, an offset of (10,-5) becomes (30,-15), pushing the point three times
            // farther from the top-right corner.
            element.AbsoluteControlPoint *= 3;
        }
    }
}
