/*
 * Builds the handle set for text connections: delete, smart tag, move-clone, move, edit-text and
 * link adorners, plus one connect-point adorner per end. Each end adorner reads the visible end,
 * writes StartPoint or EndPoint, and is given the opposite end as a reference.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides adorners for <see cref="TextConnectionBase"/>.
    /// </summary>
	[AdornersProvider(typeof(TextConnectionBase))]
	public class TextConnectionBaseAdornersProvider : AdornersProvider<TextConnectionBase>
	{
        /// <inheritdoc/>
		public override void GetAdorners(TextConnectionBase element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new DeleteAdorner(this.Container, element, true, null));
			adorners.Add(new SmartTagAdorner(this.Container, element, true, null));
			adorners.Add(new MoveCloneAdorner(this.Container, element, true, null));
			adorners.Add(new MoveAdorner(this.Container, element, true, null));
			adorners.Add(new EditTextAdorner(this.Container, element, true, null));
            adorners.Add(new LinkAdorner(this.Container, element));
            // The getter and the opposite-end function here are swapped in the end-port adorner
            // below.
            adorners.Add(new ConnectPointAdorner(this.Container, element, element.StartPort,
                () => { return GetActualStartPoint(element); },
                (p) => { element.StartPoint = p; },
                () => { return GetActualEndPoint(element); },
                null, null));
            adorners.Add(new ConnectPointAdorner(this.Container, element, element.EndPort,
                () => { return GetActualEndPoint(element); },
                (p) => { element.EndPoint = p; },
                () => { return GetActualStartPoint(element); },
                null, null));
        }

        private Vector2D GetActualStartPoint(TextConnectionBase element)
        {
            // For connections with a computed layout, the drawn ends are the layout's first and
            // last points rather than StartPoint and EndPoint. A null or empty layout falls back
            // to the stored point.
            if (element is ISupportConnectionLayout l && l.Points != null && l.Points.Count > 0)
            {
                return l.Points[0];
            }

            return element.StartPoint;
        }

        private Vector2D GetActualEndPoint(TextConnectionBase element)
        {
            if (element is ISupportConnectionLayout l && l.Points != null && l.Points.Count > 0)
            {
                return l.Points[l.Points.Count - 1];
            }

            return element.EndPoint;
        }
    }
}
