/*
 * Gives an Inductor a draggable handle whose distance along the element's axis sets its turn
 * count. The getter and setter map between the turn count and the handle's position in both
 * directions.
 */
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    using System;
    using System.Collections.Generic;

    using Belrelio.Drawing;

    [AdornersProvider(typeof(Inductor))]
    public class InductorAdornersProvider : AdornersProvider<Inductor>
    {
        public override void GetAdorners(Inductor element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            global::Belrelio.Drawing.AdornersProviderExtensions.AddAdornerPoint<Inductor>((AdornersProvider<Inductor>)this, adorners, element, GetTurnCountPoint, SetTurnCountPoint, string.Empty);
        }

        public Vector2D GetTurnCountPoint(Inductor element)
        {
            // In the element's local frame, the handle sits 2 units per turn along X and 6 units
            // up, measured in SizeStep units.
            Vector2D vector2D = new Vector2D((double)element.TurnCount * 2.0, -6.0);
            // The offset is scaled, then rotated by Rotation (degrees converted to radians), then
            // moved to Position.
            return element.Position + (vector2D * element.SizeStep).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));
        }

        public void SetTurnCountPoint(Inductor element, Vector2D value)
        {
            // This reverses the getter: it removes the translation, then the rotation, then the
            // scale.
            Vector2D vector2D = (value - element.Position).Rotate(-GeometryUtilities.ConvertToRadians(element.Rotation)) / element.SizeStep;
            // The value is two units per turn, and the sign and Y are ignored; for example, a
            // local X of 13 or -13 gives floor(6.5) = 6 turns.
            int num = (int)Math.Floor(Math.Abs(vector2D.X / 2.0));
            // The result is clamped to the range 2 to 30 turns.
            element.TurnCount = Math.Min(30, Math.Max(2, num));
        }
    }
}
