/*
 * Base for shapes drawn as the closed polygon returned by GetPoints, in local coordinates from 0
 * to Size. Port registration discards the base ports, adds one figure port over the rotated
 * bounds, and then adds side ports. If any polygon edge lies along a side of the box, that side's
 * port goes at the middle of the side. Otherwise it goes on the first vertex touching that side. A
 * side no vertex touches gets no port, and an empty point array leaves only the figure port.
 */
using System.Linq;

namespace Belrelio.Diagrams
{
    public abstract class PolygonBase : TextBlockBase
    {
        private bool IsUp(Vector2D v)
        {
            // The side tests use exact equality, so a vertex only counts when its coordinate
            // equals 0 or Size exactly.
            return v.Y == 0;
        }

        private bool IsDown(Vector2D v)
        {
            return v.Y == Size.Y;
        }

        private bool IsLeft(Vector2D v)
        {
            return v.X == 0;
        }

        private bool IsRight(Vector2D v)
        {
            return v.X == Size.X;
        }

        public abstract Vector2D[] GetPoints();

        protected override void DrawContent(Belrelio.Drawing.IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Clearing here removes every port the base registered, so only the ports added below
            // remain.
            Ports.Clear();
            RegisterPort(new Belrelio.Drawing.Connections.RectangleFigurePort(
                this, figurePortName, () =>
                {
                    return new Belrelio.Drawing.LogicalBounds(Location,Size,Rotation);
                }));
            var points = GetPoints();
            var pcnt = points.Length;
            var haveLeft = false;
            var haveRight = false;
            var haveUp = false;
            var haveDown = false;
            for (int i = 0; i < pcnt; i++)
            {
                // The modulo wraps the last vertex to index 0, so the closing edge is tested too.
                // With five points, i = 4 pairs points[4] with points[0].
                var from = (pcnt+  i     )%pcnt;
                var to   = (pcnt+  i + 1 )%pcnt;
                var f = points[from];
                var t = points[to];
                if (IsUp(f) && IsUp(t))
                {
                    // This can run more than once for the same side when several edges lie along
                    // it.
                    RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(.5, 0)), 270);
                    haveUp = true;
                }
                if (IsDown(f) && IsDown(t))
                {
                    RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(.5, 1)), 90);
                    haveDown = true;
                }
                if (IsLeft(f) && IsLeft(t))
                {
                    RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, .5)),180);
                    haveLeft = true;
                }
                if (IsRight(f) && IsRight(t))
                {
                    RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, .5)),0);
                    haveRight = true;
                }
            }
            // The second pass only fills sides that the edge pass left without a port. Within it,
            // the first matching vertex in array order wins.
            for (int i=0;i< pcnt;i ++)
            {
                // The copy gives each lambda its own index. The for variable is shared across
                // iterations, so capturing i directly would leave every lambda with its final
                // value.
                var index = i;
                var x = points[index];
                if (IsUp(x) && !haveUp)
                {
                    // The port recomputes GetPoints each time it is queried, so it follows later
                    // size and property changes. The chosen vertex index stays fixed from
                    // registration.
                    RegisterPort(topPortName, () => GetPoints()[index], 270);
                    haveUp = true;
                }
                if (IsDown(x) && !haveDown)
                {
                    RegisterPort(bottomPortName, () => GetPoints()[index], 90);
                    haveDown = true;
                }
                if (IsLeft(x) && !haveLeft)
                {
                    RegisterPort(leftPortName, () => GetPoints()[index],180);
                    haveLeft = true;
                }
                if (IsRight(x) && !haveRight)
                {
                    RegisterPort(rightPortName, () => GetPoints()[index],0);
                    haveRight = true;
                }

            }
        }
    }
}
