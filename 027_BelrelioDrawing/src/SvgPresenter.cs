/*
 * Renders SVG text onto an IDrawingContext. It parses the markup into a list of deferred drawing
 * closures and then replays them. SafeDraw reads the XML twice. The first pass stores linear and
 * radial gradients in fillPatterns by id. The second pass turns shapes, text, images, groups and
 * use references into closures in actionList, keeps defs content in defsObjects for later use
 * elements, and drops mask content. Each element's attributes are merged from enclosing groups,
 * then its own attributes, then its inline style. If the same SVG text is drawn again, the stored
 * closures are replayed without parsing; setting any Default* property forces a fresh parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Belrelio;
using System.Windows.Media;
using System.Xml;
using System.IO;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Parse state (mode, actionList, defsObjects, fillPatterns, lastSvg) lives in instance fields
    /// and is rebuilt or reused across Draw calls, so all calls on one instance share it.
    /// </summary>
    public class SvgPresenter
    {
        /// <summary>
        /// Normal queues an element for drawing, Defs stores it under its id for later use
        /// elements, and Ignore discards it, which is how mask content is skipped.
        /// </summary>
        private enum PresenterMode { Normal, Defs, Ignore }
        /// <summary>
        /// Pseudo-attribute key under which a text element's character content is stored in its
        /// args. A leading '#' is not legal in an XML attribute name, so real attributes cannot
        /// overwrite it.
        /// </summary>
        private const string textKey = "#VALUE";

        /// <summary>
        /// Switched by defs and mask start and end tags in the second pass, and read by AddAction
        /// when each drawable element is met.
        /// </summary>
        private PresenterMode mode;
        /// <summary>
        /// Gradients keyed by id, filled by the first pass and looked up by FillParse for url(#id)
        /// values. Entries are overwritten by id and never removed, so they persist across Draw
        /// calls.
        /// </summary>
        private readonly Dictionary<string, FillPattern> fillPatterns = new Dictionary<string, FillPattern>();
        /// <summary>
        /// Maps "#" plus an id to a callback that redraws the defined element with the attributes
        /// of a referring use element. It is replaced with a new dictionary on every uncached
        /// parse.
        /// </summary>
        private Dictionary<string, Action<Dictionary<string, string>>> defsObjects;
        /// <summary>
        /// Trimmed text of the last fully parsed SVG. An empty value never matches, because
        /// SafeDraw returns before the comparison for empty input.
        /// </summary>
        private string lastSvg = "";
        /// <summary>
        /// Closures in document order. They include the push and pop steps for groups, so replaying
        /// the whole list keeps the context's stack balanced.
        /// </summary>
        private readonly List<Action<IDrawingContext>> actionList = new List<Action<IDrawingContext>>();

        /// <summary>
        /// Defaults go through the property setters, which also call ClearCache. That is harmless
        /// here because nothing is cached yet.
        /// </summary>
        public SvgPresenter()
        {
            DefaultFill = FillPattern.White;
            DefaultStroke = FillPattern.Black;
            DefaultStrokePattern = LinePattern.Solid;
            DefaultStrokeWidth = 1f;
            DefaultFontFamily = "Arial";
            DefaultFontSize = 10f;
            DefaultIsBold = false;
            DefaultIsItalic = false;
        }

        /// <summary>
        /// An XmlException from malformed markup is swallowed, and that call draws nothing: the
        /// exception is thrown during parsing, before RunActionList. lastSvg stays empty, so the
        /// next call parses again. Other exception types propagate to the caller.
        /// </summary>
        public void Draw(IDrawingContext context, string svg)
        {
            try
            {
                SafeDraw(context, svg);
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Only resets lastSvg. The stale actionList stays in place, but the next non-empty Draw no
        /// longer matches the cache, so it clears and rebuilds the list.
        /// </summary>
        private void ClearCache()
        {
            lastSvg = "";
        }

        /// <summary>
        /// Runs every recorded closure against the given context. Group closures push a transform
        /// and an opacity and later pop both.
        /// </summary>
        private void RunActionList(IDrawingContext context)
        {
            foreach (Action<IDrawingContext> action in actionList)
                action(context);
        }

        /// <summary>
        /// Either replays the cached closures or parses the SVG afresh and then replays. Closures
        /// are built first and run only at the end, so parsing and drawing are kept apart.
        /// </summary>
        private void SafeDraw(IDrawingContext context, string svg)
        {
            // Trimming lets input that differs only in leading or trailing whitespace hit the
            // cache, and lets whitespace-only input count as empty.
            svg = svg.Trim();

            // Empty input draws nothing and leaves the cache as it was.
            if (string.IsNullOrEmpty(svg))
                return;

            // Identical text yields identical closures. Any change to a Default* value has already
            // cleared lastSvg, so a cached list never uses outdated defaults.
            if (svg == lastSvg)
            {
                RunActionList(context);
                return;
            }

            // Clearing lastSvg before parsing means a parse that throws leaves nothing marked as
            // cached.
            ClearCache();
            actionList.Clear();

            // One stack is shared by both passes. The first pass never pushes onto it, and ReadXml
            // clears it at the end of each pass.
            Stack<Dictionary<string, string>> argStack = new Stack<Dictionary<string, string>>();
            // The gradient under construction. It is null outside linearGradient or
            // radialGradient, so a stop element found elsewhere is ignored.
            IGradientFillStopFill curFill = null;
            string curFillName = null;

            // This gradient pass runs before the drawing pass, so a shape can use url(#id) for a
            // gradient declared later in the document.
            ReadXml(svg, argStack, (XmlReader reader, string element, Dictionary<string, string> args, bool isEmpty) =>
            {
                switch (element)
                {
                    case "linearGradient":
                        // Coordinates missing from the attributes keep the components of
                        // Vector2D.Empty. Values ending in '%' are divided by 100 by DoubleParse.
                        curFill = new MultiStepLinearFill()
                        {
                            StartPoint = GetVector2D(args, "x1", "y1"),
                            EndPoint = GetVector2D(args, "x2", "y2")
                        };
                        // A gradient without an id is stored under the empty key when its end tag
                        // is reached.
                        curFillName = args.ContainsKey("id") ? args["id"] : "";
                        break;
                    case "radialGradient":
                        // The radius defaults to 0 when r is absent.
                        curFill = new RadialFill()
                        {
                            Center = GetVector2D(args, "cx", "cy"),
                            Focal = GetVector2D(args, "fx", "fy"),
                            Radius = GetDouble(args, "r", 0)
                        };
                        curFillName = args.ContainsKey("id") ? args["id"] : "";
                        break;
                    case "stop":
                        if (curFill != null)
                        {
                            // stop-color falls back to opaque black through GetColor. An offset of
                            // "50%" becomes 0.5 through DoubleParse's percent handling.
                            GradientFillStop stop = new GradientFillStop(GetColor(args, "stop-color"), GetDouble(args, "offset"));
                            curFill.Stops.Add(stop);
                        }
                        break;
                }
            },
            (XmlReader reader, string element) =>
            {
                switch (element)
                {
                    // At the end tag the finished gradient is published under its id, replacing
                    // any earlier gradient with the same id.
                    case "linearGradient":
                    case "radialGradient":
                        fillPatterns[curFillName] = (FillPattern)curFill;
                        curFillName = null;
                        curFill = null;
                        break;
                }
            });

            // Reset explicitly because mode is a field. A previous parse that threw inside defs or
            // a mask would otherwise leave a non-Normal mode behind.
            mode = PresenterMode.Normal;
            // A single slot holding the mode that was in force when the latest mask began. It is
            // restored at that mask's end tag.
            PresenterMode maskParentMode = PresenterMode.Normal;
            // Fresh for every parse. Because use elements are resolved as they are read, only
            // definitions that appear earlier in the document can be referenced.
            defsObjects = new Dictionary<string, Action<Dictionary<string, string>>>();

            // Drawing pass. Each Draw* helper reads its attributes and hands a closure to
            // AddAction, which queues it, stores it or drops it according to mode.
            ReadXml(svg, argStack, (XmlReader reader, string element, Dictionary<string, string> args, bool isEmpty) =>
            {
                switch (element)
                {
                    case "defs":
                        // Elements stay in Defs mode until the defs end tag.
                        mode = PresenterMode.Defs;
                        break;
                    case "mask":
                        maskParentMode = mode;
                        // Mask content is parsed but never drawn or stored.
                        mode = PresenterMode.Ignore;
                        break;
                    case "rect":
                        DrawSvgRect(args);
                        break;
                    case "circle":
                        DrawSvgCircle(args);
                        break;
                    case "ellipse":
                        DrawSvgEllipse(args);
                        break;
                    case "line":
                        DrawSvgLine(args);
                        break;
                    case "polygon":
                        DrawSvgPolygon(args);
                        break;
                    case "polyline":
                        DrawSvgPolyline(args);
                        break;
                    case "path":
                        DrawSvgPath(args);
                        break;
                    case "image":
                        DrawSvgImage(args);
                        break;
                    case "text":
                        // Reading here consumes the node that follows the start tag. When that
                        // node is character data it becomes the label; otherwise the outer loop
                        // does not see it as a start element. The isEmpty check keeps a
                        // self-closing <text/> from consuming its next sibling.
                        if (!isEmpty && reader.Read() && reader.NodeType == XmlNodeType.Text)
                            args[textKey] = reader.Value;
                        DrawSvgText(args);
                        break;
                    case "use":
                        // Resolved immediately against the definitions collected so far.
                        DrawUse(args);
                        break;
                    case "g":
                        // A self-closing group produces no end element, so it must not push
                        // anything that would never be popped.
                        if (!isEmpty)
                        {
                            // Transform and opacity are computed once, at parse time, and captured
                            // by the closure.
                            AffineTransform transform = GetTransform(args);
                            double opacity = GetOpacity(args);

                            // Pairs with the double Pop queued at the group's end tag.
                            actionList.Add((IDrawingContext innerContext) =>
                            {
                                innerContext.PushTransform(transform);
                                innerContext.PushOpacity(opacity);
                            }
                            );

                            // These are removed before the group's args are inherited. Otherwise
                            // each child's DrawTransformWrapper would apply the group's transform
                            // and opacity a second time. style is removed because its declarations
                            // are already expanded into plain keys; if it stayed, each child's
                            // StyleCorrect would re-apply the group style over the child's own
                            // attributes.
                            if (args.ContainsKey("transform"))
                                args.Remove("transform");
                            if (args.ContainsKey("opacity"))
                                args.Remove("opacity");
                            if (args.ContainsKey("style"))
                                args.Remove("style");

                            // The remaining attributes, such as fill, stroke, font settings and
                            // id, are inherited by every descendant through ReadXml's merge.
                            argStack.Push(args);
                        }
                        break;
                }
            },
            (XmlReader reader, string element) =>
            {
                switch (element)
                {
                    case "defs":
                        // Leaving defs returns to normal drawing.
                        mode = PresenterMode.Normal;
                        break;
                    case "mask":
                        // Restores the mode saved when the mask began, so a mask inside defs
                        // returns to Defs.
                        mode = maskParentMode;
                        break;
                    case "g":
                        // Two pops undo the transform and the opacity pushed at the group's start.
                        actionList.Add((IDrawingContext innerContext) =>
                        {
                            innerContext.Pop();
                            innerContext.Pop();
                        }
                        );
                        // Removes this group's attributes from inheritance. Only non-empty groups
                        // pushed, and only those produce an end tag, so push and pop stay
                        // balanced.
                        argStack.Pop();
                        break;
                }
            });

            // Recorded only after both passes complete without an exception.
            lastSvg = svg;
            RunActionList(context);
        }

        /// <summary>
        /// Streams the XML once, calling elementFunc for each start element with its fully merged
        /// attributes and elementEndFunc for each end tag. Text, comments and other node types are
        /// not passed to the callbacks.
        /// </summary>
        private void ReadXml(string xml, Stack<Dictionary<string, string>> argStack, Action<XmlReader, string, Dictionary<string, string>, bool> elementFunc, Action<XmlReader, string> elementEndFunc)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // With no resolver, external DTDs and entities are not fetched. DTDs are still
            // accepted, so a document that starts with a DOCTYPE parses, and entity expansion is
            // capped by MaxCharactersFromEntities.
            settings.XmlResolver = null;
            settings.ProhibitDtd = false;
            settings.MaxCharactersFromEntities = 10000000;
            settings.ValidationType = ValidationType.None;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            // Auto conformance accepts both whole documents and fragments.
            settings.ConformanceLevel = ConformanceLevel.Auto;

            XmlReader reader = XmlReader.Create(new StringReader(xml), settings);

            while (reader.Read())
            {
                XmlNodeType nType = reader.NodeType;
                switch (nType)
                {
                    case XmlNodeType.Element:
                        // Both values are captured before moving to attributes. Once
                        // MoveToNextAttribute succeeds, IsEmptyElement and Name describe the
                        // attribute rather than the element.
                        bool isEmpty = reader.IsEmptyElement;
                        string element = reader.Name;

                        Dictionary<string, string> args = new Dictionary<string, string>();

                        // Stack.Reverse enumerates from the bottom, so the outermost group is
                        // applied first and inner groups override it. With outer fill=red and
                        // inner fill=blue, a child inherits blue.
                        foreach (Dictionary<string, string> argList in argStack.Reverse())
                            foreach (var kvp in argList)
                                args[kvp.Key] = kvp.Value;

                        // The element's own attributes override inherited ones. Attribute names
                        // are lowercased, so Fill matches fill; prefixed names such as xlink:href
                        // keep their prefix. Element names are not lowercased, so the element
                        // switch matches names exactly by case.
                        while (reader.MoveToNextAttribute())
                            args[reader.Name.ToLower()] = reader.Value;

                        // Inline style declarations are applied last, so they override both the
                        // element's own attributes and inherited ones.
                        StyleCorrect(args);
                        // The reader is left on the last attribute, or on the element if it has
                        // none. The text handler's reader.Read() continues from that position to
                        // the element's content.
                        elementFunc(reader, element, args, isEmpty);

                        break;
                    case XmlNodeType.EndElement:
                        string end = reader.Name;
                        elementEndFunc(reader, end);
                        break;
                }
            }
            // Ensures the next pass, or the next parse, starts with no inherited attributes.
            argStack.Clear();
            reader.Close();
        }

        /// <summary>
        /// Shallow copy. The keys and values are immutable strings, so the copy is fully
        /// independent of the source dictionary.
        /// </summary>
        private Dictionary<string, string> CloneArgs(Dictionary<string, string> args)
        {
            Dictionary<string, string> newArgs = new Dictionary<string, string>();

            foreach (var kvp in args)
                newArgs[kvp.Key] = kvp.Value;

            return newArgs;
        }

        /// <summary>
        /// Each Default* setter clears the cache because default values are built into the closures
        /// at parse time; replaying an old list would ignore the new value. DefaultFill is used by
        /// GetFill when an element has no fill.
        /// </summary>
        public FillPattern DefaultFill
        {
            get { return defaultFill; }
            set
            {
                defaultFill = value;
                ClearCache();
            }
        }
        private FillPattern defaultFill;

        /// <summary>
        /// Used as the pen color when an element has no stroke attribute.
        /// </summary>
        public FillPattern DefaultStroke
        {
            get { return defaultStroke; }
            set
            {
                defaultStroke = value;
                ClearCache();
            }
        }
        private FillPattern defaultStroke;

        /// <summary>
        /// Every pen built by GetPen uses this pattern; no SVG attribute changes it.
        /// </summary>
        public LinePattern DefaultStrokePattern
        {
            get { return defaultStrokePattern; }
            set
            {
                defaultStrokePattern = value;
                ClearCache();
            }
        }
        private LinePattern defaultStrokePattern;

        /// <summary>
        /// Pen width when stroke-width is absent.
        /// </summary>
        public double DefaultStrokeWidth
        {
            get { return defaultStrokeWidth; }
            set
            {
                defaultStrokeWidth = value;
                ClearCache();
            }
        }
        private double defaultStrokeWidth;

        /// <summary>
        /// DefaultFontFamily, DefaultFontSize, DefaultIsBold and DefaultIsItalic are the starting
        /// values in GetFont, each overridden by the matching font attribute.
        /// </summary>
        public string DefaultFontFamily
        {
            get { return defaultFontFamily; }
            set
            {
                defaultFontFamily = value;
                ClearCache();
            }
        }
        private string defaultFontFamily;

        public double DefaultFontSize
        {
            get { return defaultFontSize; }
            set
            {
                defaultFontSize = value;
                ClearCache();
            }
        }
        private double defaultFontSize;

        public bool DefaultIsBold
        {
            get { return defaultIsBold; }
            set
            {
                defaultIsBold = value;
                ClearCache();
            }
        }
        private bool defaultIsBold;

        public bool DefaultIsItalic
        {
            get { return defaultIsItalic; }
            set
            {
                defaultIsItalic = value;
                ClearCache();
            }
        }
        private bool defaultIsItalic;

        /// <summary>
        /// Parses a length into pixels. A trailing '%' is stripped and later applied as a factor of
        /// 0.01. A recognised two-letter unit suffix is converted with MeasureUnit. Text that does
        /// not parse yields 0.
        /// </summary>
        private double DoubleParse(string s)
        {
            bool isProcent = false;
            if (s.EndsWith("%"))
            {
                isProcent = true;
                s = s.Substring(0, s.Length - 1);
            }

            MeasureUnit unit = MeasureUnit.DefaultUnit;

            // The Length > 2 check requires at least one character before the two letters, so a
            // bare two-letter string is never treated as a unit.
            if (s.Length > 2 && char.IsLetter(s[s.Length - 1]) && char.IsLetter(s[s.Length - 2]))
            {
                string unitstr = s.Substring(s.Length - 2, 2);
                // When no unit matches, the suffix stays in the text and the TryParse below fails,
                // giving 0.
                MeasureUnit format = MeasureUnit.ByShortName(unitstr);

                if (format != null)
                {
                    unit = format;
                    s = s.Substring(0, s.Length - 2).Trim();
                }
            }

            double value;
            // The culture built from "" is the invariant culture, with '.' as the decimal
            // separator. The TryParse result is ignored, so a failed parse leaves value at 0.
            double.TryParse(s, NumberStyles.Any, new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, out value);

            // The unit is converted first and the percent factor applied afterwards, so "50%"
            // yields 0.01 times the converted 50.
            return MeasureUnit.ConvertTo(unit, MeasureUnit.Pixel, value) * (isProcent ? (0.01) : 1);
        }

        /// <summary>
        /// Strips one '%' before DoubleParse, so "50%" parses as 50 rather than 0.5.
        /// </summary>
        private double DoubleProcentParse(string s)
        {
            if (s.EndsWith("%"))
                s = s.Substring(0, s.Length - 1);

            return DoubleParse(s);
        }

        /// <summary>
        /// Parses with the current culture; text that does not parse gives 0.
        /// </summary>
        private int IntParse(string s)
        {
            int value;
            int.TryParse(s, out value);
            return value;
        }

        /// <summary>
        /// A url(#id) that names a stored gradient returns that gradient unchanged, ignoring
        /// opacity. Anything else is parsed as a color, and its alpha is scaled by opacity: alpha
        /// 255 with opacity 0.5 gives Math.Round(127.5), which is 128 under banker's rounding.
        /// </summary>
        private FillPattern FillParse(string s, double opacity)
        {
            if (s.StartsWith("url(#") && s.EndsWith(")"))
            {
                // Removes "url(#" and the closing ")": "url(#g1)" has length 8, so Substring(5, 2)
                // gives "g1".
                string key = s.Substring(5, s.Length - 6);

                if (fillPatterns.ContainsKey(key))
                    return fillPatterns[key];
            }

            Color color = ColorParse(s);
            return new SolidFill(Color.FromArgb((byte)Math.Round(color.A * opacity), color.R, color.G, color.B));
        }

        /// <summary>
        /// "none", in any letter case, becomes fully transparent black. Every other value goes to
        /// ColorUtils.GetColorFromName.
        /// </summary>
        private System.Windows.Media.Color ColorParse(string s)
        {
            return s.ToLower() != "none"
                ? ColorUtils.GetColorFromName(s)
                : Color.FromArgb(0, 0, 0, 0);
        }

        /// <summary>
        /// Tokenizer. Spaces are skipped. A run of ASCII letters, digits, '.', '-' and '+' forms
        /// one token, and every other character becomes a token of its own. With the default
        /// callbacks, "10,20 30" gives ["10", ",", "20", "30"].
        /// </summary>
        private string[] ExpressionParse(string expression, bool toLower = true, Func<char, bool> isIndependentSymbol = null, Func<char, char, bool> isInvalidSymbolPair = null)
        {
            if (string.IsNullOrEmpty(expression))
                return new string[0];

            if (isIndependentSymbol == null)
                isIndependentSymbol = (a) => false;
            if (isInvalidSymbolPair == null)
                isInvalidSymbolPair = (a, b) => false;

            if (toLower)
                expression = expression.ToLower();

            List<string> args = new List<string>();

            char[] chars = expression.ToCharArray();

            int pointer = 0;

            while (pointer < chars.Length)
            {
                if (chars[pointer] == ' ')
                {
                    pointer++;
                    continue;
                }

                // isIndependentSymbol forces a character to stand alone even when it is a lexeme
                // character. isInvalidSymbolPair ends a run between two adjacent characters. With
                // the path rules, "M10-5" gives ["M", "10", "-5"], while "1e-5" stays whole
                // because 'e' is not a digit.
                if (IsLexemSymbol(chars[pointer]) && !isIndependentSymbol(chars[pointer]))
                {
                    string str = "";
                    char prevchar = '\0';

                    // prevchar starts as '\0', so the pair rule can never split a token before its
                    // first character.
                    while (pointer < chars.Length && IsLexemSymbol(chars[pointer]) && !isIndependentSymbol(chars[pointer]) && !isInvalidSymbolPair(prevchar, chars[pointer]))
                    {
                        str += (prevchar = chars[pointer++]);
                    }

                    args.Add(str);
                }
                else
                {
                    // Commas, parentheses, other punctuation and independent symbols each become a
                    // one-character token.
                    args.Add("" + chars[pointer++]);
                }
            }

            return args.ToArray();
        }

        /// <summary>
        /// Letters are included so that function names such as "translate" and exponents such as
        /// "1e3" come out as single tokens.
        /// </summary>
        private static bool IsLexemSymbol(char c)
        {
            return ('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '.' || c == '-' || c == '+';
        }

        /// <summary>
        /// Starts from Vector2D.Empty and overwrites only the components whose attributes are
        /// present.
        /// </summary>
        private Vector2D GetVector2D(Dictionary<string, string> args, string xName, string yName)
        {
            Vector2D result = Vector2D.Empty;

            if (args.ContainsKey(xName))
                result.X = DoubleParse(args[xName]);
            if (args.ContainsKey(yName))
                result.Y = DoubleParse(args[yName]);

            return result;
        }

        /// <summary>
        /// Returns the parsed attribute, or defaultValue when the attribute is absent.
        /// </summary>
        private double GetDouble(Dictionary<string, string> args, string name, double defaultValue = 0)
        {
            if (args.ContainsKey(name))
                return DoubleParse(args[name]);
            return defaultValue;
        }

        /// <summary>
        /// Reads rx and ry directly. When both are present their mean is used: rx=4 and ry=8 give
        /// 6. When one is present it is used alone, and when neither is present the radius is 0.
        /// </summary>
        private double GetAvrCornerRadius(Dictionary<string, string> args, string xName, string yName)
        {
            if (args.ContainsKey("rx") && args.ContainsKey("ry"))
                return (DoubleParse(args["rx"]) + DoubleParse(args["ry"])) / 2;
            if (args.ContainsKey("rx"))
                return DoubleParse(args["rx"]);
            if (args.ContainsKey("ry"))
                return DoubleParse(args["ry"]);
            return 0;
        }

        /// <summary>
        /// fill-opacity is only read when fill is present. With no fill the element uses
        /// DefaultFill, which is white unless changed.
        /// </summary>
        private FillPattern GetFill(Dictionary<string, string> args)
        {
            if (args.ContainsKey("fill"))
                return FillParse(args["fill"], args.ContainsKey("fill-opacity") ? DoubleParse(args["fill-opacity"]) : 1);
            return DefaultFill;
        }

        /// <summary>
        /// A missing attribute gives opaque black.
        /// </summary>
        private Color GetColor(Dictionary<string, string> args, string name)
        {
            if (args.ContainsKey(name))
                return ColorParse(args[name]);
            return Color.FromRgb(0, 0, 0);
        }

        /// <summary>
        /// Maps text-anchor to the horizontal fraction of the text box placed at the anchor point:
        /// start 0, middle 0.5, end 1. Absent or unrecognised values give 0.
        /// </summary>
        private double GetTextAnchor(Dictionary<string, string> args)
        {
            double result = 0;

            if (args.ContainsKey("text-anchor"))
            {
                string value = args["text-anchor"];

                switch (value)
                {
                    case "start":
                        result = 0;
                        break;
                    case "middle":
                        result = 0.5;
                        break;
                    case "end":
                        result = 1;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// stroke and stroke-opacity set the pen color through FillParse, so a stroke can reference
        /// a gradient. stroke="none" gives a transparent color but still a pen of the given width.
        /// </summary>
        private Pen GetPen(Dictionary<string, string> args)
        {
            FillPattern color = DefaultStroke;
            LinePattern linePattern = DefaultStrokePattern;
            double width = DefaultStrokeWidth;

            if (args.ContainsKey("stroke"))
                color = FillParse(args["stroke"], args.ContainsKey("stroke-opacity") ? DoubleParse(args["stroke-opacity"]) : 1);
            if (args.ContainsKey("stroke-width"))
                width = DoubleParse(args["stroke-width"]);

            return new Pen(color, width, linePattern);
        }

        /// <summary>
        /// Only the exact value "bold" sets bold, so numeric weights such as "700" keep the
        /// default. Likewise only "italic" sets italic. font-size goes through DoubleParse, so
        /// units and percentages are handled there.
        /// </summary>
        private Font GetFont(Dictionary<string, string> args)
        {
            string family = DefaultFontFamily;
            double size = DefaultFontSize;
            bool isBold = DefaultIsBold;
            bool isItalic = DefaultIsItalic;

            if (args.ContainsKey("font-family"))
                family = args["font-family"];
            if (args.ContainsKey("font-size"))
                size = DoubleParse(args["font-size"]);
            if (args.ContainsKey("font-weight"))
            {
                string weight = args["font-weight"];
                if (weight == "bold")
                    isBold = true;
            }
            if (args.ContainsKey("font-style"))
            {
                string style = args["font-style"];
                if (style == "italic")
                    isItalic = true;
            }
            return new Font(family, size, isBold, isItalic);
        }

        /// <summary>
        /// Expands inline declarations into ordinary keys, overwriting same-named attributes.
        /// "fill:red; stroke-width:2" sets fill=red and stroke-width=2. A declaration that does not
        /// split into exactly two parts at ':' is skipped, for example "a:b:c".
        /// </summary>
        private void StyleCorrect(Dictionary<string, string> args)
        {
            if (args.ContainsKey("style"))
            {
                string style = args["style"];
                string[] collection = style.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in collection)
                {
                    string[] pair = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (pair.Length == 2)
                        args[pair[0].ToLower().Trim()] = pair[1].Trim();
                }
            }
        }

        /// <summary>
        /// Reads alternating x and y numbers, with optional commas between them. "0,0 10,5" yields
        /// (0,0) and (10,5). A missing attribute gives an empty list.
        /// </summary>
        private List<Vector2D> GetPoints(Dictionary<string, string> args, string name)
        {
            if (args.ContainsKey(name))
            {
                List<Vector2D> result = new List<Vector2D>();
                string[] split = ExpressionParse(args[name]);

                int pointer = 0;

                while (pointer < split.Length)
                {
                    double x = DoubleParse(split[pointer++]);
                    if (pointer < split.Length && (split[pointer] == ","))
                        pointer++;

                    // With an odd count of numbers, the last x has no partner and is dropped.
                    if (pointer >= split.Length)
                        break;

                    double y = DoubleParse(split[pointer++]);

                    if (pointer < split.Length && (split[pointer] == ","))
                        pointer++;

                    result.Add(new Vector2D(x, y));
                }
                return result;
            }
            return new List<Vector2D>();
        }

        /// <summary>
        /// Path command letters in lowercase. Lookups lowercase the token first, so both relative
        /// and absolute forms match.
        /// </summary>
        private const string pathCommands = "mlhvcsqtaz";

        /// <summary>
        /// Builds an even-odd geometry group with one DrawingPathGeometry per sub-path. curPos
        /// tracks the current point, so relative commands can be added to it. A number found where
        /// a command is expected repeats the previous command.
        /// </summary>
        private DrawingGeometry GetPath(Dictionary<string, string> args, string name)
        {
            DrawingGeometryGroup result = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            DrawingPathGeometry pg = new DrawingPathGeometry();
            pg.IsClosed = false;
            pg.IsFilled = true;

            if (args.ContainsKey("fill") && args["fill"] == "none")
                pg.IsFilled = false;

            if (args.ContainsKey(name))
            {
                // Case is kept because it separates absolute commands from relative ones. Command
                // letters always stand alone, and a '-' after a digit starts a new number.
                string[] split = ExpressionParse(args[name], false,
                    (a) => pathCommands.IndexOf(char.ToLower(a)) != -1,
                    (a, b) => '0' <= a && a <= '9' && b == '-');

                // prevPointer detects an iteration that consumed nothing, such as an unrecognised
                // token or a command without enough numbers. The pointer is then forced forward
                // one token so the loop cannot spin forever.
                int pointer = 0;
                int prevPointer = -1;
                Vector2D curPos = Vector2D.Empty;
                Vector2D prevCurvepoint = Vector2D.Empty;
                string prev = "";

                while (pointer < split.Length)
                {
                    if (pointer == prevPointer) pointer++;
                    if (pointer == split.Length)
                        break;

                    prevPointer = pointer;

                    string cur = split[pointer];

                    // A numeric token reuses the previous command. After M, that command is L or l
                    // (see below), so "M0 0 10 10" draws a line to (10,10).
                    if (pathCommands.IndexOf(cur.ToLower()) == -1)
                        cur = prev;
                    else
                        pointer++;

                    string curLow = cur.ToLower();

                    switch (cur)
                    {
                        case "M":
                        case "m":
                            // Needs two more tokens, which also guarantees that split[pointer]
                            // below is in range after the first increment.
                            if (pointer + 1 >= split.Length)
                                break;
                            // pointer is 1 only when this moveto is the first token of the data.
                            // In that case there is no earlier sub-path to flush, and a leading
                            // relative m is taken as absolute.
                            bool isFirst = (pointer == 1);
                            double px1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double py1 = DoubleParse(split[pointer++]);

                            // Each later moveto stores the current sub-path in the group and
                            // starts a new, open one.
                            if (!isFirst)
                            {
                                result.Add(pg);
                                pg = new DrawingPathGeometry();
                                pg.IsClosed = false;
                                pg.IsFilled = true;

                                // A relative moveto is offset from curPos, which after a z is the
                                // start of the closed sub-path.
                                if (cur == curLow)
                                {
                                    px1 += curPos.X;
                                    py1 += curPos.Y;
                                }
                            }

                            curPos = pg.StartPoint = new Vector2D(px1, py1);
                            // Coordinate pairs that follow a moveto without a letter are treated
                            // as lineto, matching the SVG rule. prev records that lineto.
                            cur = cur == curLow ? "l" : "L";
                            break;
                        case "Z":
                        case "z":
                            // Closing resets the current point to the sub-path start, so later
                            // relative commands are measured from there.
                            pg.IsClosed = true;
                            curPos = pg.StartPoint;
                            break;
                        case "l":
                        case "L":
                            if (pointer + 1 >= split.Length)
                                break;
                            // Skips a comma left over from an implicit repeat, as in
                            // "L10,10,20,20".
                            if (split[pointer] == ",")
                                pointer++;
                            double x = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double y = DoubleParse(split[pointer++]);
                            // Relative l adds to the current point; absolute L replaces it.
                            curPos = cur == "l" ? curPos + new Vector2D(x, y) : new Vector2D(x, y);
                            pg.AddLine(curPos);
                            break;
                        case "h":
                        case "H":
                            // Horizontal line: one number; the Y coordinate is kept. v and V below
                            // mirror this with X kept.
                            if (pointer >= split.Length)
                                break;
                            double h = DoubleParse(split[pointer++]);
                            double ch = curPos.Y;
                            if (cur == curLow)
                                h += curPos.X;
                            curPos = new Vector2D(h, ch);
                            pg.AddLine(curPos);
                            break;
                        case "v":
                        case "V":
                            if (pointer >= split.Length)
                                break;
                            double cv = curPos.X;
                            double v = DoubleParse(split[pointer++]);
                            if (cur == curLow)
                                v += curPos.Y;
                            curPos = new Vector2D(cv, v);
                            pg.AddLine(curPos);
                            break;
                        case "c":
                        case "C":
                        case "s":
                        case "S":
                            // Breaks when the remaining tokens are too few: c needs six numbers
                            // (pointer+5 in range) and s needs four. Commas count as tokens here,
                            // so inputs with commas pass as well.
                            if ((pointer + 5 >= split.Length || curLow != "c") && (pointer + 3 >= split.Length || curLow != "s"))
                                break;

                            // For s with no preceding curve, the first control point defaults to
                            // the current point.
                            double cx = curPos.X;
                            double cy = curPos.Y;
                            if (curLow == "c")
                            {
                                cx = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                                cy = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                            }
                            else if (prev.ToLower() == "c" || prev.ToLower() == "s")
                            {
                                cx = curPos.X + (curPos.X - prevCurvepoint.X);
                                cy = curPos.Y + (curPos.Y - prevCurvepoint.Y);
                            }

                            double cx1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double cy1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double x1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double y1 = DoubleParse(split[pointer++]);
                            Vector2D cv1 = new Vector2D(cx, cy);
                            Vector2D cv2 = new Vector2D(cx1, cy1);
                            Vector2D cp1 = new Vector2D(x1, y1);
                            // For a relative s, cv1 is already absolute because it was derived
                            // from curPos, so only the explicit points are offset.
                            if (cur == curLow)
                            {
                                if (curLow != "s")
                                    cv1 += curPos;
                                cv2 += curPos;
                                cp1 += curPos;
                            }

                            pg.AddCubicBezier(cv1, cv2, cp1);

                            curPos = cp1;
                            // Kept for reflection by a following s.
                            prevCurvepoint = cv2;
                            break;
                        case "q":
                        case "Q":
                        case "t":
                        case "T":
                            // q needs four numbers and t needs two; otherwise the command is
                            // skipped.
                            if ((pointer + 3 >= split.Length || curLow != "q") && (pointer + 1 >= split.Length || curLow != "t"))
                                break;
                            double qx = curPos.X;
                            double qy = curPos.Y;
                            if (curLow == "q")
                            {
                                qx = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                                qy = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                            }
                            else if (prev.ToLower() == "q" || prev.ToLower() == "t")
                            {
                                qx = curPos.X + (curPos.X - prevCurvepoint.X);
                                qy = curPos.Y + (curPos.Y - prevCurvepoint.Y);
                            }

                            double qx1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double qy1 = DoubleParse(split[pointer++]);
                            Vector2D qv1 = new Vector2D(qx, qy);
                            Vector2D qv2 = new Vector2D(qx1, qy1);
                            if (cur == curLow)
                            {
                                if (curLow != "t")
                                    qv1 += curPos;
                                qv2 += curPos;
                            }
                            pg.AddQuadraticBezier(qv1, qv2);
                            curPos = qv2;
                            // Kept for reflection by a following t.
                            prevCurvepoint = qv1;
                            break;
                        case "a":
                        case "A":
                            // Requires at least seven non-comma tokens in the whole remainder of
                            // the data before reading the arc parameters.
                            if (split.Skip(pointer).Count(s => s != ",") < 7)
                                break;
                            double r1 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double r2 = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double angle = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            // The arc flags are read as integers; text that does not parse gives
                            // 0.
                            int largeArcflag = IntParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            int sweepflag = IntParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double endX = DoubleParse(split[pointer++]);
                            if (split[pointer] == ",")
                                pointer++;
                            double endY = DoubleParse(split[pointer++]);

                            Vector2D endPos = new Vector2D(endX, endY);

                            if (cur == curLow)
                                endPos += curPos;

                            // The radii are passed as a vector, the rotation as it appears in the
                            // data, and the flags as integers.
                            pg.AddArc(new Vector2D(r1, r2), angle, largeArcflag, sweepflag, endPos);
                            curPos = endPos;

                            break;

                    }
                    // After a moveto, cur has already been changed to l or L, so implicit repeats
                    // after a moveto become lines.
                    prev = cur;
                }
            }

            // The last open sub-path is only added here, after the loop.
            result.SubGeometrys.Add(pg);

            return result;
        }

        /// <summary>
        /// Defaults to fully opaque when the attribute is absent.
        /// </summary>
        private double GetOpacity(Dictionary<string, string> args)
        {
            if (args.ContainsKey("opacity"))
                return DoubleParse(args["opacity"]);
            return 1;
        }

        /// <summary>
        /// Composes an SVG transform list. Tokens are lowercased, so "skewX" matches "skewx". Each
        /// function's matrix is multiplied on the left of the result so far. Unknown names and
        /// malformed argument lists are skipped one token at a time.
        /// </summary>
        private AffineTransform GetTransform(Dictionary<string, string> args)
        {
            AffineTransform result = AffineTransform.CreateIdentity();

            if (args.ContainsKey("transform"))
            {
                string[] split = ExpressionParse(args["transform"]);
                double[] nums = null;

                int pointer = 0;
                int prevPointer = -1;

                while (pointer < split.Length)
                {
                    // Same no-progress guard as in GetPath: a token that matched nothing is
                    // stepped over.
                    if (pointer == prevPointer) pointer++;
                    if (pointer == split.Length)
                        break;

                    prevPointer = pointer;

                    string tName = split[pointer];

                    switch (tName)
                    {
                        case "translate":
                            // Each form is tried in turn. The ExpressionParse overload only
                            // succeeds when exactly argCount numbers are followed by ")".
                            // "translate(5)" matches the one-argument form with ty = 0;
                            // "translate(5,7)" fails it and matches the two-argument form.
                            if ((nums = ExpressionParse(split, pointer, 1)) != null)
                            {
                                double x = nums[0];
                                result = AffineTransform.CreateTranslateTransform(new Vector2D(x, 0)) * result;
                                // The last element of nums is the index just past ")", where
                                // scanning resumes.
                                pointer = (int)Math.Round(nums.Last());
                            }
                            else if ((nums = ExpressionParse(split, pointer, 2)) != null)
                            {
                                double tx = nums[0];
                                double ty = nums[1];
                                result = AffineTransform.CreateTranslateTransform(new Vector2D(tx, ty)) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                        case "rotate":
                            // Either rotate(a) about the origin, or rotate(a, cx, cy) about the
                            // given point. The angle is in degrees and converted to radians.
                            if ((nums = ExpressionParse(split, pointer, 1)) != null)
                            {
                                double angleRad = nums[0];
                                result = AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(angleRad)) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            else if ((nums = ExpressionParse(split, pointer, 3)) != null)
                            {
                                double angleDeg = nums[0];
                                double rcx = nums[1];
                                double rcy = nums[2];
                                result = AffineTransform.CreateRotateTransform(new Vector2D(rcx, rcy), GeometryUtilities.ConvertToRadians(angleDeg)) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                        case "scale":
                            // A single scale value applies to both axes.
                            if ((nums = ExpressionParse(split, pointer, 1)) != null)
                            {
                                double scale = nums[0];
                                result = AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            else if ((nums = ExpressionParse(split, pointer, 2)) != null)
                            {
                                double scaleX = nums[0];
                                double scaleY = nums[1];
                                result = AffineTransform.CreateScaleTransform(new Vector2D(scaleX, scaleY)) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                        case "skewx":
                            if ((nums = ExpressionParse(split, pointer, 1)) != null)
                            {
                                double radX = GeometryUtilities.ConvertToRadians(nums[0]);
                                // When the cosine is at or below 1e-9, which includes 90 degrees
                                // where tan diverges, the shear factor is 0.
                                double kX = Math.Cos(radX) <= 1e-9 ? 0 : Math.Tan(radX);
                                result = new AffineTransform(1, kX, 0,
                                                      0, 1, 0) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                        case "skewy":
                            if ((nums = ExpressionParse(split, pointer, 1)) != null)
                            {
                                double radY = GeometryUtilities.ConvertToRadians(nums[0]);
                                double kY = Math.Cos(radY) <= 1e-9 ? 0 : Math.Tan(radY);
                                result = new AffineTransform(1, 0, 0,
                                                      kY, 1, 0) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                        case "matrix":
                            // matrix(a,b,c,d,e,f) is passed to the AffineTransform constructor in
                            // the order a, c, e, b, d, f.
                            if ((nums = ExpressionParse(split, pointer, 6)) != null)
                            {
                                double li = nums[0];
                                double ls = nums[1];
                                double lo = nums[2];
                                double ai = nums[3];
                                double as1 = nums[4];
                                double ao = nums[5];
                                result = new AffineTransform(li, lo, as1,
                                                      ls, ai, ao) * result;
                                pointer = (int)Math.Round(nums.Last());
                            }
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a function call whose name is at split[pointer]: "(" must follow, then argCount
        /// numbers with optional commas between them, then ")". It returns those numbers plus, as
        /// an extra last element, the token index after ")". Tokens ["scale","(","2",")"] at
        /// pointer 0 with argCount 1 give [2, 4]. A mismatch gives null.
        /// </summary>
        private double[] ExpressionParse(string[] split, int pointer, int argCount)
        {
            double[] nums = new double[argCount + 1];

            pointer++;

            if (pointer >= split.Length || split[pointer] != "(")
                return null;

            pointer++;

            int n = 0;
            while (n < argCount)
            {
                // Every step checks bounds first, so truncated input returns null rather than
                // indexing past the end.
                if (pointer >= split.Length)
                    return null;

                // Any token is parsed as a number; a token that is not numeric becomes 0.
                nums[n++] = DoubleParse(split[pointer]);
                pointer++;

                if (pointer >= split.Length)
                    return null;

                if (split[pointer] == ",")
                    pointer++;
            }

            if (pointer >= split.Length || split[pointer] != ")")
                return null;

            pointer++;

            nums[argCount] = pointer;

            return nums;
        }

        /// <summary>
        /// Wraps one element's drawing in its own transform and opacity. Pops happen in reverse
        /// push order. The transform is parsed again from args each time the closure runs.
        /// </summary>
        private void DrawTransformWrapper(Action<IDrawingContext> action, IDrawingContext context, Dictionary<string, string> args)
        {
            bool isTransform = false;

            if (args.ContainsKey("transform"))
            {
                isTransform = true;
                context.PushTransform(GetTransform(args));
            }

            bool isOpacity = false;

            if (args.ContainsKey("opacity"))
            {
                isOpacity = true;
                context.PushOpacity(GetOpacity(args));
            }

            action(context);

            if (isOpacity)
                context.Pop();

            if (isTransform)
                context.Pop();
        }

        /// <summary>
        /// owner is the Draw* method that produced the element. A use element calls it again with
        /// merged attributes, and that call goes back through AddAction under the mode current at
        /// the time.
        /// </summary>
        private void AddAction(Action<Dictionary<string, string>> owner, Action<IDrawingContext> action, Dictionary<string, string> args)
        {
            // A snapshot of the element's attributes as they were when it was read.
            Dictionary<string, string> innerArgs = CloneArgs(args);

            switch (mode)
            {
                case PresenterMode.Normal:
                    // Normal mode queues the element, wrapped with its own transform and opacity.
                    actionList.Add((IDrawingContext context) => DrawTransformWrapper(action, context, innerArgs));
                    break;
                case PresenterMode.Defs:
                    // An element in defs without an id cannot be referenced, so it is dropped.
                    if (args.ContainsKey("id"))
                    {
                        // Several elements under one id, such as the children of a group that
                        // inherit its id, are all drawn in document order.
                        Action<Dictionary<string, string>> previousDef;
                        defsObjects.TryGetValue("#" + args["id"], out previousDef);
                        // When a use calls this entry, any earlier definition under the same id is
                        // drawn first with a copy of the use's attributes. Then this definition's
                        // attributes fill in only keys the use lacks, so the use's values win: use
                        // x=5 on a rect with x=1 draws the rect at x=5. Finally owner redraws with
                        // the merged attributes.
                        defsObjects["#" + args["id"]] = (Dictionary<string, string> outerArgs) =>
                        {
                            if (previousDef != null)
                                previousDef(CloneArgs(outerArgs));
                            foreach (var kvp in innerArgs)
                                if (!outerArgs.ContainsKey(kvp.Key))
                                    outerArgs[kvp.Key] = kvp.Value;

                            if (owner != null)
                                owner(outerArgs);
                        };
                    }
                    break;
                case PresenterMode.Ignore:
                    break;
            }
        }

        /// <summary>
        /// The geometry, fill and pen are computed once, at parse time, and captured by the
        /// closure.
        /// </summary>
        private void DrawSvgRect(Dictionary<string, string> args)
        {
            Vector2D location = GetVector2D(args, "x", "y");
            Vector2D size = GetVector2D(args, "width", "height");
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            double cornerRadius = GetAvrCornerRadius(args, "rx", "ry");

            // The rectangle is drawn at location and size with the averaged corner radius.
            AddAction(DrawSvgRect, (IDrawingContext context) => context.DrawRectangle(location, size, cornerRadius, fill, pen), args);
        }

        private void DrawSvgCircle(Dictionary<string, string> args)
        {
            Vector2D center = GetVector2D(args, "cx", "cy");
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            double radius = GetDouble(args, "r");

            // The ellipse's bounding box starts at center minus r with side 2r: cx=10, cy=10, r=3
            // gives (7,7) and size (6,6).
            AddAction(DrawSvgCircle, (IDrawingContext context) => context.DrawEllipse(center - new Vector2D(radius, radius), new Vector2D(radius, radius) * 2, fill, pen), args);
        }

        private void DrawSvgEllipse(Dictionary<string, string> args)
        {
            Vector2D center = GetVector2D(args, "cx", "cy");
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            Vector2D radius = GetVector2D(args, "rx", "ry");

            // Same bounding-box construction as the circle, with separate x and y radii.
            AddAction(DrawSvgEllipse, (IDrawingContext context) => context.DrawEllipse(center - radius, radius * 2, fill, pen), args);
        }

        private void DrawSvgLine(Dictionary<string, string> args)
        {
            Vector2D start = GetVector2D(args, "x1", "y1");
            Vector2D end = GetVector2D(args, "x2", "y2");
            Pen pen = GetPen(args);

            // Lines take only a pen; any fill attribute is ignored.
            AddAction(DrawSvgLine, (IDrawingContext context) => context.DrawLine(start, end, pen), args);
        }

        private void DrawSvgPolyline(Dictionary<string, string> args)
        {
            Pen pen = GetPen(args);
            List<Vector2D> points = GetPoints(args, "points");

            // A polyline is drawn open and without fill.
            AddAction(DrawSvgPolyline, (IDrawingContext context) => context.DrawPolyline(points, pen), args);
        }

        private void DrawSvgPolygon(Dictionary<string, string> args)
        {
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);
            List<Vector2D> points = GetPoints(args, "points");

            // A polygon closes its points and takes both fill and pen.
            AddAction(DrawSvgPolygon, (IDrawingContext context) => context.DrawPolygon(points, fill, pen), args);
        }

        private void DrawSvgText(Dictionary<string, string> args)
        {
            // Text without a fill attribute is black, not DefaultFill.
            FillPattern fill = args.ContainsKey("fill") ? GetFill(args) : FillPattern.Black;
            Font font = GetFont(args);
            // The position is x,y plus the optional dx,dy offset.
            Vector2D pos = GetVector2D(args, "x", "y") + GetVector2D(args, "dx", "dy");
            double textAnchor = GetTextAnchor(args);

            // This closure reads args when it runs, not a snapshot. Missing content draws an empty
            // string, and the text background is transparent.
            AddAction(DrawSvgText, (IDrawingContext context) => context.DrawText(args.ContainsKey(textKey) ? args[textKey] : "", pos, new Vector2D(textAnchor, 0.85), TextAlign.Center, font, fill, FillPattern.Transparent), args);
        }

        private void DrawSvgPath(Dictionary<string, string> args)
        {
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            // The path geometry is built once, at parse time, and reused on every replay.
            DrawingGeometry geometry = GetPath(args, "d");
            AddAction(DrawSvgPath, (IDrawingContext context) => context.DrawGeometry(geometry, fill, pen), args);
        }

        /// <summary>
        /// Only base64 data URIs with one of the listed image types are drawn. Other href values
        /// and missing hrefs produce no action.
        /// </summary>
        private void DrawSvgImage(Dictionary<string, string> args)
        {
            Vector2D location = GetVector2D(args, "x", "y");
            Vector2D size = GetVector2D(args, "width", "height");

            if (args.ContainsKey("xlink:href"))
            {
                List<string> availableTypes = new List<string>()
                {
                    "data:image/png;base64,",
                    "data:image/jpeg;base64,",
                    "data:image/jpg;base64,"
                };

                string sbase = args["xlink:href"];

                foreach (var key in availableTypes)
                    if (sbase.StartsWith(key))
                    {
                        sbase = sbase.Substring(key.Length);

                        // Pads a truncated base64 string with 'A' to a multiple of four so
                        // Convert.FromBase64String accepts it: length 10 gets two characters,
                        // giving 12. Other invalid base64 still throws FormatException, which Draw
                        // does not catch.
                        while (sbase.Length % 4 != 0)
                            sbase += "A";

                        ImageData image = new ImageData(Convert.FromBase64String(sbase));
                        AddAction(DrawSvgImage, (IDrawingContext context) => context.DrawImage(image, location, size, PictureScaleMode.Uniform), args);
                        // Stops after the first matching prefix.
                        return;
                    }
            }
        }

        /// <summary>
        /// The href must be "#" plus an id stored earlier in this parse. Otherwise nothing is
        /// drawn. A matching definition is redrawn with this element's attributes.
        /// </summary>
        private void DrawUse(Dictionary<string, string> args)
        {
            if (args.ContainsKey("xlink:href"))
            {
                string key = args["xlink:href"];
                if (defsObjects.ContainsKey(key))
                    defsObjects[key](args);
            }
        }
    }
}
