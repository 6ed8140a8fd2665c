/*
 * Fills the TQM toolbox category with the same structure as the SDL builder. It has fixed group,
 * category, localization section and default style strings, a fixed priority, and one block per
 * shape in CreateElements. Each block localizes a caption, builds and styles one element and
 * passes the pair to AddItem. Most shapes are sized from three shared vectors, two come from
 * static factories, and the transportation shape is placed by start and end points instead of a
 * size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts 
{
    /// <summary>
    /// An automated builder for a toolbox with the TQM diagram elements.
    /// </summary>
    public class TqmToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Returns the visible group caption.
        /// </summary>
        protected override string GetGroupCaption()
        {
            // Same group key and caption as the SDL builder. Both builders must be changed
            // together for them to keep returning identical group strings.
            return LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }

        /// <summary>
        /// Returns the unique group name.
        /// </summary>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        /// <summary>
        /// Returns the visible category caption.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("TqmDiagram", "TQM diagram");
        }

        /// <summary>
        /// Returns the unique category name.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "Tqm";
        }

        /// <summary>
        /// Gets the category priority.
        /// </summary>
        public override int Priority
        {
            // One above the SDL builder's 5005. Like that value, it is fixed rather than an offset
            // from the base priority.
            get { return 5006; }
        }
        
        /// <summary>
        /// Returns the localization section name to read the localized strings.
        /// </summary>
        protected override string GetLocalizeSectionName()
        {
            // This section name differs from the SDL builder's. Shared keys such as Procedure and
            // OnPageReference are therefore read under a different section here.
            return "Belrelio.Diagrams.FlowCharts.Tqm";
        }

        /// <summary>
        /// Returns the default style name.
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            // Returns the unnumbered Node name. Every element below still gets an explicit style
            // name, either set in its initializer or passed to a factory.
            return "Node";
        }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            // size (48, 32) goes to Procedure, the three decisions and Delay. rectSmall (32, 42)
            // goes to the off-page reference, organization function, metric and both two-part
            // factories. sizeSquare (32, 32) goes to every other sized shape.
            var size = new Vector2D(48, 32);
            var rectSmall = new Vector2D(32, 42);
            var sizeSquare = new Vector2D(32, 32);

            // As in the SDL builder, if (true) only opens a scope, so caption and element can be
            // declared again in each block. The condition always holds.
            if (true)
            {
                var caption = Localize("InboundGoods", "Inbound goods");
                // Style names Node 1 to Node 7 group related shapes into seven sets, and the
                // number never decreases from one block to the next. Node 1 has three shapes, Node
                // 2 six, Node 3 three, Node 4 three, Node 5 three, Node 6 four and Node 7 two.
                var element = new TqmInboundGoods {StyleName = "Node 1", Size = sizeSquare};
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Storage");
                var element = new TqmStorage { StyleName = "Node 1", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Procedure");
                var element = new TqmProcedure { StyleName = "Node 1", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Operation");
                var element = new TqmOperation { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OperationOrInspection", "Operation or inspection");
                var element = new TqmOperationOrInspection { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Issue");
                var element = new TqmOperationOrInspection { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ExternalOrganization", "External organization");
                var element = new TqmExternalOrganization { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ExternalProcess", "External process");
                var element = new TqmExternalProcess { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("InspectionMeasurement", "Inspection / measurement");
                var element = new TqmInspectionMeasurement { StyleName = "Node 2", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                // Decision and the two multi decisions below use size rather than sizeSquare.
                var caption = Localize("Decision");
                var element = new TqmDecision { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("MultiInDecision", "Multi in decision");
                var element = new TqmMultiInDecision { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("MultiOutDecision", "Multi out decision");
                var element = new TqmMultiOutDecision { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SystemDatabase", "System database");
                var element = new TqmSystemDataBase { StyleName = "Node 4", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SystemSupport", "System support");
                var element = new TqmSystemSupport { StyleName = "Node 4", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SystemFunction", "System function");
                var element = new TqmSystemFunction { StyleName = "Node 4", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Delay");
                var element = new TqmDelay { StyleName = "Node 5", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OnPageReference", "On-page reference");
                var element = new TqmOnPageReference { StyleName = "Node 5", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OffPageReference", "Off-page reference");
                // The off-page reference takes rectSmall, unlike the SDL builder's, which takes
                // size.
                var element = new TqmOffPageReference { StyleName = "Node 5", Size = rectSmall };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OrganizationFunction", "Organization function");
                var element = new TqmOrganizationFunction { StyleName = "Node 6", Size = rectSmall };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("2partFunction", "2-part function");
                // The 2-part function comes from a static factory that receives rectSmall and the
                // style name, rather than from an object initializer. The 2-part metric below is
                // built the same way.
                var element = TqmTwoPartFunction.BuildTqmTwoPartFunction(rectSmall, "Node 6");
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Metric");
                var element = new TqmMetric { StyleName = "Node 6", Size = rectSmall };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("2partMetric", "2-part metric");
                var element = TqmTwoPartMetric.BuildTqmTwoPartMetric(rectSmall, "Node 6");
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Transportation");
                var element = new TqmTransportation
                {
                    StyleName = "Node 7",
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 16),
                    DoubleSided = false,
                    P1 = 7,
                    P2 = 7,
                    P3 = 10,
                };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ConnectorIssues", "Connector issues");
                var element = new TqmConnectorIssues { StyleName = "Node 7", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Fabrication");
                // The last four shapes switch from the numbered Node styles to the style named
                // Normal, and all four use sizeSquare.
                var element = new TqmFabrication { StyleName = "Normal", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Move");
                var element = new TqmMove { StyleName = "Normal", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Store");
                var element = new TqmStore { StyleName = "Normal", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Inspection");
                // Last of 28 items, with each block calling AddItem exactly once.
                var element = new TqmInspection { StyleName = "Normal", Size = sizeSquare };
                AddItem(caption, element);
            }
        }
    }
}
