/*
 * Gives a connection a point adorner for dragging its TextPosition, plus a route adorner group for
 * editing its path. The text point stays hidden while the connection has no text.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(Connection))]
    public class ConnectionAdornersProvider : AdornersProvider<Connection>
    {
        public override void GetAdorners(Connection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            Belrelio.Drawing.PointAdorner textPositionAdorner = Belrelio.Drawing.PointAdorner.Create(
                    this.Container,
                    element,
                    e => e.TextPosition,
                    showHints: false,
                    kind: PointAdornerStyle.DotContour);
            // Visibility is re-evaluated when Text changes, because Text is listed as the trigger.
            textPositionAdorner.GetIsVisible = () => !string.IsNullOrEmpty(element.Text);
            textPositionAdorner.IsVisibleTriggers = "Text";

            adorners.Add(textPositionAdorner);

            adorners.Add(new RouteAdornerGroup(this.Container, element));
        }
    }
}
