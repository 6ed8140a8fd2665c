/*
 * Base for elements that draw themselves. The drawn Visual is built once and reused until any
 * invalidation clears it.
 */
using CG = System.ComponentModel;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	public abstract class PrimitiveElement : Element
	{
		private Visual cachedVisual;

		protected abstract void Draw(IDrawingContext context);

		public override Visual GetVisual(ITextMeasure measure)
		{
			if (cachedVisual == null)
			{
				VisualDrawingContext context = new VisualDrawingContext(measure);
				// An opacity other than 1 wraps the drawing in an opacity layer; at exactly 1, no
				// layer is created.
				if (Opacity != 1)
				{
					context.StartOpacityLayer(Opacity, null);
					this.Draw(context);
					context.EndOpacityLayer();
				}
				else
				{
					this.Draw(context);
				}
				cachedVisual = context.Result;
			}
			return cachedVisual;
		}

		protected override void OnInvalidated(CoreObject target, InvalidateMode mode)
		{
			// The cache is cleared before the base raises Invalidated, so a listener that reads
			// GetVisual gets a rebuilt result.
			cachedVisual = null;
			base.OnInvalidated(target, mode);
		}
	}
}
