/*
 * A serializable linear gradient fill with any number of stops between a start and an end point,
 * turned into a WPF LinearGradientBrush on request. The point setters refuse changes once the fill
 * is sealed and call ClearBrush only when the value actually changes. Sealing also seals the stop
 * collection. Clone copies both points and the stops into a new instance. Equality compares the
 * stops in order plus both points.
 */
using System;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[StoredClass("MultiStepLinearFill")]
	public sealed class MultiStepLinearFill : FillPattern, IGradientFillStopFill
	{
		[StoredProperty]
		public GradientFillStopCollection Stops
		{
			get { return stops; }
		}

		[StoredProperty]
		public Vector2D StartPoint
		{
			get { return startPoint; }
			set
			{
				CheckIsNotSealed();
				if (startPoint != value)
				{
					ClearBrush();
					startPoint = value;
				}
			}
		}

		[StoredProperty]
		public Vector2D EndPoint
		{
			get { return endPoint; }
			set
			{
				CheckIsNotSealed();
				if (endPoint != value)
				{
					ClearBrush();
					endPoint = value;
				}
			}
		}

		protected override void SealInternal()
		{
			base.SealInternal();
			// Stops has no setter, but its contents can still change, so the collection is sealed
			// along with the fill.
			Stops.Seal();
		}

		public override Immutable Clone()
		{
			var result = new MultiStepLinearFill();
			result.StartPoint = StartPoint;
			result.EndPoint = EndPoint;
			// The clone's own collection is filled through CloneTo because Stops cannot be
			// assigned.
			Stops.CloneTo(result.Stops);
			return result;
		}

		private GradientFillStopCollection stops = new GradientFillStopCollection();
		private Vector2D startPoint = new Vector2D(0, 0);
		private Vector2D endPoint = new Vector2D(0, 0);

		protected override System.Windows.Media.Brush GetBrushInternal()
		{
			var stops = new System.Windows.Media.GradientStopCollection();
			foreach (var stop in Stops)
			{
				stops.Add(new System.Windows.Media.GradientStop
				{
					Color = stop.Color,
					Offset = stop.Offset
				});
			}
			// The 0 is an angle that the StartPoint and EndPoint assignments below override; WPF
			// reads these points relative to the filled shape's bounding box by default, so (0,0)
			// to (1,0) runs left to right.
			var result = new System.Windows.Media.LinearGradientBrush(stops, 0);
			result.StartPoint = (System.Windows.Point) startPoint;
			result.EndPoint = (System.Windows.Point) endPoint;
			return result;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Only another MultiStepLinearFill can be equal.
			if (obj.GetType() != typeof(MultiStepLinearFill))
			{
				return false;
			}
			return Equals((MultiStepLinearFill) obj);
		}

		public bool Equals(MultiStepLinearFill other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Stops must match in count and order; the same stops in another order are unequal.
			if (other.Stops.Count != Stops.Count)
			{
				return false;
			}
			for (var i = 0; i < Stops.Count; i++)
			{
				if (!other.Stops[i].Equals(Stops[i]))
				{
					return false;
				}
			}
			return other.startPoint.Equals(startPoint) && other.endPoint.Equals(endPoint);
		}

		public override int GetHashCode()
		{
			var result = (stops != null ? stops.GetHashCode() : 0);
			result = (result*397) ^ startPoint.GetHashCode();
			result = (result*397) ^ endPoint.GetHashCode();
			return result;
		}

		/// <summary>
		/// Double dispatch that lets the visitor handle this concrete fill type.
		/// </summary>
		public override void Visit(IFillPatternVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
