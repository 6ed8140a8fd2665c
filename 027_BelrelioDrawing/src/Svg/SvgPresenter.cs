/*
 * Parses an SVG string and replays it as drawing steps on an IDrawingContext. SafeDraw reads the
 * XML twice through ReadXml. The first pass collects linear and radial gradients into fillPatterns
 * by id. The second pass turns shapes, text, images, groups and use references into closures
 * appended to actionList, and each element's attributes are merged from enclosing groups via
 * argStack and from its inline style. Elements inside defs that carry an id are stored in
 * defsObjects as callbacks that a later use element runs with its own attributes. The trimmed text
 * of the last parsed document is cached, so a repeat call replays actionList without parsing, and
 * setting any default property clears that cache.
 */
namespace Belrelio.Drawing.Svg
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml;

    public class SvgPresenter
    {
        /// <summary>
        /// Key under which a text element's character content is placed in its argument dictionary.
        /// Attribute names and style property names are lowercased before they become keys, and XML
        /// names cannot begin with '#', so no attribute can overwrite it.
        /// </summary>
        private const string textKey = "#VALUE";

        /// <summary>
        /// Gradients from the first parsing pass, keyed by their id attribute and looked up by
        /// FillParse for url(#id) values. The dictionary is not emptied between documents, and a
        /// gradient with a reused id replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, FillPattern> fillPatterns = new Dictionary<string, FillPattern>();
        /// <summary>
        /// True between a defs start tag and its end tag in the second pass. While it is set,
        /// AddAction stores id-bearing elements in defsObjects instead of adding drawing steps.
        /// </summary>
        private bool defsMode;
        /// <summary>
        /// Stored definitions keyed by "#" plus the element id, so a key equals a use element's
        /// xlink:href value such as "#star". The dictionary is recreated on every full parse, so
        /// definitions never carry over from a previous document.
        /// </summary>
        private Dictionary<string, Action<Dictionary<string, string>>> defsObjects;
        /// <summary>
        /// Fill applied by GetFill when an element has no fill attribute; text elements use black
        /// instead, as DrawSvgText shows.
        /// </summary>
        private FillPattern defaultFill;

        /// <summary>
        /// Stroke and font defaults are read by GetPen and GetFont while parsing, and the resolved
        /// pens and fonts are captured inside the drawing steps.
        /// </summary>
        private FillPattern defaultStroke;
        private LinePattern defaultStrokePattern;
        private double defaultStrokeWidth;
        private string defaultFontFamily;
        private double defaultFontSize;
        private bool defaultIsBold;
        private bool defaultIsItalic;

        /// <summary>
        /// Trimmed text of the document that actionList was built from. SafeDraw never caches empty
        /// input, so an empty value means the next call must parse.
        /// </summary>
        private string lastSvg = "";
        /// <summary>
        /// Drawing steps in document order, replayed by RunActionList on each Draw. Group start and
        /// end steps push and pop the context in matched pairs, so the list must be replayed in
        /// full and in order.
        /// </summary>
        private readonly List<Action<IDrawingContext>> actionList = new List<Action<IDrawingContext>>();
        #region Init
        /// <summary>
        /// Each assignment goes through a property setter, which also clears the cache; nothing is
        /// cached yet, so this only sets the starting values.
        /// </summary>
        public SvgPresenter()
        {
            this.DefaultFill = FillPattern.White;
            this.DefaultStroke = FillPattern.Black;
            this.DefaultStrokePattern = LinePattern.Solid;
            this.DefaultStrokeWidth = 1.0;

            this.DefaultFontFamily = "Arial";
            this.DefaultFontSize = 10;
            this.DefaultIsBold = false;
            this.DefaultIsItalic = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting any default clears the cache because the resolved fills, pens and fonts are
        /// baked into the steps of actionList at parse time. Without the reset, a repeat Draw of
        /// the same text would replay the old values.
        /// </summary>
        public FillPattern DefaultFill
        {
            get
            {
                return this.defaultFill;
            }

            set
            {
                this.defaultFill = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Stroke used by GetPen when the element has no stroke attribute.
        /// </summary>
        public FillPattern DefaultStroke
        {
            get
            {
                return this.defaultStroke;
            }

            set
            {
                this.defaultStroke = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Dash style of every pen built by GetPen; no SVG attribute overrides it.
        /// </summary>
        public LinePattern DefaultStrokePattern
        {
            get
            {
                return this.defaultStrokePattern;
            }

            set
            {
                this.defaultStrokePattern = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Pen width used by GetPen when stroke-width is absent.
        /// </summary>
        public double DefaultStrokeWidth
        {
            get
            {
                return this.defaultStrokeWidth;
            }

            set
            {
                this.defaultStrokeWidth = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Font family used by GetFont when font-family is absent. The attribute value is passed
        /// through unchanged, including any quotes or fallback list.
        /// </summary>
        public string DefaultFontFamily
        {
            get
            {
                return this.defaultFontFamily;
            }

            set
            {
                this.defaultFontFamily = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Font size used by GetFont when font-size is absent.
        /// </summary>
        public double DefaultFontSize
        {
            get
            {
                return this.defaultFontSize;
            }

            set
            {
                this.defaultFontSize = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Starting value of the bold flag in GetFont. A font-weight of "bold" sets it, but no
        /// attribute value clears it.
        /// </summary>
        public bool DefaultIsBold
        {
            get
            {
                return this.defaultIsBold;
            }

            set
            {
                this.defaultIsBold = value;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Starting value of the italic flag in GetFont. Only font-style "italic" changes it, and
        /// only to true.
        /// </summary>
        public bool DefaultIsItalic
        {
            get
            {
                return this.defaultIsItalic;
            }

            set
            {
                this.defaultIsItalic = value;
                this.ClearCache();
            }
        }
        #endregion

        #region Utils
        /// <summary>
        /// Turns an SVG length or number into pixels. A trailing '%' is removed first and later
        /// scales the result by 0.01. Then a two-letter suffix is removed if
        /// MeasureUnit.ByShortName recognizes it, and the number is converted from that unit to
        /// pixels. The suffix is only looked for when at least one character precedes it, so "5px"
        /// is split while "px" alone is not. Text that fails to parse yields 0, because TryParse
        /// leaves res at zero. Example: "50%" parses 50 in the default unit, converts it, and
        /// multiplies by 0.01.
        /// </summary>
        private double DoubleParse(string s)
        {
            bool isPercent = false;
            if (s.EndsWith("%"))
            {
                isPercent = true;
                s = s.Substring(0, s.Length - 1);
            }

            MeasureUnit unit = MeasureUnit.DefaultUnit;
            if (s.Length > 2 && char.IsLetter(s[s.Length - 1]) && char.IsLetter(s[s.Length - 2]))
            {
                string sUnit = s.Substring(s.Length - 2, 2);
                MeasureUnit parsedUnit = MeasureUnit.ByShortName(sUnit);
                if (parsedUnit != null)
                {
                    unit = parsedUnit;
                    s = s.Substring(0, s.Length - 2).Trim();
                }
            }

            double res;
            // The number is read with '.' as the decimal separator whatever the machine's culture
            // is.
            double.TryParse(
                s,
                NumberStyles.Any,
                new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } },
                out res);

            return MeasureUnit.ConvertTo(unit, MeasureUnit.Pixel, res) * (isPercent ? 0.01 : 1.0);
        }

        /// <summary>
        /// Drops one trailing '%' before DoubleParse, so unlike DoubleParse the value is not
        /// scaled: "50%" gives the converted value of 50 rather than 0.01 times it.
        /// </summary>
        private double DoubleProcentParse(string s)
        {
            if (s.EndsWith("%"))
            {
                s = s.Substring(0, s.Length - 1);
            }

            return this.DoubleParse(s);
        }

        /// <summary>
        /// Any text that is not an integer yields 0, since int.TryParse sets its out value to zero
        /// on failure; "1.0" therefore also reads as 0. Parsing uses the current culture.
        /// </summary>
        private int IntParse(string s)
        {
            int res;
            int.TryParse(s, out res);
            return res;
        }

        /// <summary>
        /// A value of the form url(#name) resolves to a gradient collected in the first pass. For
        /// "url(#g1)", which has length 8, Substring(5, 2) yields "g1". An unknown name, or any
        /// other text, falls through to ColorParse with the whole string.
        /// </summary>
        private FillPattern FillParse(string s)
        {
            if (s.StartsWith("url(#") && s.EndsWith(")"))
            {
                string patternName = s.Substring(5, s.Length - 6);
                if (this.fillPatterns.ContainsKey(patternName))
                {
                    return this.fillPatterns[patternName];
                }
            }

            return new SolidFill(this.ColorParse(s));
        }

        /// <summary>
        /// "none" in any letter case maps to a color with zero alpha, so the shape is still drawn
        /// but its fill or stroke is invisible. Every other value is resolved by
        /// ColorUtils.GetColorFromName.
        /// </summary>
        private Color ColorParse(string s)
        {
            if (s.ToLower() == "none")
            {
                return Color.FromArgb(0, 0, 0, 0);
            }

            return ColorUtils.GetColorFromName(s);
        }

        /// <summary>
        /// Splits an expression into tokens. Each maximal run of letters, digits, '.', '-' and '+'
        /// becomes one token, every other character becomes a one-character token, and plain spaces
        /// are dropped. isIndependentSymbol forces a character to stand alone, and
        /// isInvalidSymbolPair ends a run before the current character depending on the previous
        /// one. Example with the defaults: "translate(10, 20)" gives "translate", "(", "10", ",",
        /// "20", ")". Only the space character is skipped, so tabs and newlines come out as tokens
        /// of their own.
        /// </summary>
        private string[] ExpressionParse(
            string expression, 
            bool toLower = true, 
            Func<char, bool> isIndependentSymbol = null, 
            Func<char, char, bool> isInvalidSymbolPair = null)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return new string[] { };
            }

            if (isIndependentSymbol == null)
            {
                // These defaults never split anything, so without callbacks only IsLexemSymbol
                // decides where tokens end.
                isIndependentSymbol = (a) => false;
            }

            if (isInvalidSymbolPair == null)
            {
                isInvalidSymbolPair = (a, b) => false;
            }

            if (toLower)
            {
                // Lowercasing lets transform names such as skewX match the lowercase cases in
                // GetTransform. GetPath passes false because the case of a path command selects
                // absolute or relative coordinates.
                expression = expression.ToLower();
            }

            var result = new List<string>();
            var array = expression.ToCharArray();

            for (int i = 0; i < array.Length; )
            {
                if (array[i] == ' ')
                {
                    i++;
                    continue;
                }

                if (IsLexemSymbol(array[i]) && !isIndependentSymbol(array[i]))
                {
                    string item = string.Empty;

                    // prev starts as '\0', so the first character of a run is never rejected as a
                    // pair. Every run therefore has at least one character, and i keeps advancing.
                    char prev = '\0';
                    while (i < array.Length && IsLexemSymbol(array[i]) && !isIndependentSymbol(array[i]) && !isInvalidSymbolPair(prev, array[i]))
                    {
                        item += prev = array[i++];  
                    }

                    result.Add(item);
                }
                else
                {
                    result.Add(array[i++] + string.Empty);
                }    
            }

            return result.ToArray();
        }

        /// <summary>
        /// Accepts ASCII letters, digits, '.', '-' and '+', which covers signed numbers, exponents
        /// and function names.
        /// </summary>
        private static bool IsLexemSymbol(char c)
        {
            if (('a' > c || c > 'z') &&
                ('A' > c || c > 'Z') &&
                ('0' > c || c > '9') &&
                c != '.' && c != '-' && c != '+')
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each coordinate is parsed only when its key is present; a missing one keeps the
        /// component from Vector2D.Empty.
        /// </summary>
        private Vector2D GetVector2D(Dictionary<string, string> args, string xName, string yName)
        {
            Vector2D result = Vector2D.Empty;
            if (args.ContainsKey(xName))
            {
                result.X = this.DoubleParse(args[xName]);
            }

            if (args.ContainsKey(yName))
            {
                result.Y = this.DoubleParse(args[yName]);
            }

            return result;
        }

        /// <summary>
        /// Returns defaultValue only when the key is absent. A value that is present but cannot be
        /// parsed gives 0 from DoubleParse.
        /// </summary>
        private double GetDouble(Dictionary<string, string> args, string name, double defaultValue = 0.0)
        {
            if (args.ContainsKey(name))
            {
                return this.DoubleParse(args[name]);
            }

            return defaultValue;
        }

        /// <summary>
        /// Collapses the SVG rx and ry radii into the single corner radius that the rectangle call
        /// takes. Example: rx="4" with ry="8" gives 6, rx="4" alone gives 4, and neither gives 0.
        /// </summary>
        private double GetAvrCornerRadius(Dictionary<string, string> args, string xName, string yName)
        {
            if (args.ContainsKey("rx") && args.ContainsKey("ry"))
            {
                return (this.DoubleParse(args["rx"]) + this.DoubleParse(args["ry"])) / 2.0;
            }
            else if (args.ContainsKey("rx"))
            {
                return this.DoubleParse(args["rx"]);
            }
            else if (args.ContainsKey("ry"))
            {
                return this.DoubleParse(args["ry"]);
            }

            return 0.0;
        }

        /// <summary>
        /// Resolves the fill attribute through FillParse and falls back to DefaultFill when it is
        /// absent.
        /// </summary>
        private FillPattern GetFill(Dictionary<string, string> args)
        {
            if (args.ContainsKey("fill"))
            {
                return this.FillParse(args["fill"]);
            }

            return this.DefaultFill;
        }

        /// <summary>
        /// Falls back to black when the attribute is absent; gradient stop colors are read through
        /// this method.
        /// </summary>
        private Color GetColor(Dictionary<string, string> args, string name)
        {
            if (args.ContainsKey(name))
            {
                return this.ColorParse(args[name]);
            }

            return Colors.Black;
        }

        /// <summary>
        /// Maps text-anchor to the horizontal fraction of the text box that is placed at the
        /// position: start gives 0, middle 0.5 and end 1. Unknown values and a missing attribute
        /// both give 0.
        /// </summary>
        private double GetTextAnchor(Dictionary<string, string> args)
        {
            double result = 0.0;
            if (args.ContainsKey("text-anchor"))
            {
                var s = args["text-anchor"];
                switch(s)
                {
                    case "start": result = 0.0; break;
                    case "middle": result = 0.5; break;
                    case "end": result = 1.0; break;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the pen from stroke and stroke-width, with the defaults filling in for missing
        /// attributes. The dash pattern always comes from DefaultStrokePattern.
        /// </summary>
        private Pen GetPen(Dictionary<string, string> args)
        {
            FillPattern stroke = this.DefaultStroke;
            LinePattern strokePattern = this.DefaultStrokePattern;
            double width = this.DefaultStrokeWidth;

            if (args.ContainsKey("stroke"))
            {
                stroke = this.FillParse(args["stroke"]);
            }

            if (args.ContainsKey("stroke-width"))
            {
                width = this.DoubleParse(args["stroke-width"]);
            }

            return new Pen(stroke, width, strokePattern);
        }

        /// <summary>
        /// Builds the font from the defaults. font-family and font-size override them, and
        /// font-size is parsed as a length, so "12px" works. Only the exact lowercase values "bold"
        /// and "italic" change the flags, so a numeric weight such as "700" leaves the default.
        /// </summary>
        private Font GetFont(Dictionary<string, string> args)
        {
            string fontFamily = this.DefaultFontFamily;
            double fontSize = this.DefaultFontSize;
            bool isBold = this.DefaultIsBold;
            bool isItalic = this.DefaultIsItalic;

            if (args.ContainsKey("font-family"))
            {
                fontFamily = args["font-family"];
            }

            if (args.ContainsKey("font-size"))
            {
                fontSize = this.DoubleParse(args["font-size"]);
            }

            if (args.ContainsKey("font-weight"))
            {
                string weight = args["font-weight"];
                if (weight == "bold")
                {
                    isBold = true;
                }
            }

            if (args.ContainsKey("font-style"))
            {
                string style = args["font-style"];
                if (style == "italic")
                {
                    isItalic = true;
                }
            }

            return new Font(fontFamily, fontSize, isBold, isItalic);
        }

        /// <summary>
        /// Expands an inline style such as "fill:red; stroke-width:2" into separate keys. ReadXml
        /// calls it after the attributes are copied in, so style properties replace attributes of
        /// the same name. Keys are lowercased and trimmed, and values are trimmed but keep their
        /// case. An entry that does not split into exactly two parts on ':' is ignored, so a value
        /// that itself contains a colon is dropped.
        /// </summary>
        private void StyleCorrect(Dictionary<string, string> args)
        {
            if (args.ContainsKey("style"))
            {
                string value = args["style"];
                var split = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var item in split)
                {
                    var prop = item.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (prop.Length == 2)
                    {
                        args[prop[0].ToLower().Trim()] = prop[1].Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Reads a points list as x,y pairs, with commas optional. Example: "10,20 30 40" tokenizes
        /// to "10", ",", "20", "30", "40" and gives (10,20) and (30,40). A trailing x without a y
        /// is dropped by the break. Unlike in GetPath, a '-' does not start a new token here, so
        /// "10-20" stays one token and parses as 0. A missing attribute gives an empty list.
        /// </summary>
        private List<Vector2D> GetPoints(Dictionary<string, string> args, string name)
        {
            if (args.ContainsKey(name))
            {
                List<Vector2D> res = new List<Vector2D>();

                var split = this.ExpressionParse(args[name]);
                for (int i = 0; i < split.Length; )
                {
                    double x = this.DoubleParse(split[i++]);
                    if (i < split.Length && split[i] == ",")
                    {
                        i++;
                    }

                    if (i >= split.Length)
                    {
                        break;
                    }

                    double y = this.DoubleParse(split[i++]);
                    if (i < split.Length && split[i] == ",")
                    {
                        i++;
                    }

                    res.Add(new Vector2D(x, y));
                }

                return res;
            }

            return new List<Vector2D>();
        }

        /// <summary>
        /// Builds the geometry for path data. Each subpath is a DrawingPathGeometry, and all of
        /// them go into one group with the even-odd fill rule. Command letters are always tokens of
        /// their own, and a '-' directly after a digit starts a new number, so "M10-5" splits into
        /// "M", "10", "-5". A token that is not a command repeats the previous command, as SVG
        /// allows for repeated coordinates. A command whose arguments run short is skipped without
        /// drawing.
        /// </summary>
        private DrawingGeometry GetPath(Dictionary<string, string> args, string name)
        {
            DrawingGeometryGroup group = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            DrawingPathGeometry geometry = new DrawingPathGeometry();
            geometry.IsClosed = false;
            geometry.IsFilled = true;

            if (args.ContainsKey(name))
            {
                var split = this.ExpressionParse(
                    args[name], 
                    false, 
                    c => "mlhvcsqtaz".IndexOf(char.ToLower(c)) != -1,
                    (a, b) => '0' <= a && a <= '9' && b == '-'
                );
                
                // i is the read position in split, and stuckProtection holds the position at the
                // start of the previous iteration. An iteration can consume nothing, for example
                // on a number with no command before it, or when a command skipped for too few
                // arguments is repeated. The next iteration then sees the same position and steps
                // over one token, so the loop always ends.
                int i = 0;
                int stuckProtection = -1;

                // startPoint is the pen's current point, not only the subpath start.
                // lastControlPoint is the second control point of the last curve, which S and T
                // reflect.
                Vector2D startPoint = Vector2D.Empty;
                Vector2D lastControlPoint = Vector2D.Empty;
                string lastCommand = "";

                while (i < split.Length)
                {
                    if (i == stuckProtection)
                    {
                        i++;
                    }

                    if (i == split.Length)
                    {
                        break;
                    }
                    else
                    {
                        stuckProtection = i;
                    }

                    string item = split[i];
                    // A single command letter is found by IndexOf in the command list. Number
                    // tokens are never found there, so they reuse lastCommand without consuming a
                    // token.
                    if ("mlhvcsqtaz".IndexOf(item.ToLower()) == -1)
                    {
                        item = lastCommand;
                    }
                    else
                    {
                        i++;
                    }

                    string lowerItem = item.ToLower();
                    // The switch is case-sensitive: uppercase means absolute and lowercase means
                    // relative coordinates, and comparing item with lowerItem tells them apart.
                    switch (item)
                    {
                        case "M":
                        case "m":
                            {
                                // A moveto needs at least an x token and a y token after it;
                                // otherwise it is skipped.
                                if (i + 1 >= split.Length)
                                {
                                    break;
                                }

                                // True only when this M is the first token of the data, because i
                                // is 1 right after that token was consumed. A first m is treated
                                // as absolute, and only later movetos close off the current
                                // subpath and start a new one.
                                bool isFirst = i == 1;

                                double x = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y = this.DoubleParse(split[i++]);

                                if (!isFirst)
                                {
                                    group.Add(geometry);
                                    geometry = new DrawingPathGeometry();
                                    geometry.IsClosed = false;
                                    geometry.IsFilled = true;

                                    if (item == lowerItem)
                                    {
                                        // A later relative moveto is offset from the current
                                        // point, which after a z is the start of the previous
                                        // subpath.
                                        x += startPoint.X;
                                        y += startPoint.Y;
                                    }
                                }

                                // The new point becomes both the subpath start and the current
                                // point. item turns into a line command, so numbers after a moveto
                                // pair draw lines: "M0 0 10 10" draws a line to (10,10).
                                startPoint = geometry.StartPoint = new Vector2D(x, y);
                                item = item == lowerItem ? "l" : "L";
                            }

                            break;
                        case "Z":
                        case "z":
                            // Closing does not start a new geometry. The current point returns to
                            // the subpath start, so following relative commands measure from
                            // there.
                            geometry.IsClosed = true;
                            startPoint = geometry.StartPoint;
                            break;
                        case "l":
                        case "L":
                            {
                                if (i + 1 >= split.Length)
                                {
                                    break;
                                }

                                // When a line command repeats implicitly, the previous pass
                                // stopped on the comma after its y. Skipping it here lets
                                // "L10,20,30,40" draw to (10,20) and then to (30,40).
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double x = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y = this.DoubleParse(split[i++]);

                                // A relative line adds the pair to the current point, and the end
                                // point becomes the new current point.
                                startPoint = item == "l" ? startPoint + new Vector2D(x, y) : new Vector2D(x, y);

                                geometry.AddLine(startPoint);
                            }

                            break;
                        case "h":
                        case "H":
                            {
                                // Needs one number, and the y of the current point is kept.
                                // Example: at (5,5), "h10" moves to (15,5) and "H10" moves to
                                // (10,5).
                                if (i >= split.Length)
                                {
                                    break;
                                }

                                double x = this.DoubleParse(split[i++]);
                                double y = startPoint.Y;

                                if (item == lowerItem) 
                                {
                                    x += startPoint.X;
                                }

                                startPoint = new Vector2D(x, y);
                                geometry.AddLine(startPoint);
                            }

                            break;
                        case "v":
                        case "V":
                            {
                                // Mirror of H and h: the x of the current point is kept and only y
                                // is read.
                                if (i >= split.Length)
                                {
                                    break;
                                }

                                double x = startPoint.X;
                                double y = this.DoubleParse(split[i++]);

                                if (item == lowerItem) 
                                {
                                    y += startPoint.Y;
                                }

                                startPoint = new Vector2D(x, y);
                                geometry.AddLine(startPoint);
                            }

                            break;
                        case "c":
                        case "C":
                        case "s":
                        case "S":
                            {
                                // Counts tokens, commas included: c needs i+5 within the tokens
                                // for six numbers, and s needs i+3 for four. When too few tokens
                                // remain, the command is skipped.
                                if ((i + 5 >= split.Length || lowerItem != "c") &&
                                    (i + 3 >= split.Length || lowerItem != "s"))
                                {
                                    break;
                                }

                                // For S the first control point defaults to the current point.
                                // When the previous command was C or S, it is the previous second
                                // control point reflected through the current point. Example:
                                // current point (10,10) and last control point (6,8) give (14,12).
                                double x1 = startPoint.X, y1 = startPoint.Y;
                                if (lowerItem == "c")
                                {
                                    x1 = this.DoubleParse(split[i++]);
                                    if (split[i] == ",")
                                    {
                                        i++;
                                    }

                                    y1 = this.DoubleParse(split[i++]);
                                    if (split[i] == ",")
                                    {
                                        i++;
                                    }
                                }
                                else if (lastCommand.ToLower() == "c" || lastCommand.ToLower() == "s") 
                                {
                                    x1 = startPoint.X + (startPoint.X - lastControlPoint.X);
                                    y1 = startPoint.Y + (startPoint.Y - lastControlPoint.Y);
                                }

                                double x2 = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y2 = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double x3 = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y3 = this.DoubleParse(split[i++]);

                                Vector2D p1 = new Vector2D(x1, y1);
                                Vector2D p2 = new Vector2D(x2, y2);
                                Vector2D p3 = new Vector2D(x3, y3);

                                // For relative commands the points read here are offset by the
                                // current point. The reflected S control point is already
                                // absolute, so it is left alone.
                                if (item == lowerItem)
                                {
                                    if (lowerItem != "s")
                                    {
                                        p1 += startPoint;
                                    }

                                    p2 += startPoint;
                                    p3 += startPoint;
                                }

                                geometry.AddCubicBezier(p1, p2, p3);

                                // The end point becomes the current point, and p2, now absolute,
                                // is kept for reflection by a following S.
                                startPoint = p3;
                                lastControlPoint = p2;
                            }

                            break;
                        case "q":
                        case "Q":
                        case "t":
                        case "T":
                            {
                                // q needs four numbers (i+3) and t needs two (i+1), with tokens
                                // counted the same way as in the cubic case.
                                if ((i + 3 >= split.Length || lowerItem != "q") &&
                                    (i + 1 >= split.Length || lowerItem != "t"))
                                {
                                    break;
                                }

                                // Same reflection as in the cubic case, but T reflects only after
                                // Q or T; after any other command its control point is the current
                                // point. lastControlPoint is shared with the cubic commands, but
                                // it is only read after a command of the same family.
                                double x1 = startPoint.X, y1 = startPoint.Y;
                                if (lowerItem == "q")
                                {
                                    x1 = this.DoubleParse(split[i++]);
                                    if (split[i] == ",")
                                    {
                                        i++;
                                    }

                                    y1 = this.DoubleParse(split[i++]);
                                    if (split[i] == ",")
                                    {
                                        i++;
                                    }
                                }
                                else if (lastCommand.ToLower() == "q" || lastCommand.ToLower() == "t")
                                {
                                    x1 = startPoint.X + (startPoint.X - lastControlPoint.X);
                                    y1 = startPoint.Y + (startPoint.Y - lastControlPoint.Y);
                                }

                                double x2 = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y2 = this.DoubleParse(split[i++]);

                                Vector2D p1 = new Vector2D(x1, y1);
                                Vector2D p2 = new Vector2D(x2, y2);

                                if (item == lowerItem)
                                {
                                    if (lowerItem != "t")
                                    {
                                        p1 += startPoint;
                                    }

                                    p2 += startPoint;
                                }

                                geometry.AddQuadraticBezier(p1, p2);

                                // The end point becomes the current point, and the single control
                                // point is kept for a following T.
                                startPoint = p2;
                                lastControlPoint = p1;
                            }

                            break;
                        // The arc reads seven numbers and is dropped when fewer remain. Flags go
                        // through IntParse, so any text other than an integer counts as 0.
                        case "a":
                        case "A":
                            {
                                if (split.Skip(i).Where(t => t != ",").Take(7).Count() < 7)
                                {
                                    break;
                                }

                                double rx = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double ry = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double angle = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                int largeArcFlag = this.IntParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                int sweepFlag = this.IntParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double x = this.DoubleParse(split[i++]);
                                if (split[i] == ",")
                                {
                                    i++;
                                }

                                double y = this.DoubleParse(split[i++]);

                                // The last pair read is the arc's end point. For a lowercase a it
                                // is offset by the current point, and it becomes the new current
                                // point. The rotation angle reaches AddArc as read, without the
                                // degree-to-radian conversion that GetTransform applies to rotate.
                                Vector2D start = new Vector2D(x, y);

                                if (item == lowerItem)
                                {
                                    start += startPoint;
                                }

                                geometry.AddArc(new Vector2D(rx, ry), angle, largeArcFlag, sweepFlag, start);

                                startPoint = start;
                            }

                            break;
                    }

                    // After a moveto this stores the line command chosen there, so repeated
                    // coordinates continue as lines.
                    lastCommand = item;
                }
            }

            // The last subpath is added after the loop, so a path without d still yields a group
            // that holds one empty, open, filled geometry.
            group.SubGeometrys.Add(geometry);

            return group;
        }

        /// <summary>
        /// Defaults to 1.0 when absent. The value is parsed like a length, so "50%" is scaled by
        /// 0.01.
        /// </summary>
        private double GetOpacity(Dictionary<string, string> args)
        {
            if (args.ContainsKey("opacity"))
            {
                return this.DoubleParse(args["opacity"]);
            }

            return 1.0;
        }

        /// <summary>
        /// Parses a transform list into one AffineTransform. Each function's matrix is multiplied
        /// on the left of the product so far, so "translate(10) scale(2)" yields Scale * Translate
        /// * Identity. ExpressionParse lowercases the names, so skewX matches "skewx". An unknown
        /// name or a malformed argument list consumes nothing, and stuckProtection then steps over
        /// the tokens one at a time.
        /// </summary>
        private AffineTransform GetTransform(Dictionary<string, string> args)
        {
            AffineTransform result = AffineTransform.CreateIdentity();

            if (args.ContainsKey("transform"))
            {
                var split = this.ExpressionParse(args["transform"]);
                double[] temp = null;
                int i = 0;

                int stuckProtection = -1;

                while (i < split.Length)
                {
                    if (i == stuckProtection)
                    {
                        i++;
                    }

                    if (i == split.Length)
                    {
                        break;
                    }
                    else
                    {
                        stuckProtection = i;
                    }

                    switch (split[i])
                    {
                        case "translate":
                            // One argument is tried first. With two arguments that attempt fails,
                            // because no ")" follows the first number, and the two-argument form
                            // is tried next. translate(10) moves by (10, 0).
                            temp = this.FormatExpressionFunction(split, i, 1);
                            if (temp != null)
                            {
                                double x = temp[0];
                                result = AffineTransform.CreateTranslateTransform(new Vector2D(x, 0.0)) * result;

                                // The last element of the returned array is the index just past
                                // ")", so parsing resumes at the next function.
                                i = (int)Math.Round(temp.Last());
                            }
                            else
                            {
                                temp = this.FormatExpressionFunction(split, i, 2);
                                if (temp != null)
                                {
                                    double x = temp[0];
                                    double y = temp[1];
                                    result = AffineTransform.CreateTranslateTransform(new Vector2D(x, y)) * result;

                                    i = (int)Math.Round(temp.Last());
                                }
                            }

                            break;
                        case "rotate":
                            // rotate takes either an angle alone or an angle and a centre. Angles
                            // are read in degrees and converted to radians.
                            temp = this.FormatExpressionFunction(split, i, 1);
                            if (temp != null)
                            {
                                double angle = temp[0];
                                result = AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(angle)) * result;

                                i = (int)Math.Round(temp.Last());
                            }
                            else
                            {
                                temp = this.FormatExpressionFunction(split, i, 3);
                                if (temp != null)
                                {
                                    double angle = temp[0];
                                    double cx = temp[1];
                                    double cy = temp[2];
                                    result = AffineTransform.CreateRotateTransform(new Vector2D(cx, cy), GeometryUtilities.ConvertToRadians(angle)) * result;

                                    i = (int)Math.Round(temp.Last());
                                }
                            }

                            break;
                        case "scale":
                            // A single argument scales both axes equally, so scale(2) equals
                            // scale(2, 2).
                            temp = this.FormatExpressionFunction(split, i, 1);
                            if (temp != null)
                            {
                                double x = temp[0];
                                result = AffineTransform.CreateScaleTransform(new Vector2D(x, x)) * result;

                                i = (int)Math.Round(temp.Last());
                            }
                            else
                            {
                                temp = this.FormatExpressionFunction(split, i, 2);
                                if (temp != null)
                                {
                                    double x = temp[0];
                                    double y = temp[1];
                                    result = AffineTransform.CreateScaleTransform(new Vector2D(x, y)) * result;

                                    i = (int)Math.Round(temp.Last());
                                }
                            }

                            break;
                        case "skewx":
                            temp = this.FormatExpressionFunction(split, i, 1);
                            if (temp != null)
                            {
                                double angle = GeometryUtilities.ConvertToRadians(temp[0]);
                                // A cosine of at most 1e-9, as at 90 degrees, gives a factor of 0
                                // instead of the tangent. skewX(45) gives tan 45° = 1 in the
                                // second constructor slot.
                                double skewX = Math.Cos(angle) <= 1e-9 ? 0.0 : Math.Tan(angle);
                                result = new AffineTransform(1.0, skewX, 0.0, 0.0, 1.0, 0.0) * result;

                                i = (int)Math.Round(temp.Last());
                            }

                            break;
                        case "skewy":
                            temp = this.FormatExpressionFunction(split, i, 1);
                            if (temp != null)
                            {
                                double angle = GeometryUtilities.ConvertToRadians(temp[0]);
                                double skewY = Math.Cos(angle) <= 1e-9 ? 0.0 : Math.Tan(angle);
                                result = new AffineTransform(1.0, 0.0, 0.0, skewY, 1.0, 0.0) * result;

                                i = (int)Math.Round(temp.Last());
                            }

                            break;
                        case "matrix":
                            // The six values a b c d e f of matrix(...) reach the AffineTransform
                            // constructor in the order a, c, e, b, d, f. This is the same layout
                            // that skewx and skewy use, where the skew factor sits in the second
                            // slot for x and in the fourth slot for y.
                            temp = this.FormatExpressionFunction(split, i, 6);
                            if (temp != null)
                            {
                                var m00 = temp[0];
                                var m11 = temp[1];
                                var m01 = temp[2];
                                var m12 = temp[3];
                                var m02 = temp[4];
                                var m22 = temp[5];

                                result = new AffineTransform(m00, m01, m02, m11, m12, m22) * result;

                                i = (int)Math.Round(temp.Last());
                            }

                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads "(", then exactly argCount numbers each optionally followed by a comma, then ")",
        /// starting at the token after the function name at pointer. It returns the numbers
        /// followed by the index just past ")", or null if a parenthesis is missing or the count
        /// does not match. Example: tokens "rotate", "(", "30", ")" with pointer 0 and argCount 1
        /// give [30, 4]. A non-numeric argument token parses as 0 rather than failing.
        /// </summary>
        private double[] FormatExpressionFunction(string[] split, int pointer, int argCount)
        {
            double[] res = new double[argCount + 1];
            pointer++;

            if (pointer >= split.Length || split[pointer] != "(")
            {
                return null;
            }
            else
            {
                pointer++;
            }

            for (int i = 0; i < argCount; i++)
            {
                if (pointer >= split.Length)
                {
                    return null;
                }

                res[i] = this.DoubleParse(split[pointer]);
                pointer++;

                if (pointer >= split.Length)
                {
                    return null;
                }

                if (split[pointer] == ",")
                {
                    pointer++;
                }
            }

            if (pointer >= split.Length || split[pointer] != ")")
            {
                return null;
            }
            else
            {
                pointer++;
            }

            res[argCount] = pointer;

            return res;
        }

        /// <summary>
        /// Applies an element's own transform and opacity around its drawing call. Opacity is
        /// pushed after the transform and popped before it, which keeps the context's stack
        /// balanced. The transform string is parsed again on every replay.
        /// </summary>
        private void DrawTransformWrapper(Action<IDrawingContext> action, IDrawingContext context, Dictionary<string, string> args)
        {
            bool hasTransform = false;

            if (args.ContainsKey("transform"))
            {
                hasTransform = true;
                context.PushTransform(this.GetTransform(args));
            }

            bool hasOpacity = false;

            if (args.ContainsKey("opacity"))
            {
                hasOpacity = true;
                context.PushOpacity(this.GetOpacity(args));
            }

            action(context);

            if (hasOpacity)
            {
                context.Pop();
            }

            if (hasTransform)
            {
                context.Pop();
            }
        }

        /// <summary>
        /// Registers an element's drawing step. owner is the element's own Draw method, so a stored
        /// definition can be rebuilt later with merged arguments. innerArgs is a copy, so the step
        /// and any stored definition keep the element's arguments as they are at this point. Inside
        /// defs, an element without an id adds nothing.
        /// </summary>
        private void AddAction(Action<Dictionary<string, string>> owner, Action<IDrawingContext> action, Dictionary<string, string> args)
        {
            Dictionary<string, string> innerArgs = this.CloneArgs(args);
            if (this.defsMode && args.ContainsKey("id"))
            {
                // The caller's "use" arguments take priority. Stored values only fill keys the
                // caller does not have. The merged set is then passed back to the element's own
                // Draw method, which runs outside defs mode and adds a normal drawing step.
                // Several elements under one id, such as the children of a group that inherit
                // its id, are all drawn in document order.
                Action<Dictionary<string, string>> previousDef;
                this.defsObjects.TryGetValue("#" + args["id"], out previousDef);
                this.defsObjects["#" + args["id"]] = delegate(Dictionary<string, string> outerArgs)
                {
                    if (previousDef != null)
                    {
                        // The earlier definition gets its own copy, so the keys it merges in do
                        // not leak into the arguments of this element.
                        previousDef(this.CloneArgs(outerArgs));
                    }

                    foreach (var pair in innerArgs)
                    {
                        if (!outerArgs.ContainsKey(pair.Key))
                        {
                            outerArgs[pair.Key] = pair.Value;
                        }
                    }

                    if (owner != null)
                    {
                        owner(outerArgs);
                    }
                };
            }

            // Outside defs the step is queued directly, and the wrapper applies the element's
            // transform and opacity each time the list is replayed.
            if (!this.defsMode)
            {
                this.actionList.Add((context) =>
                {
                    this.DrawTransformWrapper(action, context, innerArgs);
                });
            }
        }

        /// <summary>
        /// Shallow copy. Keys and values are strings, so changing an entry in the copy does not
        /// affect the source.
        /// </summary>
        private Dictionary<string, string> CloneArgs(Dictionary<string, string> args)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            foreach (var pair in args)
            {
                res[pair.Key] = pair.Value;
            }

            return res;
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws an SVG string. Malformed XML raises an XmlException, which is caught here, and
        /// nothing is drawn by that call. Because lastSvg is set only after a full parse, the next
        /// call with the same text parses again.
        /// </summary>
        public void Draw(IDrawingContext context, string svg)
        {
            try
            {
                this.SafeDraw(context, svg);
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Only resets lastSvg; the next Draw then parses again, and that parse rebuilds
        /// actionList.
        /// </summary>
        private void ClearCache()
        {
            this.lastSvg = "";
        }

        private void RunActionList(IDrawingContext context)
        {
            foreach (var action in this.actionList)
            {
                action(context);
            }
        }

        /// <summary>
        /// Parses on a cache miss and then draws. Gradients are read in a separate first pass so
        /// that url(#id) fills resolve even when a gradient appears after the shape that uses it,
        /// since FillParse runs during the second pass. The text is trimmed before the comparison,
        /// so surrounding whitespace does not defeat the cache.
        /// </summary>
        private void SafeDraw(IDrawingContext context, string svg)
        {
            svg = svg.Trim();
            if (string.IsNullOrEmpty(svg))
            {
                return;
            }

            // Same text as the last full parse, so the steps are replayed without parsing.
            if (svg == this.lastSvg)
            {
                this.RunActionList(context);
                return;
            }

            this.ClearCache();
            this.actionList.Clear();

            Stack<Dictionary<string, string>> argStack = new Stack<Dictionary<string, string>>();

            // The gradient that is open between its start and end tags. Stop elements are only
            // added while one is open.
            IGradientFillStopFill curFill = null;
            string curFillName = null;

            this.ReadXml(
                svg,
                argStack,
                delegate(XmlReader reader, string element, Dictionary<string, string> args, bool isEmpty)
                {
                    switch (element)
                    {
                        case "linearGradient":
                            curFill = new MultiStepLinearFill()
                            {
                                StartPoint = this.GetVector2D(args, "x1", "y1"),
                                EndPoint = this.GetVector2D(args, "x2", "y2"),
                            };

                            // A gradient without an id is stored under an empty name.
                            curFillName = args.ContainsKey("id") ? args["id"] : "";
                            break;
                        case "radialGradient":
                            curFill = new RadialFill()
                            {
                                Center = this.GetVector2D(args, "cx", "cy"),
                                Focal = this.GetVector2D(args, "fx", "fy"),
                                Radius = this.GetDouble(args, "r"),
                            };

                            curFillName = args.ContainsKey("id") ? args["id"] : "";
                            break;
                        case "stop":
                            if (curFill != null)
                            {
                                // The offset is parsed as a length, so "50%" is scaled by 0.01.
                                GradientFillStop stop = new GradientFillStop(
                                    this.GetColor(args, "stop-color"),
                                    this.GetDouble(args, "offset"));

                                curFill.Stops.Add(stop);
                            }

                            break;
                    }
                },
                delegate(XmlReader reader, string element)
                {
                    switch (element)
                    {
                        case "linearGradient":
                        case "radialGradient":
                            // The finished gradient is stored at its end tag, after all its stops
                            // have been added, and replaces any earlier entry with the same id.
                            this.fillPatterns[curFillName] = (FillPattern)curFill;
                            curFillName = null;
                            curFill = null;
                            break;
                    }
                });

            // Reset before the second pass so that defs state and definitions never carry over
            // from a previous document or from a parse that ended in an exception.
            this.defsMode = false;
            this.defsObjects = new Dictionary<string, Action<Dictionary<string, string>>>();

            this.ReadXml(
                svg,
                argStack,
                delegate(XmlReader reader, string element, Dictionary<string, string> args, bool isEmpty)
                {
                    switch (element)
                    {
                        case "defs":
                            this.defsMode = true;
                            break;
                        case "rect":
                            this.DrawSvgRect(args);
                            break;
                        case "circle":
                            this.DrawSvgCircle(args);
                            break;
                        case "ellipse":
                            this.DrawSvgEllipse(args);
                            break;
                        case "line":
                            this.DrawSvgLine(args);
                            break;
                        case "polygon":
                            this.DrawSvgPolygon(args);
                            break;
                        case "polyline":
                            this.DrawSvgPolyline(args);
                            break;
                        case "path":
                            this.DrawSvgPath(args);
                            break;
                        case "image":
                            this.DrawSvgImage(args);
                            break;
                        case "text":
                            // Only a text node directly after the start tag is used, so
                            // "<text>Hi</text>" draws "Hi". If the first child is an element,
                            // reader.Read() moves onto it and ReadXml's next Read passes over it,
                            // so that element never reaches this callback.
                            if (!isEmpty && reader.Read() && reader.NodeType == XmlNodeType.Text)
                            {
                                args[textKey] = reader.Value;
                            }

                            this.DrawSvgText(args);
                            break;
                        case "use":
                            this.DrawUse(args);
                            break;
                        case "g":
                            // An empty <g/> produces no end element from XmlReader, so it must
                            // push nothing, or the stack would hold an entry that no end tag pops.
                            if (!isEmpty)
                            {
                                // Unlike ordinary elements, a group's transform and opacity are
                                // parsed once here. Opacity is pushed even when absent, as 1.0, so
                                // the end step can always pop twice.
                                var transform = this.GetTransform(args);
                                var opacity = this.GetOpacity(args);

                                this.actionList.Add(delegate(IDrawingContext innerContext)
                                {
                                    innerContext.PushTransform(transform);
                                    innerContext.PushOpacity(opacity);
                                });

                                // The group's transform, opacity and style are removed before the
                                // arguments are inherited. Otherwise every child would apply them
                                // a second time through DrawTransformWrapper or StyleCorrect.
                                if (args.ContainsKey("transform"))
                                {
                                    args.Remove("transform");
                                }

                                if (args.ContainsKey("opacity"))
                                {
                                    args.Remove("opacity");
                                }

                                if (args.ContainsKey("style"))
                                {
                                    args.Remove("style");
                                }

                                // The remaining attributes, including those already expanded from
                                // the style, become inherited defaults for every descendant until
                                // the matching end tag.
                                argStack.Push(args);
                            }

                            break;
                    }
                },
                delegate(XmlReader reader, string element)
                {
                    switch (element)
                    {
                        case "defs":
                            this.defsMode = false;
                            break;
                        case "g":
                            // Pops the opacity and then the transform pushed at the group start,
                            // in reverse order.
                            this.actionList.Add(delegate(IDrawingContext innerContext)
                            {
                                innerContext.Pop();
                                innerContext.Pop();
                            });

                            argStack.Pop();
                            break;
                    }
                });

            this.lastSvg = svg;
            this.RunActionList(context);
        }

        /// <summary>
        /// Runs one pass over the document, calling elementFunc for every start tag and
        /// elementEndFunc for every end tag. Each element's arguments are built in order of
        /// precedence: values from enclosing groups come first, outermost first, then the element's
        /// own attributes with lowercased names, then its style properties. Element names keep
        /// their original case, so the switches match names like linearGradient exactly.
        /// </summary>
        private void ReadXml(
            string xml, 
            Stack<Dictionary<string, string>> argStack,
            Action<XmlReader, string, Dictionary<string, string>, bool> elementFunc,
            Action<XmlReader, string> elementEndFunc)
        {
            // DTDs are ignored rather than processed, and whitespace, comments and processing
            // instructions never reach the loop.
            var settings = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreWhitespace = true,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                ConformanceLevel = ConformanceLevel.Auto,
            };
            var reader = XmlReader.Create(new StringReader(xml), settings);

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        bool isEmpty = reader.IsEmptyElement;
                        string element = reader.Name;

                        Dictionary<string, string> args = new Dictionary<string, string>();

                        // Enumerating a Stack yields the top first, so Reverse applies the
                        // outermost group first and lets inner groups override it.
                        foreach (var item in argStack.Reverse())
                        {
                            foreach (var pair in item)
                            {
                                args[pair.Key] = pair.Value;
                            }
                        }

                        while (reader.MoveToNextAttribute())
                        {
                            args[reader.Name.ToLower()] = reader.Value;
                        }

                        this.StyleCorrect(args);
                        elementFunc(reader, element, args, isEmpty);

                        break;
                    case XmlNodeType.EndElement:
                        string end = reader.Name;
                        elementEndFunc(reader, end);
                        break;
                }
            }

            // Both passes share one stack, and clearing it after a pass leaves it empty for the
            // next.
            argStack.Clear();

            reader.Close();
        }
        #endregion

        #region Element draw actions
        /// <summary>
        /// Position, size, fill, pen and radius are resolved now and captured in the step; only
        /// transform and opacity are evaluated at draw time.
        /// </summary>
        private void DrawSvgRect(Dictionary<string, string> args)
        {
            Vector2D location = this.GetVector2D(args, "x", "y");
            Vector2D size = this.GetVector2D(args, "width", "height");
            var fill = this.GetFill(args);
            var pen = this.GetPen(args);
            var cornerRadius = this.GetAvrCornerRadius(args, "rx", "ry");

            this.AddAction(
                this.DrawSvgRect,
                (context) => context.DrawRectangle(location, size, cornerRadius, fill, pen),
                args);
        }

        /// <summary>
        /// A circle is drawn as an ellipse in its bounding box. Example: cx=50, cy=40, r=10 give
        /// top-left (40,30) and size (20,20).
        /// </summary>
        private void DrawSvgCircle(Dictionary<string, string> args)
        {
            Vector2D center = this.GetVector2D(args, "cx", "cy");
            var fill = this.GetFill(args);
            var pen = this.GetPen(args);
            double radius = this.GetDouble(args, "r");

            this.AddAction(
                this.DrawSvgCircle,
                (context) => context.DrawEllipse(center - new Vector2D(radius, radius), new Vector2D(radius, radius) * 2.0, fill, pen),
                args);
        }

        /// <summary>
        /// Same bounding-box form with separate radii: cx=50, cy=40, rx=10, ry=5 give top-left
        /// (40,35) and size (20,10).
        /// </summary>
        private void DrawSvgEllipse(Dictionary<string, string> args)
        {
            Vector2D center = this.GetVector2D(args, "cx", "cy");
            var fill = this.GetFill(args);
            var pen = this.GetPen(args);
            Vector2D radius = this.GetVector2D(args, "rx", "ry");

            this.AddAction(
                this.DrawSvgEllipse,
                (context) => context.DrawEllipse(center - radius, radius * 2.0, fill, pen),
                args);
        }

        /// <summary>
        /// Lines get only a pen, so a fill attribute has no effect.
        /// </summary>
        private void DrawSvgLine(Dictionary<string, string> args)
        {
            Vector2D start = this.GetVector2D(args, "x1", "y1");
            Vector2D end = this.GetVector2D(args, "x2", "y2");
            var pen = this.GetPen(args);

            this.AddAction(
                this.DrawSvgLine,
                (context) => context.DrawLine(start, end, pen),
                args);
        }

        /// <summary>
        /// Polylines are stroked only, while polygons also take a fill.
        /// </summary>
        private void DrawSvgPolyline(Dictionary<string, string> args)
        {
            var pen = this.GetPen(args);
            var points = this.GetPoints(args, "points");

            this.AddAction(
                this.DrawSvgPolyline,
                (context) => context.DrawPolyline(points, pen),
                args);
        }

        private void DrawSvgPolygon(Dictionary<string, string> args)
        {
            var fill = this.GetFill(args);
            var pen = this.GetPen(args);
            var points = this.GetPoints(args, "points");

            this.AddAction(
                this.DrawSvgPolygon,
                (context) => context.DrawPolygon(points, fill, pen),
                args);
        }

        /// <summary>
        /// Text ignores DefaultFill and uses black unless fill is given. The position is x,y plus
        /// dx,dy. The text itself is read when the step runs, from the dictionary this method was
        /// called with.
        /// </summary>
        private void DrawSvgText(Dictionary<string, string> args)
        {
            var fill = args.ContainsKey("fill") ? this.GetFill(args) : FillPattern.Black;
            var font = this.GetFont(args);
            Vector2D pos = this.GetVector2D(args, "x", "y") + this.GetVector2D(args, "dx", "dy");
            double textAnchor = this.GetTextAnchor(args);

            this.AddAction(
                this.DrawSvgText,
                (context) => context.DrawText(
                    args.ContainsKey(textKey) ? args[textKey] : "",
                    pos,
                    new Vector2D(textAnchor, 0.85),
                    TextAlign.Center,
                    font,
                    fill,
                    FillPattern.Transparent
                ),
                args);
        }

        /// <summary>
        /// The path data is parsed once here, and every replay reuses the same geometry.
        /// </summary>
        private void DrawSvgPath(Dictionary<string, string> args)
        {
            var fill = this.GetFill(args);
            var pen = this.GetPen(args);
            var geometry = this.GetPath(args, "d");

            this.AddAction(
                this.DrawSvgPath,
                (context) => context.DrawGeometry(geometry, fill, pen),
                args);
        }

        /// <summary>
        /// Only base64 data URIs with a png, jpeg or jpg header are drawn, and any other href draws
        /// nothing. The payload is padded with 'A' to a multiple of four characters, the length
        /// Convert.FromBase64String requires.
        /// </summary>
        private void DrawSvgImage(Dictionary<string, string> args)
        {
            Vector2D location = this.GetVector2D(args, "x", "y");
            Vector2D size = this.GetVector2D(args, "width", "height");
            
            if (args.ContainsKey("xlink:href"))
            {
                var headers = new List<string>()
                {
                    "data:image/png;base64,",
                    "data:image/jpeg;base64,",
                    "data:image/jpg;base64,"
                };

                var s = args["xlink:href"];

                foreach (var header in headers)
                {
                    if (s.StartsWith(header))
                    {
                        s = s.Substring(header.Length);
                        while (s.Length % 4 != 0) 
                        {
                            s += "A";
                        }

                        ImageData imageData = new ImageData(Convert.FromBase64String(s));

                        this.AddAction(
                            this.DrawSvgImage,
                            (context) => context.DrawImage(imageData, location, size, PictureScaleMode.Uniform),
                            args);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the stored definition named by xlink:href, such as "#star", with this element's
        /// arguments. Definitions come only from defs elements earlier in the document, so a use
        /// placed before its definition, or one with an unknown name, draws nothing. The use's keys
        /// win the merge, so a use with x="5" over a stored rect with x="20" draws the rect at
        /// x="5".
        /// </summary>
        private void DrawUse(Dictionary<string, string> args)
        {
            if (args.ContainsKey("xlink:href"))
            {
                string link = args["xlink:href"];
                if (this.defsObjects.ContainsKey(link))
                {
                    this.defsObjects[link](args);
                }
            }
        }
        #endregion
    }
}
