using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// BPMN gateway.
    /// </summary>
    [StoredClass("Bpmn.Gateway")]
    public class BpmnGateway : BpmnGatewayBase
    {
        /// <summary>
        /// Автоматически реализуемое свойство, определяющее тип gateway.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey BpmnGatewayTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public BpmnGateway()
        {
            // Centers the label inside the diamond instead of using the inherited placement.
            TextPlacement = TextPlacement.Center;
        }

        /// <summary>
        /// Gets or sets symbol inside rectangle for Bpmn gateway.
        /// </summary>
        [AutomatedProperty(DefaultValue = BpmnGatewayType.DataBasedExclusive, IsNotNull = true)]
        [UpdatesVisuals]
        public BpmnGatewayType BpmnGatewayType
        {
            get
            {
                return (BpmnGatewayType)GetValue(BpmnGatewayTypePropertyKey);
            }
            set
            {
                SetValue(BpmnGatewayTypePropertyKey, value);
            }
        }

        /// <inheritdoc/>
        protected override void DrawImage(IDrawingContext context)
        {
            // A gateway type not listed here draws an empty shape.
            switch (BpmnGatewayType)
            {
                case BpmnGatewayType.DataBasedExclusive:
                    DrawDataBasedExclusive(context);
                    break;
                case BpmnGatewayType.DataBasedExclusive2:
                    // 30 is passed straight to DrawDataBasedExclusive2; only this variant takes a
                    // numeric argument.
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
        /// Return caption for the specified gateway type.
        /// </summary>
        public static string GetTypeCaption(BpmnGatewayType gatewayType)
        {
            // Returns the enum member name, or null for a value that is not defined.
            return Enum.GetName(typeof(BpmnGatewayType), gatewayType);
        }
    }
}
