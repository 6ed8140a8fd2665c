/*
 * Puts handles along a connection's route, alternating segment midpoints with the inner bend
 * points and leaving out both end points. Dragging one starts a straight-route move with that
 * handle index.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class StraightRouteAdorner : RouteAdornerBase
	{
        public StraightRouteAdorner(IContainer container, Connection connection) 
			: base(container, connection)
		{            
        }

        protected override int GetCount()
        {
            // With four points this gives (4 - 2) * 2 + 1 = 5 handles: midpoints of segments 0, 1
            // and 2 at indices 0, 2 and 4, and points 1 and 2 at indices 1 and 3.
            return (Connection.Points.Count - 2) * 2 + 1;
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 41, 129, 0);
        }

        protected override int GetRadiusAt(int index)
        {
            if (IsMiddle(index))
                return 8;
            else
                return 10;
        }

        protected bool IsMiddle(int index)
        {
            return index % 2 == 0;
        }

        protected override Vector2D GetPointAtIndex(int index)
        {
            if (IsMiddle(index))
            {
                return ViewModel.ToView((Connection.Points[index / 2] + Connection.Points[index / 2 + 1]) / 2.0);
            }
            else
            {
                return ViewModel.ToView(Connection.Points[(index - 1) / 2 + 1]);
            }
        }

        protected override OperationHandle CreateOperation(MouseData data, int pointIndex)
        {
            return new StraightRouteMoveOperation(Container, Connection, pointIndex);
        }
    }
}
