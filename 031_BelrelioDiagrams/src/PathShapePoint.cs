/*
 * Represents a single path vertex: its mode, position and two control-point offsets, all stored as
 * automated properties. Every property change is pushed up through the owning figure to the shape
 * as a geometry invalidation, as long as the point is attached to a figure that is attached to a
 * shape. The collection type binds points to their owning figure.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.PathShapePoint")]
	public class PathShapePoint : Automated, IPathShapePoint
	{
		public static readonly AutomatedPropertyKey ModePropertyKey = new AutomatedPropertyKey();
		/// <summary>
		/// Defaults to the zero value of the enum. BuildLogicalBounds treats any mode other than
		/// Linear as a curved incoming segment.
		/// </summary>
		[AutomatedProperty(DefaultValue = default(PathPointMode), IsNotNull = true)]
		public PathPointMode Mode
		{
			get
			{
				return (PathPointMode)GetValue(ModePropertyKey);
			}
			set
			{
				SetValue(ModePropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey PositionPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
		[AutomatedProperty(IsNotNull = true)]
		public Vector2D Position
		{
			get
			{
				return (Vector2D)GetValue(PositionPropertyKey);
			}
			set
			{
				SetValue(PositionPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey PreviousControlOffsetPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
		[AutomatedProperty(IsNotNull = true)]
		public Vector2D PreviousControlOffset
		{
			get
			{
				return (Vector2D)GetValue(PreviousControlOffsetPropertyKey);
			}
			set
			{
				SetValue(PreviousControlOffsetPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey NextControlOffsetPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
		[AutomatedProperty(IsNotNull = true)]
		public Vector2D NextControlOffset
		{
			get
			{
				return (Vector2D)GetValue(NextControlOffsetPropertyKey);
			}
			set
			{
				SetValue(NextControlOffsetPropertyKey, value);
			}
		}

		public PathShapeFigure Figure
		{
			get { return Owner as PathShapeFigure; }
		}

		IPathShapeFigure IPathShapePoint.Figure
		{
			get { return Owner as IPathShapeFigure; }
		}

		/// <summary>
		/// Copies the four values into a new point with no owner, so the copy can be added to
		/// another figure without sharing state.
		/// </summary>
		public PathShapePoint Clone()
		{
			return new PathShapePoint()
			{
				Mode = Mode,
				Position = Position,
				PreviousControlOffset = PreviousControlOffset,
				NextControlOffset = NextControlOffset
			};
		}

		IPathShapePoint IPathShapePoint.Clone()
		{
			return Clone();
		}

		protected override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			// Both links are checked because a detached point, or a figure without a shape, has no
			// geometry to invalidate.
			if (Figure != null)
			{
				if (Figure.Shape != null)
				{
					Figure.Shape.InvalidateWithGeometry();
				}
			}
		}
	}
	public class PathShapePointCollection : OwnedAutomatedCollectionWithInterface<PathShapePoint, IPathShapePoint>
	{
		public PathShapePointCollection(Automated owner)
			: base(owner)
		{
		}
	}

}
