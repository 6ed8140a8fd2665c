/*
 * Serves as the designer's root model. The constructor creates the file model and the view-state
 * model on the shared container, with a back-reference to this model, and relays DocumentModel
 * changes as SelectedDocument changes. Tool, toolbox and page-property child models are fetched
 * through GetChildModel when read. The rest of the class supplies the option lists that the
 * designer's pickers bind to: fills, gradients, line styles, fonts, paper sizes, route types and
 * themes. Some lists are built once and cached; others are rebuilt on every read. Static builders
 * configure a ThemeBuilder for each bundled theme.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The base class owns the open document models and the current DocumentModel; this class adds
    /// the designer's child models and picker lists on top of it.
    /// </summary>
    public class DesignerModel : DesignerModelBase<DocumentModel>, IRootModel
    {
        public DesignerModel(IContainer container) : base(container)
        {
            FileModel = new DesignerFileModel(container, this);
            AppViewStateModel = new AppViewStateModel(container, this);
            Strings = new DesignerStrings();
            Captions = new DesignerCaptions();
            // SelectedDocument has no storage of its own. Re-raising its name whenever
            // DocumentModel changes keeps bindings to either name in step, including when the
            // change comes from the setter below.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(DocumentModel))
                {
                    RaisePropertyChanged(nameof(SelectedDocument));
                }
            };
        }

        /// <summary>
        /// The document of the selected tab, under the name of the designer's tab view.
        /// </summary>
        public DocumentModel SelectedDocument
        {
            get { return DocumentModel; }
            set { DocumentModel = value; }
        }

        /// <summary>
        /// The captions of the panes.
        /// </summary>
        public DesignerStrings Strings { get; private set; }

        /// <summary>
        /// The captions and tooltips of the designer's tool bar and pane tabs.
        /// </summary>
        public DesignerCaptions Captions { get; private set; }

        /// <summary>
        /// Built on first use: the toolbox set loads in the background from then on.
        /// </summary>
        public ToolboxModel ToolboxModel
        {
            get { return GetChildModel<ToolboxModel>(); }
        }

        public ToolboxEditorModel ToolboxEditor
        {
            get { return GetChildModel<ToolboxEditorModel>(); }
        }

        public ToolModel ToolModel
        {
            get { return GetChildModel<ToolModel>(); }
        }

        /// <summary>
        /// The page properties pane's model: the settings of the selected document's page.
        /// </summary>
        public PagePropertiesModel Model
        {
            get { return GetChildModel<PagePropertiesModel>(); }
        }

        /// <summary>
        /// The file commands (New, Open, Save, Print, Export) and the saved application state.
        /// </summary>
        public DesignerFileModel FileModel { get; private set; }

        /// <summary>
        /// The application commands; the desktop designer's key bindings reach New, Open, Save and
        /// Print through it.
        /// </summary>
        public DesignerFileModel AppModel
        {
            get { return FileModel; }
        }

        public AppViewStateModel AppViewStateModel { get; private set; }

        /// <summary>
        /// True as soon as one open document model reports unsaved changes; an empty document
        /// collection gives false.
        /// </summary>
        public bool HasModifiedDocuments()
        {
            return DocumentModels.Any(d => d.IsDocumentModified);
        }

        private FillPattern transparentFill;
        /// <summary>
        /// Created on the first read and cached, so every caller shares one transparent SolidFill
        /// instance.
        /// </summary>
        public FillPattern TransparentFill
        {
            get
            {
                if (transparentFill == null)
                {
                    transparentFill = new SolidFill(Colors.Transparent);
                }
                return transparentFill;
            }
        }

        private List<FillPattern> fills;
        /// <summary>
        /// Built once on first read and cached. The same mutable list is also returned through
        /// BasicColors, so a change made through either name shows in both.
        /// </summary>
        public List<FillPattern> Fills 
        {
            get
            {
                if (fills == null)
                {
                    fills = new List<FillPattern>();
                    // The first row is greys: hue 0 and saturation 0, with value (brightness)
                    // rising from 0 (black) in steps of 0.1 while it stays at or below 1.
                    for (double value = 0; value <= 1; value += 0.1)
                    {
                        fills.Add(new SolidFill(new HSVColor(0, 0, value, 1).ToArgb().ToColor()));
                    }
                    // Saturation takes 1, then 0.7; the next value, 0.4, fails the 0.5 test. Each
                    // pass adds 18 hues (0, 20, ..., 340) at full brightness, so this part
                    // contributes 36 colours.
                    for (double saturation = 1; saturation >= 0.5; saturation -= 0.3)
                    {
                        for (int hue = 0; hue < 360; hue += 20)
                        {
                            fills.Add(new SolidFill(new HSVColor(hue, saturation, 1, 1).ToArgb().ToColor()));
                        }
                    }
                }
                return fills;
            }
        }

        /// <summary>
        /// The fill picker's plain colours: the same list as Fills.
        /// </summary>
        public List<FillPattern> BasicColors
        {
            get { return Fills; }
        }

        /// <summary>
        /// The fill picker's gradients: the same list as GradientFills.
        /// </summary>
        public List<FillPattern> Gradients
        {
            get { return GradientFills; }
        }

        private List<FillPattern> gradientFills;
        /// <summary>
        /// Built once on first read and cached. Two LinearFills are made for each of 18 hues,
        /// stepping 20 from 0 to 340, giving 36 entries with the same angle argument of 90. The
        /// first of each pair runs from saturation 0.3 / value 1 to 0.9 / 0.8. The second is
        /// softer, running from 0.2 / 1 to 0.7 / 0.9.
        /// </summary>
        public List<FillPattern> GradientFills 
        {
            get
            {
                if (gradientFills == null)
                {
                    gradientFills = new List<FillPattern>();
                    for (int hue = 0; hue < 360; hue += 20)
                    {
                        gradientFills.Add(new LinearFill(new HSVColor(hue, 0.3, 1, 1).ToArgb().ToColor(), new HSVColor(hue, 0.9, 0.8, 1).ToArgb().ToColor(), 90));
                        gradientFills.Add(new LinearFill(new HSVColor(hue, 0.2, 1, 1).ToArgb().ToColor(), new HSVColor(hue, 0.7, 0.9, 1).ToArgb().ToColor(), 90));
                    }
                }
                return gradientFills;
            }
        }

        /// <summary>
        /// Passes through the static list on LinePattern, so every designer model sees the same
        /// instance.
        /// </summary>
        public IReadOnlyList<LinePattern> LinePatterns
        {
            get
            {
                return LinePattern.LinePatterns;
            }
        }

        public IList<LineCap> Caps
        {
            get
            {
                return LineCap.Caps;
            }
        }

        /// <summary>
        /// A new list is built on each read, so repeated reads return different instances holding
        /// the same two values.
        /// </summary>
        public IList<PageOrientation> PageOrientations
        {
            get
            {
                return new List<PageOrientation>() {PageOrientation.Landscape, PageOrientation.Portrait};
            }
        }

        public IList<MeasureUnit> Units
        {
            get
            {
                return MeasureUnit.StandardUnits;
            }
        }

        /// <summary>
        /// Per-instance list exposed as IList; callers that add or remove widths change what this
        /// model offers from then on.
        /// </summary>
        private List<double> lineWidths = new List<double>() { 0.5, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0 };
        public IList<double> LineWidths
        {
            get
            {
                return lineWidths;
            }
        }

        /// <summary>
        /// The font families offered in the picker; the theme builders below use names from this
        /// same set.
        /// </summary>
        private List<string> fonts = new List<string>() { "Arial", "Arial Black", "Arial Narrow", "Comic Sans MS", "Courier New", "Georgia", "Lucida Sans Unicode", "Times New Roman", "Trebuchet MS", "Verdana" };
        public List<string> Fonts
        {
            get
            {
                return fonts;
            }
        }

        private List<double> fontSizes = new List<double>() 
            { 6.0,  7.0,  8.0,  9.0, 10.0, 11.0, 12.0, 13.0, 14.0, 
             16.0, 18.0, 20.0, 22.0, 24.0, 26.0, 28.0, 36.0, 48.0, 72.0 };
        public List<double> FontSizes
        {
            get
            {
                return fontSizes;
            }
        }

        ObservableCollection<PaperSize> paperSizes;
        /// <summary>
        /// Copied from PaperSize.StandardSizes into an ObservableCollection on first read. Later
        /// edits to the collection therefore raise change notifications without touching the static
        /// source list.
        /// </summary>
        public IList<PaperSize> PaperSizes
        {
            get
            {
                if (paperSizes == null)
                {
                    paperSizes = new ObservableCollection<PaperSize>(PaperSize.StandardSizes);
                }
                return paperSizes;
            }
        }

        /// <summary>
        /// The order here is the order the theme picker shows, with the default theme first. The
        /// list holds 12 themes, among them the sketch variants of Mono, Classic and Pastels.
        /// </summary>
        private IList<DocumentTheme> BuildThemes()
        {
            return new List<DocumentTheme>()
            {
                ThemeBuilder.BuildDefaultTheme(),
                BuildMonoTheme(true),
                BuildClassicTheme(),
                BuildClassicTheme(true),
                BuildBrightTheme(),
                BuildPastelsTheme(),
                BuildPastelsTheme(true),
                BuildMonoTheme(),
                BuildSlateTheme(),
                BuildGreenTheme(),
                BuildRedTheme(),
                BuildBlueTheme()
            };
        }

        private DocumentTheme CreateColorTheme(string name, double hue)
        {
            return new ThemeBuilder()
            {
                ThemeName = name,
                MainColor = new HSVColor(hue, 0.3, 1, 1).ToArgb().ToColor(),
                FillColor = new HSVColor(hue, 0.3, 1, 1).ToArgb().ToColor(),
                FontFamily = "Arial",
                TextColor = new HSVColor(hue, 1, 0.5, 1).ToArgb().ToColor(),
                StrokeColor = Colors.Green,
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0.6,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = hue,
                HueStep = 0,
                SaturationStep = -0.1,
            }.Build();
        }
        
        private IList<DocumentTheme> themes;
        public IList<DocumentTheme> Themes
        {
            get
            {
                // Built on the first read only; later reads return the cached list, so each theme
                // object keeps its identity.
                return themes ?? (themes = BuildThemes());
            }
        }

        /// <summary>
        /// Rebuilt on every read with the four route types in a fixed order: straight, stepped,
        /// rounded stepped, curved.
        /// </summary>
        public IList<Drawing.Connections.ConnectionRouteType> RouteTypes
        {
            get
            {
                return new List<Drawing.Connections.ConnectionRouteType>()
                {
                    Drawing.Connections.ConnectionRouteType.Straight,
                    Drawing.Connections.ConnectionRouteType.Stepped,
                    Drawing.Connections.ConnectionRouteType.RoundedStepped,
                    Drawing.Connections.ConnectionRouteType.Curved
                };
            }
        }

        /// <summary>
        /// Looks the name up in the "Themes" group, passing the name itself as both key and default
        /// text.
        /// </summary>
        protected static string Localize(string name)
        {
            return LocalizationManager.GetString("Themes", name, name);
        }

        /// <summary>
        /// With isSketch set, the name becomes "Sketch", the font changes and IsSketch is passed
        /// on; otherwise it is "Mono". The generated settings hold hue and saturation at 0 and
        /// start at value 1 with a step of -0.1, producing grey fills only.
        /// </summary>
        public static DocumentTheme BuildMonoTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize(isSketch ? "Sketch" : "Mono"),
                MainColor = Colors.Black,
                FillColor = Colors.LightGray,
                FontFamily = isSketch ? "Comic Sans MS" : "Georgia",
                TextColor = Colors.Black,
                StrokeColor = Colors.Black,
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 0,
                HueStep = 0,
                GeneratedValue = 1,
                ValueStep = -0.1,
                IsSketch = isSketch
            }.Build();
        }
        
        /// <summary>
        /// Unlike the other builders, this one turns on generated strokes rather than fills. It
        /// starts at hue 120 with a hue step of 30 at full saturation and keeps white as the base
        /// fill. The sketch flag appends " sketch" to the name key.
        /// </summary>
        public static DocumentTheme BuildClassicTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Classic" + (isSketch ? " sketch" : "")),
                MainColor = Colors.Black,
                FillColor = Colors.White,
                FontFamily = isSketch ? "Comic Sans MS" : "Verdana",
                TextColor = Colors.Black,
                StrokeColor = Colors.Black,
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 1,
                GenerateFills = false,
                GenerateGradientFills = false,
                GenerateStrokes = true,
                GeneratedHue = 120,
                HueStep = 30,
                IsSketch = isSketch
            }.Build();
        }
        
        /// <summary>
        /// The only bundled theme that turns on generated gradient fills. It also uses the Arrow4
        /// end cap. Hue starts at 0 and steps by 40 at full saturation, with orange as the base
        /// fill.
        /// </summary>
        public static DocumentTheme BuildBrightTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Bright" + (isSketch ? " sketch" : "")),
                MainColor = Colors.Black,
                FillColor = Colors.Orange,
                FontFamily = isSketch ? "Comic Sans MS" : "Verdana",
                TextColor = Colors.Black,
                StrokeColor = Colors.Black,
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow4,
                GeneratedSaturation = 1,
                GenerateFills = true,
                GenerateGradientFills = true,
                GenerateStrokes = false,
                GeneratedHue = 0,
                HueStep = 40,
                IsSketch = isSketch
            }.Build();
        }
        
        /// <summary>
        /// Generated saturation is kept low at 0.3 and hue steps by 45 from 0. The base fill is a
        /// near-white grey of 242 in each channel, and main and stroke colours are dark grey.
        /// </summary>
        public static DocumentTheme BuildPastelsTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Pastels" + (isSketch ? " sketch" : "")),
                MainColor = Colors.DarkGray,
                FillColor = Color.FromArgb(255, 242, 242, 242),
                FontFamily = isSketch ? "Comic Sans MS" : "Trebuchet MS",
                TextColor = Colors.Black,
                StrokeColor = Colors.DarkGray,
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow4,
                GeneratedSaturation = 0.3,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 0,
                HueStep = 45,
                IsSketch = isSketch
            }.Build();
        }

        /// <summary>
        /// Hue stays at 200 and saturation at 0.22. Main and stroke colours share the dark shade
        /// (value 0.30) and the fill is the light shade (value 0.90). The generated values start at
        /// 0.44 and rise by 0.05.
        /// </summary>
        public static DocumentTheme BuildSlateTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Slate" + (isSketch ? " sketch" : "")),
                MainColor = new HSVColor(200, 0.22, 0.30, 1).ToArgb().ToColor(),
                FillColor = new HSVColor(200, 0.22, 0.90, 1).ToArgb().ToColor(),
                FontFamily = isSketch ? "Comic Sans MS" : "Georgia",
                TextColor = Colors.Black,
                StrokeColor = new HSVColor(200, 0.22, 0.30, 1).ToArgb().ToColor(),
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0.22,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 200,
                HueStep = 0,
                GeneratedValue = 0.44,
                ValueStep = 0.05,
                IsSketch = isSketch
            }.Build();
        }

        /// <summary>
        /// Saturation is fixed at 0.9, since its step is 0, and hue steps by 10 from 0. The stroke
        /// is a much darker red (value 0.2) than the main colour (value 0.4).
        /// </summary>
        public static DocumentTheme BuildRedTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Red" + (isSketch ? " sketch" : "")),
                MainColor = new HSVColor(0, 0.9, 0.4, 1).ToArgb().ToColor(),
                FillColor = new HSVColor(0, 0.9, 0.9, 1).ToArgb().ToColor(),
                FontFamily = isSketch ? "Comic Sans MS" : "Georgia",
                TextColor = Colors.Black,
                StrokeColor = new HSVColor(0, 1, 0.2, 1).ToArgb().ToColor(),
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0.9,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 0,
                HueStep = 10,
                SaturationStep = 0,
                IsSketch = isSketch
            }.Build();
        }
        
        /// <summary>
        /// Hue is fixed at 120. Saturation starts at 0.6 and steps by -0.06. Text uses full
        /// saturation at value 0.5 and the stroke the same hue at value 0.2.
        /// </summary>
        public static DocumentTheme BuildGreenTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Green" + (isSketch ? " sketch" : "")),
                MainColor = new HSVColor(120, 0.3, 1, 1).ToArgb().ToColor(),
                FillColor = new HSVColor(120, 0.3, 1, 1).ToArgb().ToColor(),
                FontFamily = isSketch ? "Comic Sans MS" : "Times New Roman",
                TextColor = new HSVColor(120, 1, 0.5, 1).ToArgb().ToColor(),
                StrokeColor = new HSVColor(120, 1, 0.2, 1).ToArgb().ToColor(),
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0.6,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 120,
                HueStep = 0,
                SaturationStep = -0.06,
                IsSketch = isSketch
            }.Build();
        }

        /// <summary>
        /// Same settings as the green theme at hue 195, with Arial as the non-sketch font.
        /// </summary>
        public static DocumentTheme BuildBlueTheme(bool isSketch = false)
        {
            return new ThemeBuilder()
            {
                ThemeName = Localize("Blue" + (isSketch ? " sketch" : "")),
                MainColor = new HSVColor(195, 0.3, 1, 1).ToArgb().ToColor(),
                FillColor = new HSVColor(195, 0.3, 1, 1).ToArgb().ToColor(),
                FontFamily = isSketch ? "Comic Sans MS" : "Arial",
                TextColor = new HSVColor(195, 1, 0.5, 1).ToArgb().ToColor(),
                StrokeColor = new HSVColor(195, 1, 0.2, 1).ToArgb().ToColor(),
                BackgroundColor = Colors.White,
                HighlightColor = Colors.Black,
                EndCap = LineCap.Arrow2,
                GeneratedSaturation = 0.6,
                GenerateFills = true,
                GenerateGradientFills = false,
                GenerateStrokes = false,
                GeneratedHue = 195,
                HueStep = 0,
                SaturationStep = -0.06,
                IsSketch = isSketch
            }.Build();
        }

        #region IRootModel Members

        /// <summary>
        /// Explicit implementation that passes the call to the public method.
        /// </summary>
        bool IRootModel.HasModifiedDocuments()
        {
            return HasModifiedDocuments();
        }

        #endregion
    }

    /// <summary>
    /// Adds no members; it only fixes ModelSource's type argument to DesignerModel.
    /// </summary>
    public class DesignerModelSource : ModelSource<DesignerModel>
    {
    }
}
