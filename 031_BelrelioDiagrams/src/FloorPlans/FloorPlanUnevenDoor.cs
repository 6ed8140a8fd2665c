/*
 * Two unequal leaves are hinged at opposite borders and open to the same side of the wall.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents an uneven floorplan door.
    /// </summary>
    [StoredClass("FloorPlans.UnevenDoor")]
    public class FloorPlanUnevenDoor : FloorPlanDoorBase
    {
        /// <inheritdoc />
        protected override List<DoorData> GetDoors()
        {
            // The leaves take 0.75 and 0.25 of the clear width. For example, width 100 and border
            // 5 give 67.5 and 22.5, and DoorControlPoint drives the larger leaf.
            return new List<DoorData>
            {
                new DoorData(1, -1, () =>  AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border) * 0.75),
                new DoorData(1, 1, () => -AbsoluteWidth / 2 + Border,() => GetPositive(AbsoluteWidth - 2 * Border) / 4)
            };
        }
    }
}
