/*
 * Two half-width leaves are hinged at opposite borders and open to opposite sides of the wall.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents an opposing floorplan door.
    /// </summary>
    [StoredClass("FloorPlans.OpposingDoor")]
    public class FloorPlanOpposingDoor : FloorPlanDoorBase
    {
        /// <inheritdoc />
        protected override List<DoorData> GetDoors()
        {
            // Angle signs 1 and −1 flip the second leaf to the other side. The right-hinged leaf
            // comes first, so DoorControlPoint drives it.
            return new List<DoorData>
            {
                new DoorData(1, -1, () =>  AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border) / 2),
                new DoorData(-1, 1, () => -AbsoluteWidth / 2 + Border, () => GetPositive(AbsoluteWidth - 2 * Border) / 2)
            };
        }
    }
}
