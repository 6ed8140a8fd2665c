/*
 * Supplies the editing handles for rectangle-based elements. Base adorners come first, then
 * resize, rotate, delete, smart-tag, move-clone, move and link adorners, then the connect
 * adorners. The connect override adds an outside connect handle only inside flow-type documents.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleBase))]
public class RectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
{
	public override void GetAdorners(RectangleBase element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);
		ResizeAdorner.CreateResizeAdorners(adorners, element, base.Container);
		adorners.Add(new RotateAdorner(base.Container, element));
		adorners.Add(new DeleteAdorner(base.Container, element));
		adorners.Add(new SmartTagAdorner(base.Container, element));
		adorners.Add(new MoveCloneAdorner(base.Container, element));
		adorners.Add(new MoveAdorner(base.Container, element));
		adorners.Add(new LinkAdorner(base.Container, element));
		// Connect adorners are requested through base.Top rather than by calling this class's
		// override directly.
		base.Top.GetConnectAdorners(element, adorners);
	}

	public override void GetHighlightAdorners(RectangleBase element, IList<Adorner> adorners)
	{
		base.GetHighlightAdorners(element, adorners);
	}

	public override void GetConnectAdorners(RectangleBase element, IList<Adorner> adorners)
	{
		Document document = element.GetDocument();
		// An element that has no document, or that has no figure port, gets no connect adorner.
		if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
		{
			adorners.Add(new OutsideConnectAdorner(base.Container, element, element.FigurePort));
		}
	}
}
