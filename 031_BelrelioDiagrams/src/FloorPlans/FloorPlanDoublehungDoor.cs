/*
 * Two full-width leaves share a hinge at the right border and open to opposite sides of the wall.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a doublehung door.
    /// </summary>
    [StoredClass("FloorPlans.DoublehungDoor")]
    public class FloorPlanDoublehungDoor : FloorPlanDoorBase
    {
        /// <inheritdoc />
        protected override List<DoorData> GetDoors()
        {
            // The angle signs 1 and −1 put the leaves on opposite sides. The first leaf is the one
            // DoorControlPoint drives.
            return new List<DoorData>
            {
                new DoorData(1, -1, () =>AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border)),
                new DoorData(-1, -1, () => AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border))
            };
        }
    }
}
