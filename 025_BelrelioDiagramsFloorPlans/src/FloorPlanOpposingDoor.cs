/*
 * Defines a pair of doors hinged at opposite inner edges of the opening. Each door spans half the
 * clear width.
 */
using System.Collections.Generic;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.OpposingDoor")]
  public class FloorPlanOpposingDoor : FloorPlanDoorBase {
    protected override List<DoorData> GetDoors() {
      // The positions come from lambdas, so they are recomputed after a resize. For width 100 and
      // border 5, the anchors sit at ±45 and each door is 45 long.
      return new List<DoorData>{
        new DoorData(1, -1, () => AbsoluteWidth/2 - Border
          , () => GetPositive(AbsoluteWidth - 2 * Border)*0.5)
      , new DoorData(-1, 1, () => -AbsoluteWidth/2 + Border
          , () => GetPositive(AbsoluteWidth - 2 * Border)*0.5)
      };
    }
  }
}
