/*
 * Adds to a text connection's base adorners the delete, smart-tag, move-clone, move, text-edit and
 * link adorners, plus one connect-point adorner for each end. Each end adorner reads its position
 * from the routed layout when there is one and writes back to StartPoint or EndPoint. It also
 * receives the opposite end's position.
 */
using System.Collections.Generic;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Creates <see cref="TextConnectionBase"/> adorners.
    /// </summary>
    [AdornersProvider(typeof(TextConnectionBase))]
    public class TextConnectionBaseAdornersProvider : AdornersProvider<TextConnectionBase>
    {
        public override void GetAdorners(TextConnectionBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new EditTextAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));            
            // Start handle: reads GetActualStartPoint, writes StartPoint and gets the actual end
            // point as the other end; the last two arguments are null.
            adorners.Add(new Drawing.Connections.ConnectPointAdorner(Container, element, element.StartPort,
                () => this.GetActualStartPoint(element),
                (p) => element.StartPoint = p,
                () => this.GetActualEndPoint(element),
                null, null));
            // End handle mirrors the start handle: reads the actual end, writes EndPoint and gets
            // the actual start as the other end.
            adorners.Add(new Drawing.Connections.ConnectPointAdorner(Container, element, element.EndPort,
                () => this.GetActualEndPoint(element),
                (p) => element.EndPoint = p,
                () => this.GetActualStartPoint(element), null, null));
        }

        private Vector2D GetActualStartPoint(TextConnectionBase element)
        {
            ISupportConnectionLayout connectionLayout = element as ISupportConnectionLayout;
            // A routed connection uses its first layout point, which can differ from StartPoint;
            // with no layout or an empty one, StartPoint is used. For points [(0,0),(5,0),(5,9)]
            // this gives (0,0), and the end lookup gives (5,9).
            if (connectionLayout != null && connectionLayout.Points != null && connectionLayout.Points.Count > 0)
                return connectionLayout.Points[0];
            return element.StartPoint;
        }

        private Vector2D GetActualEndPoint(TextConnectionBase element)
        {
            ISupportConnectionLayout connectionLayout = element as ISupportConnectionLayout;
            // Mirrors the start lookup, taking the last layout point.
            if (connectionLayout != null && connectionLayout.Points != null && connectionLayout.Points.Count > 0)
                return connectionLayout.Points[connectionLayout.Points.Count - 1];
            return element.EndPoint;
        }
    }
}
