/*
 * Supplies canvas handles for a path shape block, including a diamond handle for outside text.
 * Connect adorners are gathered by calling GetConnectAdorners on Top rather than on this instance.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(PathShapeBlock))]
	public class PathShapeBlockAdornersProvider : AdornersProvider<PathShapeBlock>
	{
		public override void GetAdorners(PathShapeBlock element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			ResizeAdorner.CreateResizeAdorners(adorners, element, Container, null);
			adorners.Add(new RotateAdorner(Container, element, null));
			adorners.Add(new DeleteAdorner(Container, element));
			adorners.Add(new SmartTagAdorner(Container, element));
			adorners.Add(new MoveCloneAdorner(Container, element));
			adorners.Add(new MoveAdorner(Container, element));
			adorners.Add(new EditTextAdorner(Container, element));
			adorners.Add(new LinkAdorner(Container, element));
			adorners.Add(new PathShapeBlockTextPositionAdorner(Container, element));


			Top.GetConnectAdorners(element, adorners);
		}

		public override void GetConnectAdorners(PathShapeBlock element, IList<Adorner> adorners)
		{
			var document = element.GetDocument();
			// An outside connect adorner is added only when the element has a document, that
			// document's type derives from FlowDocumentTypeBase, and the block has a figure port.
			if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
			{
				adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
			}
		}

	}
}
