using System;
using System.Collections.Generic;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>Провайдер для адорнеров <see cref="ArrowShapeShortArc" /> </summary>
	[AdornersProvider(typeof(ArrowShapeShortArc))]
	public class ArrowShapeShortArcAdornersProvider : AdornersProvider<ArrowShapeShortArc>
	{

		/// <inheritdoc/>
		public override void GetAdorners(ArrowShapeShortArc element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			// ArrowCap is listed too, so the handle also follows changes made elsewhere to the
			// cap.
			this.AddAdornerPoint(
				adorners,
				element,
				new Func<ArrowShapeShortArc, Vector2D>(this.GetCapControlPoint),
				new Action<ArrowShapeShortArc, Vector2D>(this.SetCapControlPoint),
				"Location,Size,Rotation,ArrowCap");
		}

		/// <summary>Отображает контрольные точки для ArrowCap</summary>
		/// <param name="element">Элемент</param>
		/// <returns>Внешние координаты ArrowCap</returns>
		public Vector2D GetCapControlPoint(ArrowShapeShortArc element)
		{
			// AbsoluteArrowCap is in the shape's internal coordinates; the handle shows it in
			// external coordinates.
			return element.ToExternalCoords(element.AbsoluteArrowCap);
		}

		/// <summary>Устанавливает контрольные точки для ArrowCap</summary>
		/// <param name="element">Элемент</param>
		/// <param name="value">Внешние координаты ArrowCap</param>
		public void SetCapControlPoint(ArrowShapeShortArc element, Vector2D value)
		{
			// Converted back to internal coordinates so the cap stays put as the shape moves or
			// rotates.
			element.AbsoluteArrowCap = element.ToInternalCoords(value);
		}

	}
}
