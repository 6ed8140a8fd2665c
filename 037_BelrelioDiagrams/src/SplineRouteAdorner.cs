/*
 * Adorner that drags one point of a connection's spline route, either moving an existing point or
 * inserting an additional one. Each update rebuilds a custom route from the route captured at drag
 * start and assigns it to the connection.
 */
using Belrelio.Drawing;
using System;
using System.Windows;


namespace Belrelio.Diagrams 
{
    public class SplineRouteAdorner : RouteAdornerBase 
    {
        public SplineRouteAdorner(IContainer container, IDrawingElement element, RouteAdornerGroup adornerGroup, int index, bool isAdditional)
            : base(container, element, adornerGroup)
        {
            Index = index;
            IsAdditional = isAdditional;
        }


        public int Index { get; private set; }
        public bool IsAdditional { get; private set; }


        protected override Vector2D ComputePoint()
        {
            var point = Connection.Points[Index];
            // Additional points are drawn 10 units above (negative Y) their connection point, so
            // the two handles do not overlap.
            if (IsAdditional)
                point += new Vector2D(0, -10);
            return point;
        }
        protected override void UpdateRoute(Vector2D point)
        {
            var route = new CustomRoute();
            // Copying StartRoute each time keeps every update relative to the route at drag start,
            // so changes do not pile up.
            for (int i = 0; i < StartRoute.Points.Count; i++)
                route.Points.Add(StartRoute.Points[i]);
            
            if (IsAdditional)
                route.Points.Insert(Index, new CustomRoutePoint { Point = point });
            else 
                route.Points[Index-1] = new CustomRoutePoint { Point = point };

            Connection.CustomRoute = route;
        }

        public override Style GetControlStyle()
        {
            if (!IsAdditional)
                return AdornerStyles.AimPoint;
            else
                return AdornerStyles.CurvedPointManipulator;
        }
    }
}
