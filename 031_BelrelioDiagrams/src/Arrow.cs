/*
 * Draws a block arrow as a polygon built along the line from StartPoint to EndPoint, with a head
 * at the end or, when DoubleSided, at both ends. The corner points are computed once and cached.
 * Changes to the properties that shape the arrow clear the cache, and the next draw or bounds
 * request rebuilds it and also refreshes MiddlePoint.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Represents arrow object. Is used in diagrams as line, arrow, connector, etc.
	/// </summary>
	[StoredClass("Diagrams.Arrow")]
	public class Arrow : ArrowBase
	{
		/// <summary>
		/// Cached outline; null means GetPoints must rebuild it.
		/// </summary>
		private IList<Vector2D> points;

		public static readonly AutomatedPropertyKey P1PropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey P2PropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey P3PropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey DoubleSidedPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 20, IsNotNull = true)]
		[UpdatesVisuals]
		public double P1
		{
			get { return (double)GetValue(P1PropertyKey); }
			set { SetValue(P1PropertyKey, value); }
		}

		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = 20.0, IsNotNull = true)]
		public double P2
		{
			get { return (double)GetValue(P2PropertyKey); }
			set { SetValue(P2PropertyKey, value); }
		}

		[AutomatedProperty(DefaultValue = 40, IsNotNull = true)]
		[UpdatesVisuals]
		public double P3
		{
			get { return (double)GetValue(P3PropertyKey); }
			set { SetValue(P3PropertyKey, value); }
		}

		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		public bool DoubleSided
		{
			get { return (bool)GetValue(DoubleSidedPropertyKey); }
			set { SetValue(DoubleSidedPropertyKey, value); }
		}

		private void InvalidatePoints()
		{
			points = null;
		}

		protected void CalculateMiddlePoint()
		{
			MiddlePoint = (StartPoint + EndPoint) / 2;
		}

		private IList<Vector2D> CalculatePoints()
		{
			// P1 is the half-width of the shaft, P2 the extra width of each head barb and P3 the
			// head length, measured along the unit direction and its perpendicular.
			double length = (EndPoint - StartPoint).Length;
			Vector2D direct = (EndPoint - StartPoint).GetNormalized();
			Vector2D normal = direct.Rotate(Math.PI / 2);
			Vector2D p1 = StartPoint + normal * P1;
			Vector2D p2 = StartPoint + normal * (P1 + P2) + direct * P3;
			Vector2D p3 = p2 - normal * P2;
			// With start (0,0), end (100,0) and the defaults 20/20/40, p4 is (60,0) + 20n, p5 is
			// (60,0) + 40n and the tip p6 is (100,0), where n is the unit normal.
			Vector2D p4 = p1 + direct * (length - P3);
			Vector2D p5 = p4 + normal * P2;
			Vector2D p6 = EndPoint;
			Vector2D p7 = StartPoint - normal * (P1 + P2) + direct * P3;
			Vector2D p8 = p7 + normal * P2;
			Vector2D p9 = StartPoint - normal * P1;
			Vector2D p10 = p9 + direct * (length - P3);
			Vector2D p11 = p10 - normal * P2;
			List<Vector2D> result;
			if (!DoubleSided)
			{
				result = new List<Vector2D>()
				{
					p1, p4, p5, p6, p11, p10, p9
				};
			}
			else
			{
				// The double-sided outline uses StartPoint as a second tip. p2 and p7 are its
				// barbs, and p3 and p8 are where its head meets the shaft.
				result = new List<Vector2D>()
				{
					StartPoint, p2, p3, p4, p5, p6, p11, p10, p8, p7
				};
			}
			// MiddlePoint is refreshed only here, that is, whenever the cached outline is rebuilt.
			CalculateMiddlePoint();
			return result;
		}

		/// <summary>
		/// Creates cached points of arrow. For internal purposes.
		/// </summary>
		/// <returns>Cached points.</returns>
		private IList<Vector2D> GetPoints()
		{
			if (points == null)
			{
				points = CalculatePoints();
			}
			return points;
		}

		/// <summary>
		/// Gets the bounding box of the arrow.
		/// </summary>
		public override Rectangle2D GetBoundingBox()
		{
			return GeometryUtilities.CalculateBounds(GetPoints());
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, GetPoints());
			DrawText(context, (StartPoint + EndPoint) / 2);
		}

		protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
		{
			if (args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint" || args.PropertyName == "P1" ||
				args.PropertyName == "P2" || args.PropertyName == "P3" || args.PropertyName == "DoubleSided")
			{
				// Clearing the cache before the base handler runs means any redraw or bounds query
				// after this change recomputes the outline.
				InvalidatePoints();
			}
			base.OnPropertyChanged(args);
		}
	}
}
