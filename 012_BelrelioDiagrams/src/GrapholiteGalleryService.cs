/*
 * Builds the catalogue of diagram starting points as three groups: blank documents made in code,
 * templates and samples. Blank entries carry a delegate that builds a fresh Document with one
 * Page. Stored entries carry only key strings. Every title is resolved through the localization
 * service. Page defaults for paper size, measure unit, margins and grid step come from a small set
 * of culture helpers. Each helper rereads CultureInfo.CurrentCulture when called, so a document
 * follows the culture in force when its delegate runs, not when the gallery was built.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FloorPlans;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Holds no fields, so each GetGroups call builds new, independent lists and items, and the
    /// instance can be reused freely.
    /// </summary>
    public class GrapholiteGalleryService : IGalleryService
    {
        /// <summary>
        /// Returns the groups in a fixed order: CreateBlank, Templates, Samples. The CreateDocument
        /// delegates are only referenced here, never invoked, so no Document or Page exists until a
        /// caller runs one.
        /// </summary>
        public List<GalleryGroup> GetGroups()
        {
            var groups=new List<GalleryGroup>();
            var group = new GalleryGroup(){ Title = GetTitle("CreateBlank")};
            // CreateFlowChart and the other private methods are passed as method groups, so this
            // class must stay alive and accessible for as long as the delegates are held.
            group.Items.Add(new CodeGalleryItem<Document>(){Title = GetTitle("FlowChart"), PreviewUrl = "NewFlowChart", CreateDocument = CreateFlowChart, Rows = 3, Columns = 3, Color = "#FF5500" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("FloorPlan"), PreviewUrl = "NewFloorPlan", CreateDocument = CreateFloorPlan, Rows = 2, Columns = 2, Color = "#5f76a3" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("NetworkLayout"), PreviewUrl = "NewNetwork", CreateDocument = CreateNetwork, Rows = 1, Columns = 2, Color = "#4d87ff" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("MindMap"), PreviewUrl = "NewMindMap", CreateDocument = CreateNewMindMap, Rows = 2, Columns = 2, Color = "#42955d" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("OrgChart"), PreviewUrl = "NewOrgChart", CreateDocument = CreateNewOrgChart, Rows = 1, Columns = 2, Color = "#3a3a3a" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("Circuit"), PreviewUrl = "NewCircuit", CreateDocument = CreateCircuit, Rows = 1, Columns = 1, Color = "#d44949" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("UML"), PreviewUrl = "NewUml", CreateDocument = CreateUml, Rows = 1, Columns = 2, Color = "#66b274" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("GUIMockup"), PreviewUrl = "NewMockup", CreateDocument = CreateMockUp, Rows = 1, Columns = 2, Color = "#5949d4" });
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("SiteMap"), PreviewUrl = "NewSiteMap", CreateDocument = CreateSiteMap, Rows = 1, Columns = 1, Color = "#d449c4" });
            // Custom reuses the same colour string as Circuit, so the two blank tiles are told
            // apart only by title and preview key.
            group.Items.Add(new CodeGalleryItem<Document>() { Title = GetTitle("Custom"), PreviewUrl = "NewCustom", CreateDocument = CreateCustomDrawing, Rows = 1, Columns = 1, Color = "#d44949" });
            groups.Add(group);


            // Reassigning the group variable does not affect the blank group, which was already
            // added to the list and is still referenced there.
            group = new GalleryGroup(){ Title = GetTitle("Templates")};
            // In every template and sample entry PreviewUrl and FileUrl carry the same key, so
            // renaming one without the other makes them point at different entries.
            group.Items.Add(new FileGalleryItem(){ Title = GetTitle("FlowChartSketch"),PreviewUrl = "TemplateFlowChartSketch", FileUrl = "TemplateFlowChartSketch", Rows = 2, Columns = 3, Color = "#bf0000" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Swimlanes"), PreviewUrl = "TemplateSwimlanes", FileUrl = "TemplateSwimlanes", Rows=1,Columns=2,Color="#ff86fc" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Cycle"), PreviewUrl = "TemplateCycle", FileUrl = "TemplateCycle", Rows=1,Columns=1,Color="#ff8686" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("BasicFlowChart"), PreviewUrl = "TemplateFlowChart", FileUrl = "TemplateFlowChart", Rows=2,Columns=2,Color="#b286ff" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("FaultTree"), PreviewUrl = "TemplateFaultTree", FileUrl = "TemplateFaultTree", Rows=1,Columns=2,Color="#86c3ff" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("RoomFloorPlan"), PreviewUrl = "TemplateRoom", FileUrl = "TemplateRoom", Rows=1,Columns=2,Color="#3eddb0"});
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("DialogMockup"), PreviewUrl = "TemplateMockUp", FileUrl = "TemplateMockUp", Rows=1,Columns=2,Color="#aee44b" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("VennChart"), PreviewUrl = "TemplateVenn", FileUrl = "TemplateVenn", Rows=1,Columns=1,Color="#efc36b" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("VennChart4"), PreviewUrl = "TemplateVenn4", FileUrl = "TemplateVenn4", Rows=1,Columns=1,Color="#ff8f86" });
            groups.Add(group);

            group = new GalleryGroup(){ Title = GetTitle("Samples")};
            group.Items.Add(new FileGalleryItem(){ Title = GetTitle("MindMapSample"), PreviewUrl = "SampleMindMap", FileUrl = "SampleMindMap", Rows = 3, Columns = 4, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("OrderProcessing"), PreviewUrl = "SampleOrderProcessing", FileUrl = "SampleOrderProcessing", Rows = 2, Columns = 4, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("LivingRoom"), PreviewUrl = "SampleLivingRoom", FileUrl = "SampleLivingRoom", Rows = 1, Columns = 2, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("OfficePlan"), PreviewUrl = "SampleOfficePlan", FileUrl = "SampleOfficePlan", Rows = 1, Columns = 2, Color = "#808080" });
            // The three circuit samples share the Circuit title, and only their keys differ. They
            // omit Rows and Columns, so those keep whatever defaults FileGalleryItem gives them.
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Circuit"), PreviewUrl = "SampleCircuit1", FileUrl = "SampleCircuit1", Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Circuit"), PreviewUrl = "SampleCircuit2", FileUrl = "SampleCircuit2", Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Circuit"), PreviewUrl = "SampleCircuit3", FileUrl = "SampleCircuit3", Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Bpmn"), PreviewUrl = "SampleBpmn", FileUrl = "SampleBpmn", Rows = 2, Columns = 4, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("WaterCycle"), PreviewUrl = "SampleWaterCycle", FileUrl = "SampleWaterCycle", Rows = 1, Columns = 2, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Graph"), PreviewUrl = "SampleGraph", FileUrl = "SampleGraph", Rows = 1, Columns = 2, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("SDL"), PreviewUrl = "SampleSDL", FileUrl = "SampleSDL", Rows = 2, Columns = 3, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("ShopCycle"), PreviewUrl = "SampleShopCycle", FileUrl = "SampleShopCycle", Rows = 1, Columns = 2, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("Cycle"), PreviewUrl = "SampleCycle", FileUrl = "SampleCycle", Rows = 1, Columns = 1, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("SketchMindMap"), PreviewUrl = "SampleMindMapSketch", FileUrl = "SampleMindMapSketch", Rows = 2, Columns = 2, Color = "#808080" });
            group.Items.Add(new FileGalleryItem() { Title = GetTitle("MindMapElements"), PreviewUrl = "SampleMindMap2", FileUrl = "SampleMindMap2", Rows = 1, Columns = 2, Color = "#808080" });
            groups.Add(group);
            return groups;
        }


        /// <summary>
        /// Looks up ident in the GalleryItem section, with ident also passed as the final argument.
        /// Equal idents yield equal titles, as with Circuit in both the blank and sample groups and
        /// Cycle in templates and samples.
        /// </summary>
        private string GetTitle(string ident)
        {
            return LocalizationService.Current.GetString("GalleryItem",ident, ident);
        }

        #region Document  creation
        /// <summary>
        /// Lowercases the culture name, so "en-US" and "EN-us" both match. Only en-us, en-gb and
        /// en-ca count as non-metric. Any other name, such as "fr-fr", "de-de" or the neutral "en",
        /// is treated as metric.
        /// </summary>
        private bool IsMetric()
        {
            var culture = CultureInfo.CurrentCulture.Name.ToLower();
            return !(culture == "en-us" || culture == "en-gb" || culture == "en-ca");
        }
        /// <summary>
        /// Picks the DrawingMeasureUnit for new pages: centimetres for metric cultures and inches
        /// otherwise, so en-gb pages use inches.
        /// </summary>
        private MeasureUnit GetUnits()
        {
            return IsMetric() ? MeasureUnit.Centimeter : MeasureUnit.Inch;
        }
        /// <summary>
        /// Gives a 5 mm margin for metric cultures and 0.2 inch otherwise. Both values are
        /// converted into MeasureUnit.DefaultUnit first, so Margins always receives values in that
        /// unit, whichever unit the page displays.
        /// </summary>
        private Margins GetMargins()
        {
            if (IsMetric())
                return new Margins(MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 5));
            return new Margins(MeasureUnit.Inch.ConvertTo(MeasureUnit.DefaultUnit, 0.2));
        }
        /// <summary>
        /// Pairs with IsMetric: A4 for metric cultures, US Letter for the three listed English
        /// cultures.
        /// </summary>
        private PaperSize GetPaperSize()
        {
            return IsMetric() ? PaperSize.A4 : PaperSize.USLetter;
        }
        /// <summary>
        /// Tests the non-metric case first, unlike the other helpers, but the mapping is the same:
        /// 0.25 inch for en-us, en-gb and en-ca, and 5 mm for everyone else, both in DefaultUnit.
        /// </summary>
        private double GetGridStep()
        {
            if (!IsMetric())
                return MeasureUnit.Inch.ConvertTo(MeasureUnit.DefaultUnit, 0.25);
            return MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 5);
        }
        /// <summary>
        /// Builds a flow chart with a dynamic, visible, snapping grid and a 5-degree snap angle.
        /// The page may grow, and automatic layout is off, so shapes stay where the user puts them.
        /// </summary>
        private Document CreateFlowChart()
        {
            var document = new Document() {DocumentType = new FlowChartDocumentType()};
            document.Pages.Add(new Page(){DynamicGrid = true,ShowGrid = true, SnapToGrid = true, SnapAngle = 5,PaperSize = GetPaperSize(), GridSpacing = GetGridStep(),DrawingMeasureUnit = GetUnits(),Margins = GetMargins(),CanGrow = true, LayoutAutoUpdate = false});
            return document;
        }

        /// <summary>
        /// Uses the same page settings as the flow chart and differs only in
        /// NetworkDiagramDocumentType. Shared defaults must be edited in each method separately.
        /// </summary>
        private Document CreateNetwork()
        {
            var document = new Document() { DocumentType = new NetworkDiagramDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true,ShowGrid = true, SnapToGrid = true, SnapAngle = 5,PaperSize = this.GetPaperSize(),GridSpacing = this.GetGridStep(),DrawingMeasureUnit = this.GetUnits(),Margins = GetMargins(),CanGrow = true, LayoutAutoUpdate = false});
            return document;
        }

        /// <summary>
        /// Uses a snap angle of 1 rather than 5. Otherwise it has the flow chart's culture-based
        /// grid, units, margins and growable page.
        /// </summary>
        private Document CreateFloorPlan()
        {
            var document = new Document() { DocumentType = new FloorPlanDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true,ShowGrid = true, SnapToGrid = true, SnapAngle = 1,PaperSize = this.GetPaperSize(),GridSpacing = this.GetGridStep(),DrawingMeasureUnit = this.GetUnits(),Margins = GetMargins(),CanGrow = true, LayoutAutoUpdate = false});
            return document;
        }


        /// <summary>
        /// Same page settings as the flow chart, with UmlDocumentType as the only difference.
        /// </summary>
        private Document CreateUml()
        {
            var document = new Document() { DocumentType = new UmlDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true, ShowGrid = true, SnapToGrid = true, SnapAngle = 5, PaperSize = this.GetPaperSize(),  GridSpacing = this.GetGridStep(), DrawingMeasureUnit = this.GetUnits(), Margins = GetMargins(), CanGrow = true, LayoutAutoUpdate = false });
            return document;
        }
        /// <summary>
        /// This is the only blank type that sets CanGrow to false, and it also sets IsInfinite to
        /// false explicitly. Everything else matches the flow chart defaults.
        /// </summary>
        private Document CreateMockUp()
        {
            var document = new Document() { DocumentType = new MockupChartDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true, ShowGrid = true, SnapToGrid = true, SnapAngle = 5, PaperSize = GetPaperSize(), GridSpacing = GetGridStep(), DrawingMeasureUnit = GetUnits(), Margins = GetMargins(), CanGrow = false, IsInfinite = false, LayoutAutoUpdate = false });
            return document;
        }

        /// <summary>
        /// Same page settings as the flow chart, with a SiteMapDocumentType.
        /// </summary>
        private Document CreateSiteMap()
        {
            var document = new Document() { DocumentType = new SiteMapDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true, ShowGrid = true, SnapToGrid = true, SnapAngle = 5, PaperSize = GetPaperSize(), GridSpacing = GetGridStep(), DrawingMeasureUnit = GetUnits(), Margins = GetMargins(), CanGrow = true, LayoutAutoUpdate = false });
            return document;
        }



        /// <summary>
        /// Uses GeneralDocumentType with the finer 1-degree snap angle, matching the floor plan's
        /// page settings.
        /// </summary>
        private Document CreateCustomDrawing()
        {
            var document = new Document() { DocumentType = new GeneralDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = true, ShowGrid = true, SnapToGrid = true, SnapAngle = 1, PaperSize = GetPaperSize(), GridSpacing = GetGridStep(), DrawingMeasureUnit = GetUnits(), Margins = GetMargins(), CanGrow = true, LayoutAutoUpdate = false });
            return document;
        }

        /// <summary>
        /// The grid is hidden and snapping is off, and GridSpacing is never set, so it keeps the
        /// Page default. This is the only blank type that sets IsInfinite to true, and along with
        /// the org chart it is the only one with LayoutAutoUpdate on.
        /// </summary>
        private Document CreateNewMindMap()
        {
            var document = new Document() { DocumentType = new FlowCharts.MindMapDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = false,ShowGrid = false, SnapToGrid = false, SnapAngle = 5,PaperSize = GetPaperSize(),DrawingMeasureUnit = GetUnits(),Margins = GetMargins(),CanGrow = true, IsInfinite = true, LayoutAutoUpdate = true});
            return document;
        }

        /// <summary>
        /// Shares the mind map's page settings, including no grid and automatic layout, but sets
        /// IsInfinite to false.
        /// </summary>
        private Document CreateNewOrgChart()
        {
            var document = new Document() { DocumentType = new FlowCharts.OrganizationalChartDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid = false, ShowGrid = false, SnapToGrid = false, SnapAngle = 5, PaperSize = GetPaperSize(), DrawingMeasureUnit = GetUnits(), Margins = GetMargins(), CanGrow = true, IsInfinite = false, LayoutAutoUpdate = true });
            return document;
        }
        private Document CreateCircuit()
        {
            var document = new Document() { DocumentType = new FlowCharts.CircuitDocumentType() };
            // The grid step is a fixed 2 mm in DefaultUnit, whatever the culture, while paper size
            // and units still follow IsMetric. The grid is shown but DynamicGrid is off. This is
            // the only blank page that sets no Margins or CanGrow, and it snaps at 45 degrees.
            document.Pages.Add(new Page() { DynamicGrid = false,ShowGrid = true, SnapToGrid = true, SnapAngle = 45,PaperSize = GetPaperSize(),DrawingMeasureUnit = GetUnits(), LayoutAutoUpdate = false, GridSpacing = MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 2) });
            return document;
        }
        #endregion

    }
}
