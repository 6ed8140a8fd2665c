/*
 * Draws a cross as a single twelve-point polygon sized to the element and places four ports on the
 * cross's inner corners. GetPoints builds the outline from the element size. Each port lambda
 * recomputes the same d, db and h, so the ports sit on the polygon's inner vertices, and changing
 * a formula in one place means changing it in the other.
 */
using System.Collections;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a cross primitive
    /// </summary>
    [StoredClass("Diagrams.Cross")]
    public class Cross : TextBlockBase
    {
        IList<Vector2D> GetPoints()
        {
            double W = Size.X, H = Size.Y;
            // If the width or height is below 1e-9, the cross formulas would divide by nearly zero
            // or collapse, so the plain rectangle corners are returned instead.
            if (W < 1e-9 || H < 1e-9)
                return new List<Vector2D>() {new Vector2D(0, 0), new Vector2D(0, H), new Vector2D(W, H), new Vector2D(W, 0) };
            // d is the width of each arm at its corner, and db is the distance from the side to
            // the inner vertex; for W=100 and H=80 this gives d=25, db=37.5 and h=80*25/75≈26.67.
            double d = W / 4;
            double db = (W - d) / 2;
            // h is where the edge running from (d,0) to the right inner vertex (W-db, H/2) crosses
            // x=W/2, so the top notch lies on that arm edge.
            double h = H * (W / 2 - d) / (W - d);
            return new List<Vector2D>()
            {
                new Vector2D(0,0),
                new Vector2D(d,0),
                new Vector2D(W/2,h),
                new Vector2D(W-d,0),
                new Vector2D(W,0),
                new Vector2D(W - db,H/2),
                new Vector2D(W,H),
                new Vector2D(W - d,H),
                new Vector2D(W/2, H - h),
                new Vector2D(d, H),
                new Vector2D(0,H),
                new Vector2D(db,H/2)
            };
        }

        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
        }

        /// <summary>
        /// Registers the element's ports
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            //left port
            RegisterPort(leftPortName,
                () =>
                {
                    // These are the same formulas as in GetPoints and give the left inner vertex
                    // (db, H/2).
                    double W = Size.X, H = Size.Y;
                    double d = W / 4;
                    double db = (W - d) / 2;
                    return new Vector2D(db, H/2);
                }, 180);
            //right port
            RegisterPort(rightPortName,
                () =>
                {
                    double W = Size.X, H = Size.Y;
                    double d = W / 4;
                    double db = (W - d) / 2;
                    return new Vector2D(W - db, H/2);
                }, 0);
            //top port
            RegisterPort(topPortName,
                () =>
                {
                    // This is the top notch vertex (W/2, h) of the polygon, and the bottom port
                    // below mirrors it at H-h.
                    double W = Size.X, H = Size.Y;
                    double d = W / 4;
                    double h = H*(W/2 - d)/(W - d);
                    return new Vector2D(W / 2, h);
                }, 270);
            //bottom port
            RegisterPort(bottomPortName,
                () =>
                {
                    double W = Size.X, H = Size.Y;
                    double d = W / 4;
                    double h = H * (W / 2 - d) / (W - d);
                    return new Vector2D(W / 2, H - h);
                }, 90);
        }
    }
}
