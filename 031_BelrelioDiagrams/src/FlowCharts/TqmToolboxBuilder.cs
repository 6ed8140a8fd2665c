/*
 * Fills the TQM diagram category of the toolbox, placed in the business-diagrams group, with one
 * preconfigured sample of each TQM shape. The overridden getters hand the base builder the group
 * and category identifiers, their captions, a localization section, a default style and a
 * priority. CreateElements then registers each sample through AddItem, pairing a Localize caption
 * with an element that already has a style name and either a size or explicit endpoints.
 * Multi-word entries pass an English caption as the second Localize argument, while single-word
 * entries pass only the key.
 */
using ToolboxBuilderBase=Belrelio.Drawing.ToolboxBuilderBase;
using IDrawingElement=Belrelio.Drawing.IDrawingElement;
using Vector2D=Belrelio.Vector2D;
namespace Belrelio.Diagrams.FlowCharts
{
    public class TqmToolboxBuilder:ToolboxBuilderBase
    {
        #region ToolboxBuilderBase overriden

        protected override string GetGroupCaption()
        {
            // The caption key and the identifier returned by GetGroupName are the same literal, so
            // keep them in step when renaming either one.
            return LocalizeGroup("BusinessDiagrams","Business Diagrams");
        }

        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        protected override string GetCategoryCaption()
        {
            return Localize("TqmDiagram","TQM diagram");
        }

        protected override string GetCategoryName()
        {
            return "Tqm";
        }

        /// <summary>
        /// This is a fixed priority value handed to the base builder; the UML builders in this
        /// folder use 9000 and above.
        /// </summary>
        public override int Priority { get { return 5006; } }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Tqm";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// There are three size templates: 48x32 for wide shapes such as procedure, the decisions
        /// and delay, 32x42 for the taller oblique shapes, and 32x32 for square ones. The style
        /// names Node 1 to Node 7 and Normal divide the entries into styling sets.
        /// </summary>
        protected override void CreateElements()
        {
            var sizeFixed=new Vector2D(48,32);
            var sizeOblique=new Vector2D(32,42);
            var sizeVert=new Vector2D(32,32);
            AddItem(Localize("InboundGoods","Inbound goods"),new TqmInboundGoods() { StyleName = "Node 1", Size = sizeVert });
            AddItem(Localize("Storage"),new TqmStorage() { StyleName = "Node 1", Size = sizeVert });
            AddItem(Localize("Procedure"),new TqmProcedure() { StyleName = "Node 1", Size = sizeFixed });
            AddItem(Localize("Operation"),new TqmOperation() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("OperationOrInspection","Operation or inspection"),new TqmOperationOrInspection() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("Issue"),new TqmOperationOrInspection() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("ExternalOrganization","External organization"),new TqmExternalOrganization() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("ExternalProcess","External process"),new TqmExternalProcess() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("InspectionMeasurement","Inspection / measurement"),new TqmInspectionMeasurement() { StyleName = "Node 2", Size = sizeVert });
            AddItem(Localize("Decision"),new TqmDecision() { StyleName = "Node 3", Size = sizeFixed });
            AddItem(Localize("MultiInDecision","Multi in decision"),new TqmMultiInDecision() { StyleName = "Node 3", Size = sizeFixed });
            AddItem(Localize("MultiOutDecision","Multi out decision"),new TqmMultiOutDecision() { StyleName = "Node 3", Size = sizeFixed });
            AddItem(Localize("SystemDatabase","System database"),new TqmSystemDataBase() { StyleName = "Node 4", Size = sizeVert });
            AddItem(Localize("SystemSupport","System support"),new TqmSystemSupport() { StyleName = "Node 4", Size = sizeVert });
            AddItem(Localize("SystemFunction","System function"),new TqmSystemFunction() { StyleName = "Node 4", Size = sizeVert });
            AddItem(Localize("Delay"),new TqmDelay() { StyleName = "Node 5", Size = sizeFixed });
            AddItem(Localize("OnPageReference","On-page reference"),new TqmOnPageReference() { StyleName = "Node 5", Size = sizeVert });
            AddItem(Localize("OffPageReference","Off-page reference"),new TqmOffPageReference() { StyleName = "Node 5", Size = sizeOblique });
            AddItem(Localize("OrganizationFunction","Organization function"),new TqmOrganizationFunction() { StyleName = "Node 6", Size = sizeOblique });
            // The two-part shapes come from factory methods that take the size and the style name,
            // instead of from object initializers.
            AddItem(Localize("2partFunction","2-part function"),TqmTwoPartFunction.BuildTqmTwoPartFunction(sizeOblique,"Node 6"));
            AddItem(Localize("Metric"),new TqmMetric() { StyleName = "Node 6", Size = sizeOblique });
            AddItem(Localize("2partMetric","2-part metric"),TqmTwoPartMetric.BuildTqmTwoPartMetric(sizeOblique,"Node 6"));
            // Transportation is placed by endpoints rather than by a size. The points (2,16) to
            // (46,16) form a 44-unit horizontal run at mid-height of a 48x32 box, inset 2 units on
            // each side. DoubleSided is turned off and P1 to P3 are set explicitly.
            AddItem(Localize("Transportation"),new TqmTransportation() { StyleName = "Node 7", StartPoint = new (2,16), EndPoint = new (46,16), DoubleSided = false, P1 = 7, P2 = 7, P3 = 10 });
            AddItem(Localize("ConnectorIssues","Connector issues"),new TqmConnectorIssues() { StyleName = "Node 7", Size = sizeVert });
            // The last four entries use the Normal style instead of a numbered Node style.
            AddItem(Localize("Fabrication"),new TqmFabrication() { StyleName = "Normal", Size = sizeVert });
            AddItem(Localize("Move"),new TqmMove() { StyleName = "Normal", Size = sizeVert });
            AddItem(Localize("Store"),new TqmStore() { StyleName = "Normal", Size = sizeVert });
            AddItem(Localize("Inspection"),new TqmInspection() { StyleName = "Normal", Size = sizeVert });
        }
        #endregion
    }
}
