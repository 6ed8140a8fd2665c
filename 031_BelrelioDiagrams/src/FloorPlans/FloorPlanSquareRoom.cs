/*
 * Registers a stored room type that keeps the base class's rectangular outline as it is.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.SquareRoom")]
    public class FloorPlanSquareRoom : FloorPlanRoomBase
    {
    }
}
