namespace Belrelio.Diagrams
{
    #region SplineRouteAdorner.cs
    /// <summary>
    /// <see cref="SplineRouteAdorner" /> class represents an <see cref="RouteAdornerBase" /> for a point in
    /// <see cref="ConnectionRouteType.Spline" /> route type.
    /// </summary>
    public class SplineRouteAdorner : RouteAdornerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplineRouteAdorner" /> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the associated <see cref="Connection" />.</param>
        /// <param name="adornerGroup">Specifies the associated <see cref="RouteAdornerGroup" />.</param>
        /// <param name="index">Specifies the index of associated point.</param>
        /// <param name="isAdditional">Specifies whether the adorners is anchored to known point of spline.</param>
        public SplineRouteAdorner(global::Belrelio.IContainer container, global::Belrelio.Drawing.IDrawingElement element, RouteAdornerGroup adornerGroup, int index, bool isAdditional)
            : base(container, element, adornerGroup)
        {
            Index = index;
            IsAdditional = isAdditional;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is additional.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is additional; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdditional { get; private set; }

        protected override global::Belrelio.Vector2D ComputePoint()
        {
            // Index must be valid for Connection.Points; an additional handle sits 10 units above
            // its point so both handles stay grabbable.
            var result = Connection.Points[Index];
            if (IsAdditional)
            {
                result += new global::Belrelio.Vector2D(0, -10);
            }

            return result;
        }

        protected override void UpdateRoute(global::Belrelio.Vector2D point)
        {
            // The route is rebuilt from StartRoute, the snapshot taken at drag start, so each move
            // applies to the original route instead of compounding.
            var customRoute = new CustomRoute();
            for (int i = 0; i < StartRoute.Points.Count; i++)
            {
                customRoute.Points.Add(StartRoute.Points[i]);
            }

            if (IsAdditional)
            {
                // An additional handle inserts a new route point at Index; a regular one replaces
                // entry Index - 1, so Index must be at least 1.
                customRoute.Points.Insert(Index, new CustomRoutePoint() { Point = point });
            }
            else
            {
                customRoute.Points[Index - 1] = new CustomRoutePoint() { Point = point };
            }

            // Assigning a new CustomRoute object, not mutating the old one, is what the connection
            // sees as a change.
            Connection.CustomRoute = customRoute;
        }

        public override string GetStyle()
        {
            return "AimPoint";
        }
    }
    #endregion SplineRouteAdorner.cs
}
