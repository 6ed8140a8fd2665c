using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Floor Plan Document Type.
    /// </summary>
    [StoredClass("FloorPlans.FloorPlanDocumentType")]
    public class FloorPlanDocumentType: DocumentType
    {
        /// <inheritdoc />
        public override string DefaultToolboxGroupName => "FloorPlans";
    }
}
