/*
 * Highlight adorners for rectangles in this context are the base set plus whatever
 * Top.GetConnectAdorners appends.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class FlowDocumentTypeRectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
		{
		public override void GetHighlightAdorners( RectangleBase element, IList<Adorner> adorners )
			{
			base.GetHighlightAdorners( element, adorners );

			Top.GetConnectAdorners( element, adorners );
			}
		}

}
