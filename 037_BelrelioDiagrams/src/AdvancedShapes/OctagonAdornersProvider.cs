using System;
using System.Collections.Generic;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>Провадер адорнеров для <see cref="Octagon" /> </summary>
	[AdornersProvider(typeof(Octagon))]
	public class OctagonAdornersProvider : AdornersProvider<Octagon>
	{
		/// <inheritdoc/>
		public override void GetAdorners(Octagon element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			// The listed property names are those whose change moves the handle.
			this.AddAdornerPoint(
				adorners,
				element,
				new Func<Octagon, Vector2D>(this.GetXControlPoint),
				new Action<Octagon, Vector2D>(this.SetXControlPoint),
				"Location,Size,Rotation");

			this.AddAdornerPoint(
				adorners,
				element,
				new Func<Octagon, Vector2D>(this.GetYControlPoint),
				new Action<Octagon, Vector2D>(this.SetYControlPoint),
				"Location,Size,Rotation");
		}

		/// <summary>Отображает точки смещения X</summary>
		/// <param name="element">Элемент</param>
		/// <returns>Значения смещения X</returns>
		public Vector2D GetXControlPoint(Octagon element)
		{
			// The handle sits on the top edge at RelativeDisplacementX of the width, e.g. width
			// 100 and 0.25 gives internal (25,0).
			return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementX, 0));
		}

		/// <summary>Устанавливает значения смещения X </summary>
		/// <param name="element">Элемент</param>
		/// <param name="value">Значения смещения X</param>
		public void SetXControlPoint(Octagon element, Vector2D value)
		{
			Vector2D size = element.Size;
			// A zero width would divide by zero, so the drag is ignored.
			if (size.X < 0.000000001)
			{
				return;
			}
			// Stored as a fraction of the width, so it keeps its meaning when the shape is
			// resized.
			element.RelativeDisplacementX = element.ToInternalCoords(value).X / element.Size.X;
		}

		/// <summary>Отображает точки смещения Y</summary>
		/// <param name="element">Элемент</param>
		/// <returns>Значения смещения Y</returns>
		public Vector2D GetYControlPoint(Octagon element)
		{
			// The handle sits on the left edge at RelativeDisplacementY of the height.
			return element.ToExternalCoords(new Vector2D(0, element.Size.Y * element.RelativeDisplacementY));
		}

		/// <summary>Устанавливает значения смещения Y </summary>
		/// <param name="element">Элемент</param>
		/// <param name="value">Значения смещения Y</param>
		public void SetYControlPoint(Octagon element, Vector2D value)
		{
			Vector2D size = element.Size;
			// A zero height would divide by zero, so the drag is ignored.
			if (size.Y < 0.000000001)
			{
				return;
			}
			element.RelativeDisplacementY = element.ToInternalCoords(value).Y / element.Size.Y;
		}

	}
}
