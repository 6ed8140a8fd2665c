using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents a adorner to manage the segments of the straight route.
    /// </summary>
    public class StraightRouteAdorner : RouteAdornerBase
    {
        public StraightRouteAdorner(IContainer container, Connection connection) : base(container, connection)
        {
        }

        /// <inheritdoc/>
        protected override int GetCount() => (Connection.Points.Count - 2) * 2 + 1;

        /// <inheritdoc/>
        protected override Color GetColor() => Color.FromArgb(0xff, 0x29, 0x81, 0x00);

        /// <inheritdoc/>
        protected override int GetRadiusAt(int index)
        {
            // Midpoint handles are drawn smaller than handles for existing points.
            if (IsMiddle(index))
                return 8;
            else
                return 10;
        }

        /// <summary>
        /// Checks the middle point for the index.
        /// </summary>
        protected bool IsMiddle(int index) => index % 2 == 0;

        /// <inheritdoc/>
        protected override Vector2D GetPointAtIndex(int index)
        {
            if (IsMiddle(index))
                return ViewModel.ToView((Connection.Points[index / 2] + Connection.Points[index / 2 + 1]) / 2);
            else
                return ViewModel.ToView(Connection.Points[(index - 1) / 2 + 1]);
        }

        /// <inheritdoc/>
        protected override OperationHandle CreateOperation(MouseData data, int pointIndex) => new StraightRouteMoveOperation(Container, Connection, pointIndex); 
    }
}
