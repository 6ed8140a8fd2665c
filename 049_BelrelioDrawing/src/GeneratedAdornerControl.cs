/*
 * Presents the adorners that a GeneratedAdorner produces. Subscribe hooks its ReGenerate event and
 * activates it, each ReGenerate invalidates the presenter, and the list to show comes from
 * Generate(). Unsubscribe detaches the handler and deactivates the adorner.
 */
using System.Collections;
using System.Windows;

namespace Belrelio.Drawing
{
	public class GeneratedAdornerControl : GeneratedPresenterBase
	{
		protected override void Subscribe(object source)
		{
			GeneratedAdorner adorner = source as GeneratedAdorner;
			if (adorner != null)
			{
				adorner.ReGenerate += GeneratedAdornerControl_ReGenerate;
				adorner.Activate();
			}
		}

		void GeneratedAdornerControl_ReGenerate(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		protected override void Unsubscribe(object source)
		{
			GeneratedAdorner adorner = source as GeneratedAdorner;
			if (adorner != null)
			{
				adorner.ReGenerate -= GeneratedAdornerControl_ReGenerate;
				adorner.Deactivate();
			}
		}

		protected override FrameworkElement CreateUIElement(object sourceElement)
		{
			return (sourceElement as Adorner).CreateUIElement();
		}

		protected override IList CreateList()
		{
			var generated = Source as GeneratedAdorner;
			// Returns null when Source is not a GeneratedAdorner or when Generate's result is not
			// an IList.
			return generated != null ? (generated.Generate() as IList) : null;
		}
	}
}
