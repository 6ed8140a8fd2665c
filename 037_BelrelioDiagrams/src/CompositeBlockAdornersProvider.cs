/*
 * Supplies the interactive handles for a CompositeBlock. Selection gets resize and rotate handles,
 * plus an extra block group when allowed. Highlighting asks Top for connect adorners and adds
 * smart tags. Connect handles come from the factory with an empty key.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	/// <summary>Провайдер адорнеров для <see cref="CompositeBlock"/> </summary>
	[AdornersProvider(typeof(CompositeBlock))]
	public class CompositeBlockAdornersProvider : AdornersProvider<CompositeBlock>
	{
		/// <inheritdoc/>
		public override void GetAdorners(CompositeBlock element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			ResizeAdorner.CreateResizeAdorners(adorners, element, Container);

			adorners.Add(new RotateAdorner(Container, element));
			// The extra adorner group appears only while the block's ShowResizeAdorner flag is
			// set.
			if (element.ShowResizeAdorner)
			{
				adorners.Add(new CompositeBlockAdornerGroup(Container, element));
			}
		}

		/// <inheritdoc/>
		public override void GetHighlightAdorners(CompositeBlock element, IList<Adorner> adorners)
		{
			base.GetHighlightAdorners(element, adorners);
			Top.GetConnectAdorners(element, adorners);

			adorners.Add(new SmartTagsAdorner(Container, element));
		}

		/// <inheritdoc/>
		public override void GetConnectAdorners(CompositeBlock element, IList<Adorner> adorners)
		{
            adorners.AddConnectAdornerGroupFromFactory(
                Container,
                element,
                "");
		}
	}
}
