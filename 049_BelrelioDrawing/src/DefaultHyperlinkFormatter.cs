/*
 * Turns the hyperlink of a drawing element into the strings an output writer needs: the URL, the
 * link target and event-handler script. An element that doesn't implement ISupportHyperlink, or
 * whose hyperlink is empty, gets an empty URL and is reported as not belonging in the map. All six
 * mouse and click handlers return an empty string.
 */
using Belrelio.Drawing;
using System;
using System.Linq;

namespace Belrelio.Drawing
{
    public class DefaultHyperlinkFormatter : IHyperlinkFormatter
    {
        public string FormatHyperlink(IDrawingElement element)
        {
            var e = element as ISupportHyperlink;
            if (e != null && !e.Hyperlink.IsEmpty)
            {
                string url = e.Hyperlink.Url;
                if (!url.Contains("://") && !url.Contains("javascript:")
                    && !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase)
                    && !url.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
                {
                    url = "http://" + url;
                }
                return url;
            }
            return string.Empty;
        }

        public bool IncludeInMap(IDrawingElement element)
        {
            var e = element as ISupportHyperlink;
            return e != null && !e.Hyperlink.IsEmpty;
        }

        public string GetHyperlinkTarget(IDrawingElement element)
        {
            // An element without hyperlink support gets "_self". The target is read even when the
            // hyperlink itself is empty.
            var e = element as ISupportHyperlink;
            // Any target other than Current opens a new window.
            if (e != null)
            {
                if (e.Hyperlink.Target == HyperlinkTarget.Current)
                {
                    return "_self";
                }
                else
                {
                    return "_blank";
                }
            }
            else return "_self";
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
    }
}
