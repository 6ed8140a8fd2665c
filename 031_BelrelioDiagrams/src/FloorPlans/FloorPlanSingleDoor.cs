/*
 * A single leaf hinged at the right border spans the whole clear width, with a length of at least
 * 1.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a single floorplan door.
    /// </summary>
    [StoredClass("FloorPlans.SingleDoor")]
    public class FloorPlanSingleDoor : FloorPlanDoorBase
    {
        /// <inheritdoc />
        protected override List<DoorData> GetDoors()
        {
            // DirectionSign −1 points the leaf from the right-hand hinge toward the left border.
            return new List<DoorData>
            {
                new DoorData(1, -1, () =>  AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border))
            };
        }
    }
}
