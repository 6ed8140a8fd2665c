/*
 * Builds the route editing handles for a connection, choosing the handle type from RouteType, and
 * returns none while inactive or locked. While one handle is being edited, regeneration requests
 * are swallowed. EndEdit clears the edit state and then asks for regeneration once.
 */
namespace Belrelio.Diagrams
{
    using System.Collections.Generic;

    using Drawing;
    using Drawing.Connections;

    public class RouteAdornerGroup : GeneratedAdorner
    {
        public RouteAdornerGroup(IContainer container, IDrawingElement element) 
            : base(container, element, "RouteType,PointCount,IsLocked")
        {
            this.Connection = element as Connection;
        }

        public Connection Connection { get; private set; }

        public override IList<Adorner> Generate()
        {
            if (this.IsActive)
            {
                if (this.Element.IsLocked)
                {
                    return null;
                }

                var group = new List<Adorner>();
                var points = this.Connection.Points;
                var route = this.Connection.CustomRoute;
                switch (this.Connection.RouteType)
                {
                    case ConnectionRouteType.Straight:
                        // Straight routes get one handle for index 0, then two for each inner
                        // point. Four points give indices 0, 1, 1, 2, 2, five handles in all,
                        // while two points give only the first.
                        group.Add(new StraightRouteAdorner(this.Container, this.Element, this, 0, true));
                        for (var i = 1; i < points.Count - 1; i++)
                        {
                            group.Add(new StraightRouteAdorner(this.Container, this.Element, this, i, false));
                            group.Add(new StraightRouteAdorner(this.Container, this.Element, this, i, true));
                        }
                        break;
                    case ConnectionRouteType.Orthogonal:
                    case ConnectionRouteType.Mixed:
                        // There is one stepped handle per segment, so four points give three
                        // handles.
                        for (var i = 0; i < points.Count - 1; i++)
                        {
                            group.Add(new SteppedRouteAdorner(this.Container, this.Element, this, i));
                        }
                        break;
                    case ConnectionRouteType.Curved:
                        // Curved routes always get handles for indices 1 and 2, whatever the point
                        // count.
                        group.Add(new CurvedRouteAdorner(this.Container, this.Element, this, 1));
                        group.Add(new CurvedRouteAdorner(this.Container, this.Element, this, 2));
                        break;
                }

                // Route types not listed above return an empty list rather than null.
                return group;
            }
            return null;
        }

        public bool IsPointEdited
        {
            get; private set;
        }

        public RouteAdornerBase EditedAdorner
        {
            get; private set;
        }

        internal void StartEdit(RouteAdornerBase editedAdorner)
        {
            this.IsPointEdited = true;
            this.EditedAdorner = editedAdorner;
        }

        internal void EndEdit()
        {
            // The flag is cleared before RaiseReGenerate because the override below would
            // otherwise ignore the call.
            this.IsPointEdited = false;
            this.EditedAdorner = null;
            this.RaiseReGenerate();
        }

        protected override void RaiseReGenerate()
        {
            if (!this.IsPointEdited)
            {
                base.RaiseReGenerate();
            }
        }


    }
}
