/*
 * Draws entity-relationship entities as rounded rectangles. When IsWeak is set, ErEntity draws a
 * second rectangle inset by Clearance and widens the text margins by the same amount, so the text
 * stays inside the inner border.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	public abstract class ErBase : TextBlockBase {
        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
		public bool IsWeak { get { return (bool)GetValue(IsWeakPropertyKey); } set { SetValue(IsWeakPropertyKey, value); } }
        public static readonly AutomatedPropertyKey IsWeakPropertyKey = new AutomatedPropertyKey();

        
		protected double CornerRadius { get { return 5; } }
        /// <summary>
        /// The gap between the two borders is 5% of the smaller side, clamped to the range 3 to 7.
        /// For example, 120x100 gives 5 and 300x200 gives 7.
        /// </summary>
        protected double Clearance { get {
			var size = Size;
			return MathUtilities.Clamp(System.Math.Min(size.X, Size.Y) * 0.05, 3, 7);
		} }

        public override Margins TextMargins
        {
            get { return IsWeak ? new Margins(4 + Clearance) : new Margins(4); }
        }
	}

	[StoredClass("ER.Entity")]
	public class ErEntity : ErBase {
		protected override void DrawContent(IDrawingContext context) {
			this.DrawRectangle(context, Vector2D.Empty, Size, CornerRadius);
			if (IsWeak) {
				var inset = new Vector2D(Clearance, Clearance);
				this.DrawRectangle(context, inset, Size - 2 * inset, CornerRadius);
			}
		}
	}
}
