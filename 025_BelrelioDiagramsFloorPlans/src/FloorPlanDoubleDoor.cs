/*
 * Describes a double door as two leaves for the door base class to draw, each hinged at one inner
 * edge of the opening and spanning half the inner width, so the leaves meet in the middle.
 */
using Belrelio.Serialization;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// A door for the floor plan opening
    /// </summary>
    [StoredClass("FloorPlans.DoubleDoor")]
    public class FloorPlanDoubleDoor : FloorPlanDoorBase
    {
        #region Protected method

        /// <summary>
        /// Returns data about doors.
        /// </summary>
        protected override List<DoorData> GetDoors()
        {
            // Positions and lengths are lambdas read at draw time, so they follow the current
            // size. The first leaf (right hinge, opening leftward) drives the control point.
            // Example: width 100, border 10 gives two 40-long leaves.
            return new List<DoorData>() {
                    new DoorData(1, -1,
                        () => AbsoluteWidth / 2 - Border,
                        () => GetPositive(AbsoluteWidth - 2 * Border) * 0.5),
                    new DoorData(1, 1,
                        () => -AbsoluteWidth / 2 + Border,
                        () => GetPositive(AbsoluteWidth - 2 * Border) * 0.5)
                };
        }

        #endregion Protected method
    }
}
