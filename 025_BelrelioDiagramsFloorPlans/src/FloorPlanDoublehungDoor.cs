using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents door element with two doors.
    /// </summary>
    [StoredClass("FloorPlans.DoublehungDoor")]
    public class FloorPlanDoublehungDoor : FloorPlanDoorBase
    {
        #region FloorPlanDoorBase implementation

        /// <summary>
        /// Gets list of doors in actual units.
        /// </summary>
        protected override List<DoorData> GetDoors()
        {
            // The two DoorData entries are mirrored by their first argument (1 and -1); each door
            // spans half the width less the border, and the width term is passed through
            // GetPositive so it cannot go negative.
            return
                new List<DoorData>()
                {
                    new DoorData(1, -1, () => AbsoluteWidth / 2 - Border,
                    () => GetPositive(AbsoluteWidth - 2 * Border)),
                    new DoorData(-1, -1, () => AbsoluteWidth / 2 - Border, () => GetPositive(AbsoluteWidth - 2 * Border))
                }; ;
        }
        #endregion
    }
}
