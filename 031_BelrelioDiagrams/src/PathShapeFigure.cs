/*
 * Represents one figure of a path: an ordered point collection owned by the figure. Any change to
 * that collection invalidates the owning shape's geometry. The figure reaches its shape only
 * through its Owner.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Specialized;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.PathShapeFigure")]
	public class PathShapeFigure : Automated, IPathShapeFigure
	{
		private PathShapePointCollection points;
		public PathShapeFigure()
		{
			points = new PathShapePointCollection(this);
			Points.CollectionChanged += Points_CollectionChanged;
		}

		private void Points_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			// A figure not yet attached to a shape has no owner, so edits to it invalidate
			// nothing.
			if (Shape != null)
			{
				Shape.InvalidateWithGeometry();
			}
		}

		[StoredProperty]
		public PathShapePointCollection Points
		{
			get { return points; }
		}

		IList<IPathShapePoint> IPathShapeFigure.Points
		{
			get
			{
				return Points;
			}
		}

		public PathShape Shape
		{
			get { return Owner as PathShape; }
		}

		IPathShape? IPathShapeFigure.Shape
		{
			get { return Owner as IPathShape; }
		}
	}

	public class PathShapeFigureCollection : OwnedAutomatedCollectionWithInterface<PathShapeFigure, IPathShapeFigure>
	{
		public PathShapeFigureCollection(Automated owner)
			: base(owner)
		{
		}
	}
}
