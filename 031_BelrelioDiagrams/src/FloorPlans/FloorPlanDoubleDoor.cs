/*
 * Two half-width leaves are hinged at opposite borders and both open to the same side of the wall.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a double floorplan door.
    /// </summary>
    [StoredClass("FloorPlans.DoubleDoor")]
    public class FloorPlanDoubleDoor : FloorPlanDoorBase
    {
        /// <inheritdoc />
        protected override List<DoorData> GetDoors()
        {
            // Each leaf is half the clear width, which is clamped to at least 1 before halving.
            // The first leaf is the one DoorControlPoint drives.
            return new List<DoorData>
            {
                new DoorData(1, -1, () => AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border) / 2),
                new DoorData(1, 1, () => -AbsoluteWidth / 2 + Border,() => GetPositive(AbsoluteWidth - 2 * Border) / 2)
            };
        }
    }
}
