using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents floor plan document
    /// </summary>
    [StoredClass("FloorPlans.FloorPlanDocumentType")]
    public class FloorPlanDocumentType : DocumentType
    {
        #region DocumentType Implementation

        /// <summary>
        /// Gets default toolboxgroup name.
        /// </summary>
        public override string DefaultToolboxGroupName
        {
            // This name has to match the toolbox group in which the floor-plan elements are
            // registered.
            get { return "FloorPlans"; }
        }

        #endregion
    }
}
