/*
 * Draws a voting gate as one closed path: the same pointed arch as the exclusive-OR gate, closed
 * by a concave base. It registers ports at the bottom corners and on the base.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// голосующие
	/// </summary>
    [StoredClass("FaultTree.VotingGate")]
	public class FaultTreeVotingGate : TextBlockBase
    {
		/// <summary>
		/// отрисовка фигуры
		/// </summary>
		/// <param name="context">контекст</param>
		protected override void DrawContent(IDrawingContext context)
		{
            var geometry = new DrawingPathGeometry(Size.MultiplyComponents(0,1), true, true);
		    geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1,1));
            // The third curve returns to the start point (0, 1), so the base belongs to the same
            // geometry instead of being a separate stroke.
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0.5, 0.7), Size.MultiplyComponents(0, 1));
            DrawingExtensions.DrawGeometry(this, context, geometry);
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
            // 0.85 is the base curve's midpoint, 0.25·1 + 0.5·0.7 + 0.25·1, so this port lies on
            // the drawn edge.
            RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(0.5, 0.85)), 90);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public FaultTreeVotingGate()
            : base()
		{
		}
        #endregion
	}
}
