/*
 * A stored point with a single Position. Writes are checked by CheckIsNotSealed, and Clone returns
 * a new point with the same position.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.FreeShapePoint")]
    public class FreeHandPoint : Immutable
    {
        private Vector2D position;
        [StoredProperty]
        public Vector2D Position
        {
            get
            {
                return position;
            }
            set
            {
                CheckIsNotSealed();
                position = value;
            }
        }

        /// <summary>
        /// Copies through the Position setter, so the copy goes through the same sealing check on a
        /// new instance.
        /// </summary>
        public override Immutable Clone()
        {
            return new FreeHandPoint() { Position = Position };
        }
    }
}
