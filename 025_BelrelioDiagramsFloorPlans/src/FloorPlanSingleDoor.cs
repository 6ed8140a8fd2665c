using Belrelio.Serialization;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// A door for the floor plan opening
    /// </summary>
    [StoredClass("FloorPlans.SingleDoor")]
    public class FloorPlanSingleDoor : FloorPlanDoorBase
    {
        #region Protected method

        /// <summary>
        /// Returns data about doors.
        /// </summary>
        protected override List<DoorData> GetDoors()
        {
            return new List<DoorData>()
                {
                    new DoorData(1, -1,
                        () => AbsoluteWidth / 2 - Border,
                        () => GetPositive(AbsoluteWidth - 2 * Border))
                };
        }

        #endregion Protected method
    }
}
