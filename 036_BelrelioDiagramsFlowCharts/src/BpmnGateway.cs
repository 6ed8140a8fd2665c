using System;

using Belrelio;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a BPMN gateway with properties defined via automated properties.
    /// </summary>
    [StoredClass("Bpmn.Gateway")]
    public class BpmnGateway : BpmnGatewayBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BpmnGateway"/> class.
        /// </summary>
        public BpmnGateway()
        {
            // Centered text is set here so each new gateway starts with its caption in the middle
            // of the shape rather than in the inherited placement.
            TextPlacement = TextPlacement.Center;
        }

        /// <summary>
        /// Automated property definition for <see cref="BpmnGatewayType"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey BpmnGatewayTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Kind of gateway displayed by this object.
        /// </summary>
        [AutomatedProperty(DefaultValue = BpmnGatewayType.DataBasedExclusive, IsNotNull = true), UpdatesVisuals]
        public BpmnGatewayType BpmnGatewayType
        {
            get { return (BpmnGatewayType)GetValue(BpmnGatewayTypePropertyKey); }
            set { SetValue(BpmnGatewayTypePropertyKey, value); }
        }

        /// <summary>
        /// Draws the image inside the outlining rectangle.
        /// </summary>
        /// <param name="context">The <see cref="IDrawingContext"/> to be used for drawing.</param>
        /// <remarks>
        /// Image should be drawn inside the rectangle defined as corner (0, 0), width = <see cref="Base.Size"/>.X
        /// and Height = <see cref="Base.Size"/>.Y
        /// </remarks>
        protected override void DrawImage(IDrawingContext context)
        {
            // A value outside the listed cases draws nothing, and the base outline is the only
            // thing left on the shape.
            switch (BpmnGatewayType)
            {
                case BpmnGatewayType.DataBasedExclusive:
                    DrawDataBasedExclusive(context);
                    break;
                case BpmnGatewayType.DataBasedExclusive2:
                    // The literal 30 is passed unchanged to the shared base helper; it is the only
                    // tuning value this switch supplies.
                    DrawDataBasedExclusive2(context, 30);
                    break;
                case BpmnGatewayType.EventBasedExclusive:
                    DrawEventBasedExclusive(context);
                    break;
                case BpmnGatewayType.Parallel:
                    DrawParallel(context);
                    break;
                case BpmnGatewayType.Inclusive:
                    DrawInclusive(context);
                    break;
                case BpmnGatewayType.Complex:
                    DrawComplex(context);
                    break;
            }
        }

        /// <summary>
        /// Gets the user-friendly name for specified gateway type.
        /// </summary>
        /// <param name="gatewayType">The gateway type.</param>
        /// <returns>Caption for the gateway type.</returns>
        public static string GetTypeCaption(BpmnGatewayType gatewayType)
        {
            // Returns the enum member name itself, so renaming a member changes the caption shown
            // to users; an undefined value yields null.
            return Enum.GetName(typeof(BpmnGatewayType), gatewayType);
        }
    }
}
