/*
 * Drag handle for a straight connection route, placed either on a route point or, when IsMiddle,
 * at the midpoint of a segment. ComputePoint places the handle from the connection's points.
 * Dragging rebuilds the custom route from StartRoute: a middle handle inserts a new point, and a
 * point handle replaces an existing one.
 */
using System;
using System.Linq;

using Belrelio.Drawing;
using System.Windows;

namespace Belrelio.Diagrams
{
	public class StraightRouteAdorner : RouteAdornerBase
		{
		public StraightRouteAdorner( IContainer container, IDrawingElement element, RouteAdornerGroup adornerGroup, int index, bool isMiddle )
			: base( container, element, adornerGroup )
			{
			Index = index;
			IsMiddle = isMiddle;
			}

		public int Index { get; private set; }

		public bool IsMiddle { get; private set; }

		protected override Vector2D ComputePoint()
			{
			var points = Connection.Points;
			int index = Index;

			if( AdornerGroup.IsPointEdited )
				{
				var pointAdorner = AdornerGroup.EditedAdorner as StraightRouteAdorner;
				// While a middle handle with a lower Index is being dragged, this handle reads one
				// entry further on. For example, Index 3 reads points[4] while middle handle 2 is
				// being edited.
				if( pointAdorner.IsMiddle && pointAdorner.Index < index )
					index++;
				}

			// If index + 1 is past the end, the handle falls back to the first point.
			if( points.Count > index + 1 )
				{
				if( IsMiddle )
					{
					return points[index] + ( points[index + 1] - points[index] ) * 0.5;
					}
				else
					{
					return points[index];
					}
				}
			else
				return points[0];
			}

		protected override void UpdateRoute( Vector2D point )
			{
			var newRoute = new CustomRoute();

			for( int i = 0; i < StartRoute.Points.Count; i++ )
				newRoute.Points.Add( StartRoute.Points[i] );

			// A middle handle inserts at Index. A point handle overwrites entry Index - 1 of the
			// copied route.
			if( IsMiddle )
				newRoute.Points.Insert( Index, new CustomRoutePoint() { Point = point } );
			else
				newRoute.Points[Index - 1] = new CustomRoutePoint() { Point = point };

			Connection.CustomRoute = newRoute;
			}

		public override Style GetControlStyle()
			{
			if( IsMiddle )
				return AdornerStyles.MoveSecondary;
			else
				return AdornerStyles.Move;
			}
		}
}
