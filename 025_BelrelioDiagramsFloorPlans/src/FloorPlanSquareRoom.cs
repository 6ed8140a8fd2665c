using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{    
    /// <summary>
    /// Represents square room.
    /// </summary>
    [StoredClass("FloorPlans.SquareRoom")]
    public class FloorPlanSquareRoom : FloorPlanRoomBase
    {
        #region Constructor
        /// <summary>
        /// Creates new <see cref="FloorPlanSquareRoom"/> instance
        /// </summary>
        public FloorPlanSquareRoom()
            : base()
        {            
        }
        #endregion

    }
}
