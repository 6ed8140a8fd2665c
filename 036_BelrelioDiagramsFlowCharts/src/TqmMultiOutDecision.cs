using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Принятие решения
	/// </summary>
	[StoredClass("Tqm.MultiOutDecision")]
	public class TqmMultiOutDecision : TqmDecision
	{
		// отрисовка
		#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent(context);
			// A vertical line down the right edge, added to the decision drawing.
			this.DrawLine(context, Size.MultiplyComponents(1, 0), Size.MultiplyComponents(1, 1));
		}

		/// <summary>
		/// Переопределённая регистрация портов
		/// </summary>
		protected override void RegisterPorts()
		{
			// стандартные порты
			base.RegisterPorts();
			// 4 порта по правому краю, кроме среднего
			for (int i = 0; i < 5; i++)
				if (i != 2)
				{
					// The loop variable is copied so each lambda keeps its own index rather than
					// the last value.
					int index = i;
					RegisterPort("right" + i, () => Size.MultiplyComponents(new Vector2D(1, 0.25 * index)), 0);
				}
		}

		#endregion
	}
}
