/*
 * Defines a serializable BPMN 2 gateway shape whose single enum property chooses which base-class
 * helper DrawImage calls to draw the symbol inside the gateway. New gateways place their text
 * below center. GetTypeCaption turns a gateway type into its enum member name.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Bpmn2.Gateway")]
    public class Bpmn2Gateway : BpmnGatewayBase
    {
        #region Properties
        /// <summary>
        /// Key for the gateway type in the automated property store; the default is
        /// DataBasedExclusive.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2GatewayTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2GatewayType.DataBasedExclusive)]
        [UpdatesVisuals]
        public Bpmn2GatewayType Bpmn2GatewayType
        {
            get => (Bpmn2GatewayType)GetValue(Bpmn2GatewayTypePropertyKey);
            set => SetValue(Bpmn2GatewayTypePropertyKey, value);
        }
        #endregion
        #region Constructors
        public Bpmn2Gateway()
        {
            TextPlacement = TextPlacement.BelowCenter;
        }
        #endregion
        #region BpmnGatewayBase
        protected override void DrawImage(IDrawingContext context)
        {
            // Each gateway type maps to one helper. DataBasedExclusive2 is the only case given an
            // extra argument, the fixed value 30. A value with no case draws no symbol.
            switch (Bpmn2GatewayType)
            {
                case Bpmn2GatewayType.DataBasedExclusive:
                    DrawDataBasedExclusive(context);
                    break;
                case Bpmn2GatewayType.DataBasedExclusive2:
                    DrawDataBasedExclusive2(context, 30);
                    break;
                case Bpmn2GatewayType.EventBased:
                    DrawEventBasedExclusive(context);
                    break;
                case Bpmn2GatewayType.Parallel:
                    DrawParallel(context);
                    break;
                case Bpmn2GatewayType.Inclusive:
                    DrawInclusive(context);
                    break;
                case Bpmn2GatewayType.Complex:
                    DrawComplex(context);
                    break;
                case Bpmn2GatewayType.ExclusiveEventBased:
                    DrawExclusiveEventBased2(context);
                    break;
                case Bpmn2GatewayType.ParallelEventBased:
                    DrawParallelEventBased2(context);
                    break;
            }
        }
        #endregion
        #region Implementation
        /// <summary>
        /// The caption is the enum member name. Enum.GetName returns null for an undefined value.
        /// </summary>
        public static string GetTypeCaption(Bpmn2GatewayType gatewayType)
        {
            return Enum.GetName(typeof(Bpmn2GatewayType), gatewayType);
        }
        #endregion
    }
}
