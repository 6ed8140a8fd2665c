/*
 * Builds the gallery shown when a new diagram is started. It has three groups: items that create a
 * blank document from code, template files and sample files. Each item carries a localized title,
 * a preview key, a row and column count and a color. Blank-document items hold delegates to the
 * private Create* methods, and each of those builds one Document with its own document type and a
 * single Page. Page defaults come from helpers that test the current culture on every call, so
 * paper, units, margins and grid step all switch together between metric and inch-based values. No
 * state is kept, and each call builds fresh objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using System.Globalization;

using Belrelio;


namespace Belrelio.Diagrams
{
    /// <summary>
    /// Supplies the gallery content through IGalleryService. The class has no fields, so every
    /// method depends only on its arguments, the current culture and LocalizationService.Current.
    /// </summary>
    public class GrapholiteGalleryService8 : IGalleryService
    {
        /// <summary>
        /// Returns a new list on every call, with the groups in the order CreateBlank, Templates,
        /// Samples and the items in the order written below. Titles are looked up during this call,
        /// so the list reflects the localization and culture in effect at that moment. Callers that
        /// cache the result will not see a later language change.
        /// </summary>
        public List<GalleryGroup> GetGroups()
        {


            // Builds the whole structure in one collection initializer. Items is filled through
            // collection-initializer syntax rather than assigned, so it must already hold a
            // collection when each GalleryGroup is constructed.
            var list = new List<GalleryGroup>()
             {
                      new GalleryGroup()
                        { 
                            
                            // Group and item titles both go through GetTitle. The identifier
                            // string is therefore a localization key, not display text, and
                            // renaming it changes which translation is found.
                            Title = GetTitle("CreateBlank"),
                            Items = 
                            {

                                  new CodeGalleryItem<Document>
                                     {
                                         // CreateDocument is given the method group
                                         // CreateFlowChart, not its result. No document is built
                                         // until the gallery invokes the delegate, so each use
                                         // yields a new Document. Rows and Columns are fixed per
                                         // item: blank items here range from 1 by 1 (Circuit,
                                         // SiteMap, Custom) up to 3 by 3 (FlowChart). Custom and
                                         // Circuit share the color "#d44949".
                                         Title = GetTitle("FlowChart"), 
                                         PreviewUrl = "NewFlowChart",
                                         CreateDocument = CreateFlowChart,
                                         Rows = 3,
                                         Columns = 3,
                                         Color = "#FF5500"
                                     },
                                new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("FloorPlan"), 
                                         PreviewUrl = "NewFloorPlan", 
                                         CreateDocument = CreateFloorPlan,
                                         Rows = 2,
                                         Columns = 2,
                                         Color = "#5f76a3"
                                     },

                                        new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("NetworkLayout"), 
                                         PreviewUrl = "NewNetwork", 
                                         CreateDocument = CreateNetwork,
                                         Rows = 1,
                                         Columns = 2,
                                         Color = "#4d87ff"
                                     },
                                      new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("MindMap"), 
                                         PreviewUrl = "NewMindMap",
                                         CreateDocument = CreateNewMindMap,
                                         Rows = 2,
                                         Columns = 2,
                                         Color = "#42955d"
                                     }, 

                                new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("OrgChart"), 
                                         PreviewUrl = "NewOrgChart", 
                                          CreateDocument = CreateNewOrgChart,
                                         Rows = 1,
                                         Columns = 2,
                                         Color = "#3a3a3a"
                                     },      
                                     new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("Circuit"), 
                                         PreviewUrl = "NewCircuit", 
                                          CreateDocument = CreateCircuit,
                                         Rows = 1,
                                         Columns = 1,
                                         Color = "#d44949"
                                     },
                                    new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("UML"), 
                                         PreviewUrl = "NewUml", 
                                         CreateDocument = CreateUml,
                                         Rows = 1,
                                         Columns = 2,
                                         Color = "#66b274"
                                     },
                                      new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("GUIMockup"), 
                                         PreviewUrl = "NewMockup", 
                                         CreateDocument = CreateMockUp,
                                         Rows = 1,
                                         Columns = 2,
                                         Color = "#5949d4"
                                     },
                                    new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("SiteMap"), 
                                         PreviewUrl = "NewSiteMap", 
                                         CreateDocument = CreateSiteMap,
                                         Rows = 1,
                                         Columns = 1,
                                         Color = "#d449c4"
                                     },
                                     new CodeGalleryItem<Document>
                                     {
                                         Title = GetTitle("Custom"), 
                                         PreviewUrl = "NewCustom", 
                                         CreateDocument = CreateCustomDrawing,
                                         Rows = 1,
                                         Columns = 1,
                                         Color = "#d44949"
                                     }
                                    


                            }
                        },




                 
                      new GalleryGroup()
                        {
                            Title = GetTitle("Templates"),
                            Items =
                            {

                                     
                                   new FileGalleryItem()
                                        {
                                            // Template items carry no creation delegate. FileUrl
                                            // names the file to open, and here it uses the same
                                            // key string as PreviewUrl. The "Cycle" title is
                                            // reused by a sample below with a different key
                                            // ("SampleCycle"), so titles cannot identify items and
                                            // the file key is what tells them apart.
                                            Title = GetTitle("FlowChartSketch"), 
                                            PreviewUrl = "TemplateFlowChartSketch",
                                            FileUrl = "TemplateFlowChartSketch", 
                                            Rows = 2,
                                            Columns = 3,
                                            Color = "#bf0000"
                                        },
                                  new FileGalleryItem()
                                        {
                                            Title = GetTitle("Swimlanes"), 
                                            PreviewUrl = "TemplateSwimlanes",
                                            FileUrl = "TemplateSwimlanes", 
                                            Rows = 1,
                                            Columns = 2,
                                            Color = "#ff86fc"
                                        },

                                       new FileGalleryItem()
                                        {
                                            Title = GetTitle("Cycle"), 
                                            PreviewUrl = "TemplateCycle",
                                            FileUrl = "TemplateCycle", 
                                            Rows = 1,
                                            Columns = 1,
                                            Color = "#ff8686"
                                        },

                               
                                    new FileGalleryItem()
                                        {
                                            Title = GetTitle("BasicFlowChart"), 
                                            PreviewUrl = "TemplateFlowChart",
                                            FileUrl = "TemplateFlowChart", 
                                            Rows = 2,
                                            Columns = 2,
                                            Color = "#b286ff"
                                        },

                                    new FileGalleryItem()
                                        {
                                            Title = GetTitle("FaultTree"), 
                                            PreviewUrl = "TemplateFaultTree",
                                            FileUrl = "TemplateFaultTree", 
                                            Rows = 1,
                                            Columns = 2,
                                            Color = "#86c3ff"
                                        },
                                        new FileGalleryItem()
                                        {
                                            Title = GetTitle("RoomFloorPlan"), 
                                            PreviewUrl = "TemplateRoom",
                                            FileUrl = "TemplateRoom", 
                                            Rows = 1,
                                            Columns = 2,
                                            Color = "#3eddb0"
                                        },
                                     new FileGalleryItem()
                                        {
                                            Title = GetTitle("DialogMockup"), 
                                            PreviewUrl = "TemplateMockUp",
                                            FileUrl = "TemplateMockUp", 
                                            Rows = 1,
                                            Columns = 2,
                                            Color = "#aee44b"
                                        },
                                    new FileGalleryItem()
                                        {
                                            Title = GetTitle("VennChart"), 
                                            PreviewUrl = "TemplateVenn",
                                            FileUrl = "TemplateVenn", 
                                            Rows = 1,
                                            Columns = 1,
                                            Color = "#efc36b"
                                        },
                                       new FileGalleryItem()
                                        {
                                            Title = GetTitle("VennChart4"), 
                                            PreviewUrl = "TemplateVenn4",
                                            FileUrl = "TemplateVenn4", 
                                            Rows = 1,
                                            Columns = 1,
                                            Color = "#ff8f86"
                                        }






                            }
                        },
                      new GalleryGroup()
                        {
                            Title = GetTitle("Samples"),
                            Items =
                            {

                                    new FileGalleryItem()
                                        {
                                            // Every sample item has the color "#808080", unlike
                                            // the individually colored blank and template items.
                                            // Only titles, keys and tile sizes differ. This group
                                            // holds twelve items, against ten blank items and nine
                                            // templates.
                                            Title = GetTitle("MindMapSample"), 
                                            PreviewUrl = "SampleMindMap", 
                                            FileUrl = "SampleMindMap", 
                                            Rows = 3, 
                                            Columns = 4,
                                            Color = "#808080"
                                        },
                                    new FileGalleryItem()
                                        {
                                            Title = GetTitle("OrderProcessing"), 
                                            PreviewUrl = "SampleOrderProcessing",  
                                            FileUrl = "SampleOrderProcessing",
                                            Rows = 2, 
                                            Columns = 4,
                                            Color = "#808080"
                                        },
                                      new FileGalleryItem()
                                        {
                                            Title = GetTitle("LivingRoom"), 
                                            PreviewUrl = "SampleLivingRoom",
                                            FileUrl = "SampleLivingRoom", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                        },
                                        new FileGalleryItem()
                                        {
                                            Title = GetTitle("OfficePlan"), 
                                            PreviewUrl = "SampleOfficePlan",
                                            FileUrl = "SampleOfficePlan", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                        },
                                        new FileGalleryItem()
                                        {
                                            Title = GetTitle("Bpmn"), 
                                            PreviewUrl = "SampleBpmn", 
                                            FileUrl = "SampleBpmn", 
                                            Rows = 2, 
                                            Columns = 4,
                                            Color = "#808080"

                                        },
                                          new FileGalleryItem()
                                        {
                                            Title = GetTitle("WaterCycle"), 
                                            PreviewUrl = "SampleWaterCycle",
                                            FileUrl = "SampleWaterCycle", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                        },
                                          new FileGalleryItem()
                                        {
                                            Title = GetTitle("Graph"), 
                                            PreviewUrl = "SampleGraph",
                                            FileUrl = "SampleGraph", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                        },
                                          new FileGalleryItem()
                                        {
                                            Title = GetTitle("SDL"), 
                                            PreviewUrl = "SampleSDL", 
                                            FileUrl = "SampleSDL", 
                                            Rows = 2, 
                                            Columns = 3,
                                            Color = "#808080"
                                        },
                                          new FileGalleryItem()
                                        {
                                            Title = GetTitle("ShopCycle"), 
                                            PreviewUrl = "SampleShopCycle",
                                            FileUrl = "SampleShopCycle", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                        },
                                        new FileGalleryItem()
                                        {
                                            Title = GetTitle("Cycle"), 
                                            PreviewUrl = "SampleCycle",
                                            FileUrl = "SampleCycle", 
                                            Rows = 1, 
                                            Columns = 1,
                                            Color = "#808080"
                                        },
                                        new FileGalleryItem()
                                        {
                                            Title = GetTitle("SketchMindMap"), 
                                            PreviewUrl = "SampleMindMapSketch", 
                                            FileUrl = "SampleMindMapSketch", 
                                            Rows = 2, 
                                            Columns = 2,
                                            Color = "#808080"
                                            },
                                             new FileGalleryItem()
                                        {
                                            Title = GetTitle("MindMapElements"), 
                                            PreviewUrl = "SampleMindMap2", 
                                            FileUrl = "SampleMindMap2", 
                                            Rows = 1, 
                                            Columns = 2,
                                            Color = "#808080"
                                            }
                                }

                        
                        }
                        }
                        // Ends the list initializer. All three groups and their items exist before
                        // the list is returned.
                        ;

            // Returns the freshly built list. The caller receives its own instance to keep or
            // change.
            return list;
        }







           /// <summary>
           /// Looks up a localized string in the "GalleryItem" section, passing the identifier both
           /// as the key and as the third argument. The lookup goes through
           /// LocalizationService.Current on every call, so it uses whichever service is current at
           /// that moment.
           /// </summary>
           private string GetTitle(string ident)
        {

            // Each title causes one lookup, so a single GetGroups call makes three group lookups
            // plus one per item.
            return LocalizationService.Current.GetString("GalleryItem",
                        ident, ident);
        }


        /// <summary>
        /// Treats the culture as metric unless its name is one of three English cultures. The test
        /// is an exact string match, so "en-US" counts as inch-based while "en-AU", "fr-CA" or a
        /// neutral "en" count as metric. Every helper below calls this again, so one page setup
        /// reads the culture several times.
        /// </summary>
        private bool IsMetric()
        {
            // Lowercasing makes the comparison ignore case: "en-US" becomes "en-us" and matches
            // the first literal.
            string culture = CultureInfo.CurrentCulture.Name.ToLower();
            // Returns true only when the name matches none of the three literals. Adding another
            // inch-based culture means adding one more inequality here.
            return culture != "en-us" && culture != "en-gb" && culture != "en-ca";
        }

        /// <summary>
        /// Chooses the drawing measure unit for a new page. The unit is centimeters for metric
        /// cultures and inches otherwise, even though margins and grid steps below are expressed in
        /// millimeters or inches before conversion.
        /// </summary>
        private MeasureUnit GetUnits()
        {

            // Picks the unit directly from IsMetric, so it follows the same three-culture rule as
            // paper size and grid step.
            return IsMetric() ? MeasureUnit.Centimeter : MeasureUnit.Inch;
        }

        /// <summary>
        /// Builds page margins from one value converted into MeasureUnit.DefaultUnit, the unit the
        /// Margins constructor receives here. Metric gives 5 mm and inch-based gives 0.2 in, which
        /// is 5.08 mm, so the two are nearly equal.
        /// </summary>
        private Margins GetMargins()
        {

            // Same culture test as the other helpers. Margins, paper, units and grid therefore
            // always change together.
            if (IsMetric())
            {
                // Converts 5.0 millimeters into the default unit before building Margins. Passing
                // the raw 5.0 would read it in whatever DefaultUnit is.
                return new Margins(MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 5.0));

            }
            else
            {
                // Inch-based cultures get 0.2 inch, converted the same way, so the stored value is
                // in the same unit as the metric branch.
                return new Margins(MeasureUnit.Inch.ConvertTo(MeasureUnit.DefaultUnit, 0.2));
            }

        }

        /// <summary>
        /// A4 for metric cultures and US Letter for the three inch-based ones, following the same
        /// IsMetric rule.
        /// </summary>
        private PaperSize GetPaperSize()
        {
            // Evaluated again on every call, so a culture change between page creations gives
            // different paper sizes.
            if (IsMetric())
                return PaperSize.A4;
            else
                return PaperSize.USLetter;
        }

     


        /// <summary>
        /// Returns the grid spacing for new pages, in MeasureUnit.DefaultUnit. Metric uses 5 mm and
        /// inch-based uses a quarter inch, 6.35 mm. The circuit page does not use this and sets its
        /// own spacing.
        /// </summary>
        private double GetGridStep()
        {
            // Uses the same culture test as GetMargins, so the metric grid step and the metric
            // margin are both 5 mm.
            if (IsMetric())
            {
                // 5 millimeters converted to the default unit. Page.GridSpacing receives the
                // converted number, not millimeters.
                return MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 5.0);

            }
            else
            {
                // 0.25 inch converted to the default unit, so an inch-based grid lines up with
                // quarter-inch marks.
                return MeasureUnit.Inch.ConvertTo(MeasureUnit.DefaultUnit, 0.25);
            }

        }


        /// <summary>
        /// Creates an empty flow chart: a flow chart document type plus one page with a dynamic,
        /// visible, snapping grid, a 5-degree snap angle, culture-based paper, units, margins and
        /// grid, a page that can grow, and automatic layout off. Network, UML and site map
        /// documents use the same page settings and differ only in document type.
        /// </summary>
        private Document CreateFlowChart()
        {
            // The document type is set in the initializer, before any page is added.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.FlowChartDocumentType()
            };


            // Adds the only page. Each helper call in the initializer checks IsMetric on its own,
            // so all four values agree as long as the culture does not change during this
            // statement.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });
            // Returns the new document. Nothing here keeps a reference to it.
            return doc;

        }

        /// <summary>
        /// Creates a network diagram with the same page settings as the flow chart, including the
        /// 5-degree snap and automatic layout off.
        /// </summary>
        private Document CreateNetwork()
        {
            // Uses the network diagram document type from the FlowCharts namespace.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.NetworkDiagramDocumentType()
            };


            // Page settings match CreateFlowChart exactly. A change to one usually needs the same
            // change in the others that share these values.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });
            // Returns the new document with its single page.
            return doc;

        }

        /// <summary>
        /// Creates a floor plan. Its page matches the flow chart page except the snap angle is 1
        /// degree, so rotations snap to whole degrees rather than 5-degree steps.
        /// </summary>
        private Document CreateFloorPlan()
        {
            // Uses the floor plan document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FloorPlans.FloorPlanDocumentType()
            };


            // SnapAngle 1 is the only difference from the flow chart page. Grid, units and margins
            // still follow the culture.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 1,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });
            // Returns the floor plan document.
            return doc;

        }


        /// <summary>
        /// Creates a UML diagram with page settings identical to the flow chart, differing only in
        /// the UML document type.
        /// </summary>
        private Document CreateUml()
        {
            // Uses the UML document type from the FlowCharts namespace.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.UmlDocumentType()
            };


            // Same grid, snap angle, paper, units, margins, growth and layout settings as the flow
            // chart page.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });
            // Returns the UML document.
            return doc;

        }

        /// <summary>
        /// Creates a GUI mockup page. Unlike the flow chart group it sets IsInfinite to false and
        /// leaves CanGrow unset, so growth keeps whatever value Page has by default. Grid and
        /// snapping are otherwise the same as the flow chart.
        /// </summary>
        private Document CreateMockUp()
        {
            // Uses the mockup document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.MockupChartDocumentType()
            };


            // Adds the mockup page. IsInfinite replaces the CanGrow setting used by the other
            // grid-based documents.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                IsInfinite = false,
                LayoutAutoUpdate = false

            });


            // Returns the mockup document.
            return doc;
        }
        /// <summary>
        /// Creates a site map with the same page settings as the flow chart.
        /// </summary>
        private Document CreateSiteMap()
        {
            // Uses the site map document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.SiteMapDocumentType()
            };


            // Same page setup as CreateFlowChart, with a 5-degree snap and automatic layout off.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });
            // Returns the site map document.
            return doc;

        }

        /// <summary>
        /// Creates a general-purpose drawing using GeneralDocumentType, which is named without a
        /// namespace and so resolves through the file's using directives. Its page matches the
        /// floor plan page, with a 1-degree snap.
        /// </summary>
        private Document CreateCustomDrawing()
        {
            // The only creator here whose document type is not written with its full namespace.
            Document doc = new Document
            {
                DocumentType = new GeneralDocumentType()
            };

            // Same settings as the floor plan page: visible snapping grid, 1-degree snap angle, a
            // page that can grow, and automatic layout off.
            doc.Pages.Add(new Page
            {
                DynamicGrid = true,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 1,
                PaperSize = GetPaperSize(),
                GridSpacing = GetGridStep(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                LayoutAutoUpdate = false

            });

            // Returns the custom drawing document.
            return doc;

        }

        /// <summary>
        /// Creates a mind map page with the grid hidden and snapping off, and LayoutAutoUpdate set
        /// to true. That is the reverse of the grid-based documents. GridSpacing is not set, so the
        /// page keeps its default spacing if the grid is turned on later.
        /// </summary>
        private Document CreateNewMindMap()
        {
            // Uses the mind map document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.MindMapDocumentType()
            };


            // IsInfinite is false and CanGrow is true, the same pair used for org charts. Paper,
            // units and margins still follow the culture.
            doc.Pages.Add(new Page
            {
                DynamicGrid = false,
                ShowGrid = false,
                SnapToGrid = false,
                SnapAngle = 5,
                PaperSize = GetPaperSize(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                IsInfinite = false,
                LayoutAutoUpdate = true
            });
            // Returns the mind map document.
            return doc;


        }

        /// <summary>
        /// Creates an org chart page with the same settings as the mind map: grid and snapping off,
        /// automatic layout on, a finite page that can grow.
        /// </summary>
        private Document CreateNewOrgChart()
        {
            // Uses the organizational chart document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.OrganizationalChartDocumentType()
            };
            // SnapAngle is still set to 5 even though SnapToGrid is false. Each property is
            // assigned on its own.
            doc.Pages.Add(new Page
            {
                DynamicGrid = false,
                ShowGrid = false,
                SnapToGrid = false,
                SnapAngle = 5,

                PaperSize = GetPaperSize(),
                DrawingMeasureUnit = GetUnits(),
                Margins = GetMargins(),
                CanGrow = true,
                IsInfinite = false,
                LayoutAutoUpdate = true

            });

            // Returns the org chart document.
            return doc;

        }
        /// <summary>
        /// Creates a circuit drawing. Its grid is visible and snapping but not dynamic, its snap
        /// angle is 45 degrees, and its grid spacing is fixed at 2 mm converted to the default unit
        /// whatever the culture. Margins and CanGrow are not set, so those keep Page's defaults,
        /// while paper size and units still follow the culture.
        /// </summary>
        private Document CreateCircuit()
        {
            // Uses the circuit document type.
            Document doc = new Document
            {
                DocumentType = new Belrelio.Diagrams.FlowCharts.CircuitDocumentType()
            };

            // The fixed 2 mm spacing means inch-based cultures get a metric grid on inch units:
            // about 0.079 inch per step, not the quarter inch GetGridStep would give.
            doc.Pages.Add(new Page
            {
                DynamicGrid = false,
                ShowGrid = true,
                SnapToGrid = true,
                SnapAngle = 45,
                PaperSize = GetPaperSize(),
                DrawingMeasureUnit = GetUnits(),
                LayoutAutoUpdate = false,
                GridSpacing = Belrelio.Drawing.MeasureUnit.Millimeter.ConvertTo(Belrelio.Drawing.MeasureUnit.DefaultUnit, 2)

            });


            // Returns the circuit document.
            return doc;
        }


   

        
    }




}
