namespace Belrelio.Diagrams
{
    #region RouteAdornerGroup.cs
    /// <summary>
    /// <see cref="RouteAdornerGroup" /> class represents a group of adorners for a <see cref="Connection" />.
    /// </summary>
    public class RouteAdornerGroup : global::Belrelio.Drawing.CompositeAdorner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RouteAdornerGroup" /> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the associated <see cref="Connection" />.</param>
        public RouteAdornerGroup(global::Belrelio.IContainer container, global::Belrelio.Drawing.IDrawingElement element)
            : base(container, element, "RouteType,PointCount,IsLocked")
        {
            // Null when the element is not a Connection; CreateChildrenCore reads Connection
            // members without a check.
            Connection = element as Connection;
        }

        /// <summary>
        /// Gets the associated <see cref="Connection" />.
        /// </summary>
        public Connection Connection { get; private set; }

        /// <summary>
        /// Creates a collection of child adorners, based on the route type.
        /// </summary>
        /// <returns>Returns a collection of child adorners.</returns>
        protected override System.Collections.Generic.IList<global::Belrelio.Drawing.Adorner> CreateChildrenCore()
        {
            // Inactive or locked connections get no child adorners at all; null, not an empty
            // list, is returned in that case.
            if (IsActive && !Element.IsLocked)
            {
                var list = new System.Collections.Generic.List<global::Belrelio.Drawing.Adorner>();
                var points = Connection.Points;
                var customRoute = Connection.CustomRoute;
                var routeType = Connection.RouteType;
                switch (routeType)
                {
                    case Drawing.Connections.ConnectionRouteType.Straight:
                        // The first point gets only a trailing handle; each inner point i gets two
                        // handles, one for each side. With 4 points this gives 1 + 2*2 = 5
                        // adorners, and the last point gets none.
                        list.Add(new StraightRouteAdorner(Container, Element, this, 0, true));
                        for (int i = 1; i < points.Count - 1; i++)
                        {
                            list.Add(new StraightRouteAdorner(Container, Element, this, i, false));
                            list.Add(new StraightRouteAdorner(Container, Element, this, i, true));
                        }
                        break;
                    // A spline always gets exactly two handles at indices 1 and 2, independent of
                    // the point count.
                    case Drawing.Connections.ConnectionRouteType.Spline:
                        list.Add(new CurvedRouteAdorner(Container, Element, this, 1));
                        list.Add(new CurvedRouteAdorner(Container, Element, this, 2));
                        break;
                    case Drawing.Connections.ConnectionRouteType.StepByStep:
                    case Drawing.Connections.ConnectionRouteType.StepByStepType2:
                        // One handle per segment: n points give n - 1 stepped adorners, and fewer
                        // than two points give none.
                        for (int i = 0; i < points.Count - 1; i++)
                        {
                            list.Add(new SteppedRouteAdorner(Container, Element, this, i));
                        }
                        break;
                }

                return list;
            }
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether a point edit is in progress.
        /// </summary>
        /// <value>
        /// <c>true</c> if a point edit is in progress; otherwise, <c>false</c>.
        /// </value>
        public bool IsPointEdited { get; private set; }

        /// <summary>
        /// Gets the associated edited <see cref="RouteAdornerBase"/>.
        /// </summary>
        public RouteAdornerBase EditedAdorner { get; private set; }

        /// <summary>
        /// Starts the edit of a point.
        /// </summary>
        /// <param name="editedAdorner">Specifies the <see cref="RouteAdornerBase"/>, which is edited.</param>
        internal void StartEdit(RouteAdornerBase editedAdorner)
        {
            // While IsPointEdited is set, InvalidateChildren is suppressed so the adorner being
            // dragged is not recreated mid-drag.
            IsPointEdited = true;
            EditedAdorner = editedAdorner;
        }

        /// <summary>
        /// Ends the edit of a point.
        /// </summary>
        internal void EndEdit()
        {
            IsPointEdited = false;
            EditedAdorner = null;
            // Children rebuilt here in one pass to catch up with any point count change that was
            // deferred during the edit.
            InvalidateChildren();
        }

        /// <summary>
        /// Invalidates children adorners.
        /// </summary>
        protected override void InvalidateChildren()
        {
            // Skipping the rebuild during an edit keeps EditedAdorner alive; EndEdit must clear
            // the flag before calling this.
            if (!IsPointEdited)
            {
                base.InvalidateChildren();
            }
        }
    }
    #endregion RouteAdornerGroup.cs
}
