/*
 * Default adorners for RectangleBase elements. Editing adds resize and rotate adorners to the base
 * set. Highlighting adds a smart tags adorner. Connect adorners come from the IAdornersFactory
 * resolved for the element.
 */
using Belrelio.Dispatch;

using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Adorners factory for RectangleBase elements
	/// </summary>
	[AdornersProvider( typeof( RectangleBase ) )]
	public class RectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
		{
		public override void GetAdorners( RectangleBase element, IList<Adorner> adorners )
			{
			base.GetAdorners( element, adorners );

			// The resize adorners are appended before the rotate adorner, so they come first in
			// the list.
			ResizeAdorner.CreateResizeAdorners( adorners, element, Container, null );

			adorners.Add( new RotateAdorner( Container, element, null ) );
			}

		public override void GetHighlightAdorners( RectangleBase element, IList<Adorner> adorners )
			{
			base.GetHighlightAdorners( element, adorners );
			adorners.Add( new SmartTagsAdorner( Container, element ) );
			}

		public override void GetConnectAdorners( RectangleBase element, IList<Adorner> adorners )
			{
			adorners.AddConnectAdornerGroupFromFactory( Container, element );
			}
		}
}
