using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Snapping for connections follows which ends are attached to shapes.
    /// </summary>
    [MoveBehaviour(typeof(ConnectionBase))]
    /// <summary>
    /// Поведение перемещения соединений
    /// </summary>
    public class ConnectionBaseMoveBehaviour : DefaultMoveBehaviour<ConnectionBase>
    {
        /// <inheritdoc/>
        public override Rectangle2D? GetSnapBoundingBox()
        {
            // Four cases: both ends free snaps the whole box, one end free snaps only that end as
            // a zero-size box, and both attached returns null so nothing snaps.
            var startConnector = ConnectionHelper.GetConnector(Element.StartPort);
            var endConnector = ConnectionHelper.GetConnector(Element.EndPort);
            // если ни один конец не присоединен, то все в порядке
            if (startConnector == null && endConnector == null)
                return base.GetSnapBoundingBox();
            else
            // если конец присоединен, то возвращаем привязку только к другому концу
            if (startConnector == null)
                return new Rectangle2D(Element.StartPoint, Vector2D.Empty);
            else
            if (endConnector == null)
                return new Rectangle2D(Element.EndPoint, Vector2D.Empty);
            else
                // если все присоединено, то не выбираем привязку
            return default(Rectangle2D?);
        }
    }
}
