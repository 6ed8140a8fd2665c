using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Simulate beziergon point. Actually it is quite regular point plus two control points.
	/// </summary>
	[StoredClass("Diagrams.BeziergonPoint")]
	public class BeziergonPoint:Automated
	{
		/// <summary>
		/// Any change to mode, position or either displacement reports the point's index to the
		/// owning beziergon so it can refresh the shape.
		/// </summary>
		public static readonly AutomatedPropertyKey ModePropertyKey = new AutomatedPropertyKey(PointChanged);

		[AutomatedProperty(DefaultValue = BeziergonPointMode.Smooth, IsNotNull = true)]
		public BeziergonPointMode Mode
		{
			get { return (BeziergonPointMode) GetValue(ModePropertyKey); }
			set { SetValue(ModePropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey PositionPropertyKey = new AutomatedPropertyKey(Vector2D.Empty, PointChanged);

		[AutomatedProperty(IsNotNull = true)]
		public Vector2D Position
		{
			get { return (Vector2D) GetValue(PositionPropertyKey); }
			set { SetValue(PositionPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey PreviousControlPointDisplacementPropertyKey = new AutomatedPropertyKey(Vector2D.Empty, PointChanged);

		/// <summary>
		/// Control point displacement to the position of the path most recent to this node
		/// </summary>
		[AutomatedProperty(IsNotNull = true)]
		public Vector2D PreviousControlPointDisplacement
		{
			get { return (Vector2D) GetValue(PreviousControlPointDisplacementPropertyKey); }
			set { SetValue(PreviousControlPointDisplacementPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey NextControlPointDisplacementPropertyKey = new AutomatedPropertyKey(Vector2D.Empty, PointChanged);

		[AutomatedProperty(IsNotNull = true)]
		public Vector2D NextControlPointDisplacement
		{
			get { return (Vector2D) GetValue(NextControlPointDisplacementPropertyKey); }
			set { SetValue(NextControlPointDisplacementPropertyKey, value); }
		}

		/// <summary>
		/// Assumes sender is a BeziergonPoint; a point with no Beziergon owner is changed silently.
		/// </summary>
		private static void PointChanged(object sender, string propertyName, object oldValue)
		{
			var point = sender as BeziergonPoint;
			var beziergon = point.Owner as Beziergon;
			if (beziergon != null)
			{
				beziergon.PointChanged(beziergon.Points.IndexOf(point));
			}

		}

		/// <summary>
		/// Get control point of beziergon path at this point
		/// </summary>
		/// <param name="kind">Control point of the segment most recent to this node</param>
		/// <returns></returns>
		public Vector2D GetControlPoint(BeziergonControlPointKind kind)
		{
			// Displacements are stored relative to Position, so the absolute handle is Position
			// plus the chosen displacement.
			return Position + (kind == BeziergonControlPointKind.Next ? NextControlPointDisplacement : PreviousControlPointDisplacement);
		}

		/// <summary>
		/// Get control point of the path at this point
		/// </summary>
		/// <param name="kind">Control point of the path most recent to this node</param>
		/// <returns></returns>
		public Vector2D GetControlPointDisplacement(BeziergonControlPointKind kind)
		{
			return kind == BeziergonControlPointKind.Next ? NextControlPointDisplacement : PreviousControlPointDisplacement;
		}

		/// <summary>
		/// Get next beziergon path control point
		/// </summary>
		/// <returns></returns>
		public Vector2D GetNextControlPoint()
		{
			return GetControlPoint(BeziergonControlPointKind.Next);
		}

		/// <summary>
		/// Get previous path control point
		/// </summary>
		/// <returns></returns>
		public Vector2D GetPreviousControlPoint()
		{
			return GetControlPoint(BeziergonControlPointKind.Previous);
		}

		/// <summary>
		/// Create new BeziergonPoint by increasing position property
		/// </summary>
		/// <param name="positionDelta">Value what increases position</param>
		/// <returns></returns>
		public BeziergonPoint IncreasePosition(Vector2D positionDelta)
		{
			// Returns a new point rather than moving this one; the new point has no owner until
			// added to a beziergon.
			return new BeziergonPoint
			{
				Position = Position + positionDelta,
				PreviousControlPointDisplacement = PreviousControlPointDisplacement,
				NextControlPointDisplacement = NextControlPointDisplacement,
				Mode = Mode
			};
		}

		/// <summary>
		/// Change displacement of the point
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="newControlPointDisplacement"></param>
		public void ChangeDisplacement(BeziergonControlPointKind kind, Vector2D newControlPointDisplacement)
		{
			// Setting one handle recalculates the opposite handle according to Mode, so the pair
			// stays consistent.
			switch (kind)
			{
				case BeziergonControlPointKind.Previous:
					PreviousControlPointDisplacement = newControlPointDisplacement;
					// Each assignment raises PointChanged, so the owner is notified once per
					// handle.
					NextControlPointDisplacement = CalcDisplacement(NextControlPointDisplacement, newControlPointDisplacement);
					break;
                case BeziergonControlPointKind.Next:
					NextControlPointDisplacement = newControlPointDisplacement;
					PreviousControlPointDisplacement = CalcDisplacement(PreviousControlPointDisplacement, newControlPointDisplacement);
					break;
			}
		}

        /// <summary>
        /// Change mode, recalc control properties by mode
        /// </summary>
        /// <param name="newMode"></param>
		public void ChangeMode(BeziergonPointMode newMode)
		{
			Mode = newMode;
			// Re-applies the current previous handle to force the next handle into the rule of the
			// new mode, e.g. Symmetric makes next equal minus previous.
			ChangeDisplacement(BeziergonControlPointKind.Previous, PreviousControlPointDisplacement);
		}

        /// <summary>
        /// Apply geometry transformation
        /// </summary>
        /// <param name="transform"></param>
		public void ApplyAffineTransform(AffineTransform transform)
		{
			// Handles are transformed as absolute points and then turned back into displacements,
			// so scaling or rotation moves them with the shape; transforming the raw displacements
			// would also add the translation to them.
			var newPosition = transform.Apply(Position);
			var newPreDisp = transform.Apply(GetPreviousControlPoint());
			var newNextDisp = transform.Apply(GetNextControlPoint());

			// Position must be set before the displacements are recomputed from newPosition.
			Position = newPosition;
			PreviousControlPointDisplacement = newPreDisp - newPosition;
			NextControlPointDisplacement = newNextDisp - newPosition;
		}

		// recalc displacement while new value was set
        private Vector2D CalcDisplacement(Vector2D oldValue, Vector2D newOppositeValue)
        {
            // Independent keeps the old handle; Symmetric mirrors the new one exactly; Smooth
            // keeps the old length but points opposite the new one, e.g. old length 5 and new
            // angle 0 gives length 5 at angle pi.
            switch (Mode)
            {
                case BeziergonPointMode.Independent:
                    return oldValue;
                case BeziergonPointMode.Symmetric:
                    return -newOppositeValue;
                case BeziergonPointMode.Smooth:
                    return Vector2D.FromPolar(oldValue.Length, newOppositeValue.Angle + Math.PI);
                default :
                    return oldValue;
            }

        }

        /// <summary>
        /// Create copy of this instance with the same props
        /// </summary>
        /// <returns></returns>
        public BeziergonPoint Clone()
        {
			return new BeziergonPoint
			{
				Position = Position,
				PreviousControlPointDisplacement = PreviousControlPointDisplacement,
				NextControlPointDisplacement = NextControlPointDisplacement,
				Mode = Mode
			};
        }
    }
}
