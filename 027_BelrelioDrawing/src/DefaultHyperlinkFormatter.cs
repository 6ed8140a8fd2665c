/*
 * Turns an element's hyperlink into the strings an HTML image map needs: the href, whether the
 * element gets a map entry, and the link target. Elements that do not implement ISupportHyperlink,
 * null included, get no link and the target _self. Every mouse-event handler returns an empty
 * string, so no script is attached.
 */
namespace Belrelio.Drawing
{
	public class DefaultHyperlinkFormatter: IHyperlinkFormatter
	{
		#region IHyperlinkFormatter implementation

		public string FormatHyperlink(IDrawingElement element)
		{
			var hasUrl = element as ISupportHyperlink;
			if (hasUrl != null && !hasUrl.Hyperlink.IsEmpty) {
				var url = hasUrl.Hyperlink.Url;
				if (!url.Contains ("://") && !url.Contains ("javascript:")
				    && !url.StartsWith ("mailto:", System.StringComparison.OrdinalIgnoreCase)
				    && !url.StartsWith ("tel:", System.StringComparison.OrdinalIgnoreCase)) {
					url = "http://" + url;
				}

				return url;
			} else {
				return string.Empty;
			}
		}

		public bool IncludeInMap(IDrawingElement element)
		{
			var hasUrl = element as ISupportHyperlink;
			return hasUrl != null && !hasUrl.Hyperlink.IsEmpty;
		}

		public string GetHyperlinkTarget(IDrawingElement element)
		{
			var hasUrl = element as ISupportHyperlink;
			if (hasUrl != null) {
				return hasUrl.Hyperlink.Target == HyperlinkTarget.Current ? "_self" : "_blank";
			} else {
				return "_self";
			}
		}

		public string OnClick(IDrawingElement element)
		{
			return string.Empty;
		}

		public string OnMouseDown(IDrawingElement element)
		{
			return string.Empty;
		}

		public string OnMouseUp(IDrawingElement element)
		{
			return string.Empty;
		}

		public string OnMouseOver(IDrawingElement element)
		{
			return string.Empty;
		}

		public string OnMouseOut(IDrawingElement element)
		{
			return string.Empty;
		}

		public string OnMouseMove(IDrawingElement element)
		{
			return string.Empty;
		}
		#endregion
	}
}
