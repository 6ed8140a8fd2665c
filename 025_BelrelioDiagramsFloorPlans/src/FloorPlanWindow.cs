/*
 * Draws a floor-plan window as a hitch whose stored Kind picks one of three symbols made of small
 * squares joined by lines. DrawContent fills the background, finds the inner left and right edges,
 * and places squares sized by Side. DrawSquare turns a center and side into four corners through
 * GetPoint and draws them as a white polygon.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
	[StoredClass("FloorPlans.Window")]
	public class FloorPlanWindow : FloorPlanHitch {
		public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanWindowKind.Common);

		[AutomatedProperty]
		[UpdatesVisuals(true)]
		public FloorPlanWindowKind Kind {
			get { return (FloorPlanWindowKind)GetValue(KindPropertyKey); }
			set { SetValue(KindPropertyKey, value); }
		}

		/// <summary>
		/// Square side is capped at 6, for example Height 12 gives 4 and Height 30 gives 6.
		/// </summary>
		protected double Side {
			get {
				return Math.Min(6, this.Height/3);
			}
		}

		/// <summary>
		/// Вывести квадрат самоограничивающихся размеров.
		/// </summary>
		/// <param name="context">Контекст для отображения</param>
		/// <param name="centerX">Координата X позиции квадрата (в абсолютном представлении, а не перевычисленном)</param>
		/// <param name="centerY">Координата Y позиции квадрата</param>
		/// <param name="side">Сторона задает квадрат</param>
		private void DrawSquare(IDrawingContext context, double centerX, double centerY, double side) {
			// Corners go in order around the square, so the polygon outline does not cross itself.
			DrawWhitePolygon(context, new[] {
				GetPoint(centerX - side / 2, centerY - side / 2), GetPoint(centerX - side / 2, centerY + side / 2),
				GetPoint(centerX + side / 2, centerY + side / 2), GetPoint(centerX + side / 2, centerY - side / 2)
			}, null);
		}

		protected override void DrawContent(IDrawingContext context) {
			this.DrawFullBackground(context);

			// Inner edges sit Border in from each end, for example AbsoluteWidth 100 and Border 2
			// give -48 and 48.
			double left = -this.AbsoluteWidth / 2 + Border;
			double right = this.AbsoluteWidth / 2 - Border;

			var pen = this.GetPen();

			switch (Kind) {
				case FloorPlanWindowKind.Common:
					// Common: a full square at each end, joined on the center line from one
					// square's inner edge to the other's.
					this.DrawSquare(context, left + Side / 2, 0, Side);
					this.DrawSquare(context, right - Side / 2, 0, Side);
					context.DrawLine(GetPoint(left + Side, 0), GetPoint(right - Side, 0), pen);
					break;
				case FloorPlanWindowKind.Casement:
					// Casement: half-size squares on the center line, full squares offset by -0.75
					// Side in Y, and a line between that offset pair.
					DrawSquare(context, left + Side / 4, 0, Side / 2);
					DrawSquare(context, right - Side / 4, 0, Side / 2);
					DrawSquare(context, left + Side / 2, -Side * 0.75, Side);
					DrawSquare(context, right - Side / 2, -Side * 0.75, Side);

					context.DrawLine(GetPoint(left + Side, -Side * 0.75), GetPoint(right - Side, -Side * 0.75), pen);
					break;
				case FloorPlanWindowKind.Glider:
					// Glider: two panes offset by -Side/2 and +Side/2 in Y, each a line running
					// from an end square to a center square.
					this.DrawSquare(context, left + Side / 2, -Side / 2, Side);

					this.DrawSquare(context, 0, -Side / 2, Side);
					this.DrawSquare(context, 0, Side / 2, Side);

					this.DrawSquare(context, right - Side / 2, Side / 2, Side);

					context.DrawLine(GetPoint(left + Side, -Side / 2), GetPoint(-Side / 2, -Side / 2), pen);
					context.DrawLine(GetPoint(right - Side, Side / 2), GetPoint(Side / 2, Side / 2), pen);
					break;
			}
		}
	}

	/// <summary>
	/// Single or double flap choice, declared beside the window type.
	/// </summary>
	public enum FloorPlanFlapKind {
		Single, Double
	}
}
