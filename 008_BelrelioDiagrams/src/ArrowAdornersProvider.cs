/*
 * Adds two drag handles to an Arrow and converts between handle positions and its P1, P2 and P3
 * values. The first handle lies on the perpendicular through the shaft midpoint, at distance P1.
 * The second lies P3 back from the end point along the shaft and P1 + P2 off it. The setters
 * project the dragged point onto the perpendicular or onto the shaft direction and store unsigned
 * lengths, so a drag on either side of the line gives the same value.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(Arrow))]
    public class ArrowAdornersProvider : AdornersProvider<Arrow>
    {
        public override void GetAdorners(Arrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetFirstControlPoint, this.SetFirstControlPoint,
                LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," + Arrow.P1PropertyName +
                "," + Arrow.P2PropertyName + "," + Arrow.P3PropertyName);
            this.AddAdornerPoint(adorners, element, this.GetSecondControlPoint, this.SetSecondControlPoint,
                LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," + Arrow.P1PropertyName +
                "," + Arrow.P2PropertyName + "," + Arrow.P3PropertyName);
        }

        public Vector2D GetFirstControlPoint(Arrow element)
        {
            var line = element.EndPoint - element.StartPoint;
            return ((element.StartPoint + element.EndPoint) / 2) + (line.GetNormalized()).Rotate(Math.PI / 2) * element.P1;
        }

        public void SetFirstControlPoint(Arrow element, Vector2D value)
        {
            var line = element.EndPoint - element.StartPoint;
            var v = value - (element.StartPoint + element.EndPoint) / 2;
            v = v.GetProjection(line.Angle + Math.PI / 2);
            element.P1 = Math.Max(0, v.Length);
        }
        
        public Vector2D GetSecondControlPoint(Arrow element)
        {
            var line = element.EndPoint - element.StartPoint;
            // Steps back P3 from the end along the shaft, then goes P1 + P2 along the unit normal.
            return (element.EndPoint - (line.GetNormalized()) * (element.P3)) + 
                (line.GetNormalized()).Rotate(Math.PI / 2) * (element.P2 + element.P1);
        }

        /// <summary>
        /// P2 is computed from the current P1 before P3, because the second handle's perpendicular
        /// offset is P1 + P2.
        /// </summary>
        public void SetSecondControlPoint(Arrow element, Vector2D value)
        {
            var line = element.EndPoint - element.StartPoint;
            var v = value - (element.StartPoint + element.EndPoint) / 2;
            v = v.GetProjection(line.Angle + Math.PI / 2);
            // Example: start (0,0), end (100,0), P1 = 10, drag to (70,35). The perpendicular
            // offset from (50,0) is 35, so P2 = 25.
            element.P2 = Math.Max(0, v.Length - element.P1);

            // The offset from the end point is (-30,35); its projection onto the shaft has length
            // 30, so P3 = 30.
            v = value - element.EndPoint;
            v = v.GetProjection(line.Angle);
            element.P3 = Math.Max(0, v.Length);
        }
    }
}
