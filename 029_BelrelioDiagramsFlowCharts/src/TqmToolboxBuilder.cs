/*
 * Builds the "TQM diagram" category of the "Flow charts" toolbox group from Tqm shapes and one
 * connector. The getters supply the names, the localized captions, priority 5006, the localization
 * section and "Node" as the default style name. CreateElements registers each sample through
 * AddItem. The samples are grouped by style from "Node 1" to "Node 7", and the last four use
 * "Normal".
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public class TqmToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return Localize("FlowCharts", "Flow charts");
		}

		protected override string GetGroupName()
		{
			return "FlowCharts";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("TqmDiagram", "TQM diagram");
		}

		protected override string GetCategoryName()
		{
			return "Tqm";
		}

		public override int Priority
		{
			get { return 5006; }
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.Tqm";
		}

		protected override string GetDefaultStyleName()
		{
			return "Node";
		}

		protected override void CreateElements()
		{
			// There are three sample sizes. 48 by 32 is for the procedure, decision and delay
			// shapes, and 32 by 42 is for the off-page reference, functions and metrics. 32 by 32
			// is for every other shape.
			var smallRectangleSize = new Vector2D(48, 32);
			var smallEllipseSize = new Vector2D(32, 42);
			var rectangleSize = new Vector2D(32, 32);
			
		
            // Uses "Node 1" for inbound goods, storage and procedure.
            AddItem(Localize("InboundGoods", "Inbound goods"), new TqmInboundGoods
            {
                StyleName = "Node 1",
                Size = rectangleSize
            });

            AddItem(Localize("Storage"), new TqmStorage
            {
                StyleName = "Node 1",
                Size = rectangleSize
            });

			AddItem(Localize("Procedure"), new TqmProcedure
            {
                StyleName = "Node 1",
                Size = smallRectangleSize
            });

			// Uses "Node 2" for the operation, inspection and external shapes, all 32 by 32.
			AddItem(Localize("Operation"), new TqmOperation
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			AddItem(Localize("OperationOrInspection", "Operation or inspection"), new TqmOperationOrInspection
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			AddItem(Localize("Issue"), new TqmOperationOrInspection
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			AddItem(Localize("ExternalOrganization", "External organization"), new TqmExternalOrganization
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			AddItem(Localize("ExternalProcess", "External process"), new TqmExternalProcess
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			AddItem(Localize("InspectionMeasurement", "Inspection / measurement"), new TqmInspectionMeasurement
            {
                StyleName = "Node 2",
                Size = rectangleSize
            });

			// Uses "Node 3" for the three decision shapes, all 48 by 32.
			AddItem(Localize("Decision"), new TqmDecision
            {
                StyleName = "Node 3",
                Size = smallRectangleSize
            });

			AddItem(Localize("MultiInDecision", "Multi in decision"), new TqmMultiInDecision
			{
				StyleName = "Node 3",
				Size = smallRectangleSize
			});

			AddItem(Localize("MultiOutDecision", "Multi out decision"), new TqmMultiOutDecision
            {
                StyleName = "Node 3",
                Size = smallRectangleSize
            });

			// Uses "Node 4" for the three system shapes.
			AddItem(Localize("SystemDatabase", "System database"), new TqmSystemDataBase
            {
                StyleName = "Node 4",
                Size = rectangleSize
            });

			AddItem(Localize("SystemSupport", "System support"), new TqmSystemSupport
            {
                StyleName = "Node 4",
                Size = rectangleSize
            });

			AddItem(Localize("SystemFunction", "System function"), new TqmSystemFunction
            {
                StyleName = "Node 4",
                Size = rectangleSize
            });

            // Uses "Node 5" for delay and the two page references.
            AddItem(Localize("Delay"), new TqmDelay
            {
                StyleName = "Node 5",
                Size = smallRectangleSize
            });

			AddItem(Localize("OnPageReference", "On-page reference"), new TqmOnPageReference
            {
                StyleName = "Node 5",
                Size = rectangleSize
            });

			AddItem(Localize("OffPageReference", "Off-page reference"), new TqmOffPageReference
			{
				StyleName = "Node 5",
				Size = smallEllipseSize
			});

			// Uses "Node 6" for the functions and metrics.
			AddItem(Localize("OrganizationFunction", "Organization function"), new TqmOrganizationFunction
            {
                StyleName = "Node 6",
                Size = smallEllipseSize
            });

            // The two-part variants come from static builder methods that take the size and style
            // name directly, instead of an object initializer.
            AddItem(Localize("2partFunction", "2-part function"), TqmTwoPartFunction.BuildTqmTwoPartFunction(smallEllipseSize, "Node 6"));

            AddItem(Localize("Metric"), new TqmMetric
            {
                StyleName = "Node 6",
                Size = smallEllipseSize
            });

            AddItem(Localize("2partMetric", "2-part metric"), TqmTwoPartMetric.BuildTqmTwoPartMetric(smallEllipseSize, "Node 6"));

			// This is the one connector sample: a single-sided horizontal TqmTransportation from
			// (2,16) to (46,16), with P1, P2 and P3 set to 7, 7 and 10. It is styled "Node 7",
			// like the connector-issues shape after it.
			AddItem(Localize("Transportation"), new TqmTransportation
			                                    	{
			                                    		StyleName = "Node 7",
			                                    		StartPoint = new Vector2D(2, 16),
			                                    		EndPoint = new Vector2D(46, 16),
			                                    		DoubleSided = false,
			                                    		P1 = 7,
			                                    		P2 = 7,
			                                    		P3 = 10
			                                    	});

			AddItem(Localize("ConnectorIssues", "Connector issues"), new TqmConnectorIssues
            {
                StyleName = "Node 7",
                Size = rectangleSize
            });

            // The last four samples use the "Normal" style rather than a numbered "Node" style,
            // all at 32 by 32.
            AddItem(Localize("Fabrication"), new TqmFabrication
            {
                StyleName = "Normal",
                Size = rectangleSize
            });

            AddItem(Localize("Move"), new TqmMove
            {
                StyleName = "Normal",
                Size = rectangleSize
            });

            AddItem(Localize("Store"), new TqmStore
            {
                StyleName = "Normal",
                Size = rectangleSize
            });

            AddItem(Localize("Inspection"), new TqmInspection
            {
                StyleName = "Normal",
                Size = rectangleSize
            });
		}
	}
}
