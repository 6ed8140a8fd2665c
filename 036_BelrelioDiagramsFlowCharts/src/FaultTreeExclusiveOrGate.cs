/*
 * Draws an exclusive-OR gate as a pointed arch from the bottom corners to the top centre, plus a
 * separate concave base curve. It registers ports at both bottom corners and at the middle of the
 * bottom edge.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// эксклюзивное или
	/// </summary>
    [StoredClass("FaultTree.ExclusiveOrGate")]
    public class FaultTreeExclusiveOrGate : TextBlockBase
    {
		/// <summary>
		/// отрисовка фигуры
		/// </summary>
		/// <param name="context">контекст</param>
		protected override void DrawContent(IDrawingContext context)
		{
            var geometry = new DrawingPathGeometry(Size.MultiplyComponents(0,1), true, true);
		    // Each quadratic Bezier bends through a side midpoint, (0, 0.5) and then (1, 0.5), so
		    // the arch peaks at (0.5, 0).
		    geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1,1));
            DrawingExtensions.DrawGeometry(this, context, geometry);
            // This curve is stroked apart from the arch geometry. Its control point at 0.7 lifts
            // the curve's middle to 0.85 of the height, since 0.25·1 + 0.5·0.7 + 0.25·1 = 0.85.
            DrawingExtensions.DrawQuadraticBezier(this,context,Size.MultiplyComponents(0,1),Size.MultiplyComponents(0.5,0.7),Size.MultiplyComponents(1,1));
		}
		#region copyable
		/// <summary>
		/// Регистрирует порты
		/// </summary>
        protected override void RegisterPorts()
		{
            base.RegisterPorts();
            RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            // This port is placed at full height, level with the two bottom corners.
            RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public FaultTreeExclusiveOrGate()
            : base()
		{
		}
        #endregion
	}
}
