/*
 * Adds the editing commands: deleting and moving selected points, breaking a path at a point, and
 * merging selected path shapes into the first one. Each IsEnabled method gates the command of the
 * same name by reading selection state. Each command that edits the document wraps its changes in
 * one ChangeTracker transaction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public partial class PathShapeService
	{
		[Command]
		public void DeletePoints()
		{
			DeleteCollectionPoints(SelectedPoints);
		}

		public bool DeletePointsIsEnabled()
		{
			return HasSelectedPoints;
		}

		/// <summary>
		/// Removes the points, then drops empty figures and any selected shape left without figures
		/// from its parent. The point selection is cleared after the commit, even when the points
		/// passed were not the selected ones.
		/// </summary>
		public void DeleteCollectionPoints(IEnumerable<IPathShapePoint> points)
		{
			ChangeTracker.BeginTransaction();
			foreach (var pt in points)
			{
				pt.Figure.Points.Remove(pt);
			}

			var remShapes = new List<IPathShape>();
			foreach (var o in SelectionService.Selection)
			{
				if (o is IPathShape shape)
				{
					var remFigures = new List<IPathShapeFigure>();
					foreach (var figure in shape.Figures)
					{
						if (figure.Points.Count == 0)
						{
							remFigures.Add(figure);
						}
					}

					foreach (var figure in remFigures)
					{
						shape.Figures.Remove(figure);
					}

					if (shape.Figures.Count == 0)
					{
						remShapes.Add(shape);
					}
				}
			}

			foreach (var remShape in remShapes)
			{
				remShape.Parent.Elements.Remove(remShape);
			}

			ChangeTracker.CommitTransaction();

			ClearSelectedPoints();
		}

		/// <summary>
		/// delta is in external coordinates; each point is moved there and mapped back through
		/// ToInternalPoint, so callers need not handle the shape's transform.
		/// </summary>
		public void MovePoints(Vector2D delta)
		{
			ChangeTracker.BeginTransaction();
			foreach (var point in SelectedPoints)
			{
				var pos = point.Figure.Shape.ToExternalPoint(point.Position);
				pos = pos + delta;
				point.Position = point.Figure.Shape.ToInternalPoint(pos);
			}
			ChangeTracker.CommitTransaction();
		}

		[Command]
		public void BreakAtPoint()
		{
			if (SelectedPoints.Count == 1)
			{
				BreakAtPointCore(SelectedPoints.First());
			}
		}

		public bool BreakAtPointIsEnabled()
		{
			return IsSinglePointSelected;
		}

		/// <summary>
		/// A closed figure opens at the point. Example: A, B, C, D broken at C (index 2) rotates to
		/// C, D, A, B, then a clone C' is appended, which keeps the segment D-A, and C' is
		/// selected. On an open figure only inner points of figures with more than two points
		/// split: breaking A, B, C, D, E at C leaves A, B, C and moves C', D, E into a new shape.
		/// Any other case changes nothing.
		/// </summary>
		public void BreakAtPointCore(IPathShapePoint point)
		{
			var figure = point.Figure;
			var shape = figure.Shape;
			var idx = figure.Points.IndexOf(point);

			ChangeTracker.BeginTransaction();
			if (shape.IsClosed && (figure.Points.Count > 1))
			{
				shape.IsClosed = false;
				var removePoints = new List<IPathShapePoint>();
				for (int i = 0; i < idx; i++)
				{
					var pt = figure.Points[0];
					removePoints.Add(pt);
					figure.Points.Remove(pt);
				}

				foreach (var pt in removePoints)
				{
					figure.Points.Add(pt);
				}

				var endPoint = point.Clone();
				figure.Points.Add(endPoint);
				SelectPoint(endPoint, false);
			}
			else
			{
				if ((figure.Points.Count > 2) && (idx != 0) && (idx != figure.Points.Count - 1))
				{
					var endPoints = new List<IPathShapePoint>();
					for (int i = idx + 1; i < figure.Points.Count; i++)
					{
						var pt = figure.Points[i];
						endPoints.Add(pt);
					}

					foreach (var pt in endPoints)
					{
						figure.Points.Remove(pt);
					}

					// The new shape copies the style and goes just after the original in the
					// parent's elements.
					var otherShape = CreateShape();
					if ((shape is StyledAutomated) && (otherShape is StyledAutomated))
					{
						StyleHelper.CopyStyle(shape as StyledAutomated, otherShape as StyledAutomated);
					}
					else
					{
						DrawingStyleUtilities.CopyStyle(shape, otherShape, StyleCopyFilter.All);
					}

					var fig = otherShape.CreateFigure();
					otherShape.Figures.Add(fig);
					var endPoint = point.Clone();
					fig.Points.Add(endPoint);
					foreach (var pt in endPoints)
					{
						fig.Points.Add(pt);
					}
					var figIdx = shape.Parent.Elements.IndexOf(shape);
					shape.Parent.Elements.Insert(figIdx + 1, otherShape);

					SelectPoint(endPoint, false);
					// The new shape joins the shape selection, so the selected clone belongs to a
					// selected shape.
					SelectionService.Select(otherShape, SelectionMode.Add);
				}
			}
			ChangeTracker.CommitTransaction();
		}

		public bool IsSinglePointSelected => SelectedPoints.Count == 1;
		public bool HasSelectedPoints => SelectedPoints.Count > 0;

		/// <summary>
		/// Merges all selected path shapes into the first one. Geometries are captured before its
		/// figures are cleared, the combined geometry is rebuilt into it after ResetTransform, and
		/// the other shapes are removed. Nothing happens with fewer than two path shapes.
		/// </summary>
		private void CreateCompositeShape(System.Func<IList<DrawingGeometry>, DrawingGeometry> createComposite)
		{
			var shapes = SelectionService.Selection.OfType<IPathShape>().ToList();
			if (shapes.Count > 1)
			{
				ChangeTracker.BeginTransaction();
				var shape = shapes[0];
				var list = new List<DrawingGeometry>();
				foreach (var sh in shapes)
				{
					list.Add(sh.CreateGeometry());
				}
				for (int i = shape.Figures.Count - 1; i >= 0; i--)
				{
					shape.Figures.RemoveAt(i);
				}
				var result = createComposite(list);
				shape.ResetTransform();
				PathShapeGeometryBuilder.BuildGeometry(shape, result, 1);
				for (int i = 1; i < shapes.Count; i++)
				{
					var sh = shapes[i];
					sh.Parent.Elements.Remove(sh);
				}
				ChangeTracker.CommitTransaction();
				SelectionService.Select(shape, SelectionMode.Replace);
			}
		}

		private DrawingGeometry CreateJointGeometry(IList<DrawingGeometry> geometries)
		{
			// Under EvenOdd fill, areas covered by an even number of the joined shapes render as
			// holes.
			var result = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
			foreach (var geom in geometries)
			{
				result.Add(geom);
			}
			return result;
		}

		/// <summary>
		/// Folds from the left: for g0, g1, g2 the result is proc(proc(g0, g1), g2), so Substract
		/// removes every later shape from the first.
		/// </summary>
		private DrawingGeometry CreateBooleanGeometry(IList<DrawingGeometry> geometries, System.Func<DrawingGeometry, DrawingGeometry, DrawingGeometry> proc)
		{
			var result = geometries[0];
			for (int i = 1; i < geometries.Count; i++)
			{
				result = proc(result, geometries[i]);
			}
			return result;
		}

		[Command]
		public void Joint()
		{
			CreateCompositeShape(CreateJointGeometry);
		}

		public bool JointIsEnabled()
		{
			// Enabled with more than one selected element when the selection is assignable to
			// IPathShape.
			return (SelectionService.Selection.Count > 1) && (SelectionService.IsAssignable(typeof(IPathShape)));
		}

		[Command]
		public void Union()
		{
			var proc = Container.Resolve<IDrawingProcessor>();
			CreateCompositeShape(list => CreateBooleanGeometry(list, (a, b) => proc.Union(a, b)));
		}

		public bool UnionIsEnabled()
		{
			return (SelectionService.Selection.Count > 1) && (SelectionService.IsAssignable(typeof(IPathShape)));
		}

		[Command]
		public void Intersect()
		{
			var proc = Container.Resolve<IDrawingProcessor>();
			CreateCompositeShape(list => CreateBooleanGeometry(list, (a, b) => proc.Intersect(a, b)));
		}

		public bool IntersectIsEnabled()
		{
			return (SelectionService.Selection.Count > 1) && (SelectionService.IsAssignable(typeof(IPathShape)));
		}

		[Command]
		public void Substract()
		{
			var proc = Container.Resolve<IDrawingProcessor>();
			CreateCompositeShape(list => CreateBooleanGeometry(list, (a, b) => proc.Substract(a, b)));
		}

		public bool SubstractIsEnabled()
		{
			return (SelectionService.Selection.Count > 1) && (SelectionService.IsAssignable(typeof(IPathShape)));
		}
	}
}
