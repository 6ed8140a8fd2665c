/*
 * Turns SVG markup into a list of drawing actions and replays them on an IDrawingContext. It
 * parses again only when the trimmed markup differs from the last markup it parsed, or after a
 * default style property has changed. SafeDraw reads the markup twice through ReadXml. The first
 * pass collects linear and radial gradients into fillPatterns by id; the second turns shapes,
 * text, images, groups and use references into closures in actionList. ReadXml merges enclosing
 * groups' attributes from argStack with each element's attributes and style declarations.
 * AddAction then sends each closure to actionList or, inside defs, to defsObjects.
 */
using Belrelio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Holds the parsed actions of only the last distinct SVG, so drawing two different SVGs
    /// alternately on one instance parses on every call.
    /// </summary>
    public class SvgPresenter
    {
        /// <summary>
        /// Key under which the character content of a text element is stored in its argument
        /// dictionary; an XML attribute name cannot begin with '#', so no attribute can overwrite
        /// it.
        /// </summary>
        private const string textKey = "#VALUE";
        /// <summary>
        /// Gradients by their id attribute, filled by the first pass of SafeDraw and looked up by
        /// FillParse for url(#id) references; a later gradient with the same id replaces the
        /// earlier entry, and ClearCache leaves this dictionary untouched.
        /// </summary>
        private readonly Dictionary<string, FillPattern> fillPatterns = new();
        /// <summary>
        /// Trimmed text of the last SVG whose parse finished; when the next call passes identical
        /// text, the stored actions are replayed without parsing.
        /// </summary>
        private string lastSvg = "";
        /// <summary>
        /// Closures built by the last parse, replayed in insertion order on every Draw; fills,
        /// pens, geometry and images are captured at parse time, which is why changing a default
        /// must force a new parse.
        /// </summary>
        private readonly List<Action<IDrawingContext>> actionList = new List<Action<IDrawingContext>>();

        public SvgPresenter()
        {
            // Each assignment goes through its property setter, so ClearCache runs here as well;
            // defaults are a white fill, a black solid stroke one unit wide and Arial at size 10,
            // neither bold nor italic.
            DefaultFill = FillPattern.White;
            DefaultStroke = FillPattern.Black;
            DefaultStrokePattern = LinePattern.Solid;
            DefaultStrokeWidth = 1;

            DefaultFontFamily = "Arial";
            DefaultFontSize = 10;

            DefaultIsBold = false;
            DefaultIsItalic = false;
        }

        /// <summary>
        /// Заливка по умолчанию
        /// </summary>
        public FillPattern DefaultFill
        {
            get => defaultFill;
            set
            {
                defaultFill = value;
                // The old default is already baked into the closures of actionList, so the cache
                // is dropped and the next Draw rebuilds them with the new value; every Default
                // setter below follows the same rule.
                ClearCache();
            }
        }
        /// <summary>
        /// Обводка по умолчанию
        /// </summary>
        public FillPattern DefaultStroke
        {
            get => defaultStroke;
            set
            {
                defaultStroke = value;
                ClearCache();
            }
        }
        /// <summary>
        /// Паттерн линии по умолчанию
        /// </summary>
        public LinePattern DefaultStrokePattern
        {
            get => defaultStrokePattern;
            set
            {
                defaultStrokePattern = value;
                ClearCache();
            }
        }
        /// <summary>
        /// Толщина линии по умолчанию
        /// </summary>
        public double DefaultStrokeWidth
        {
            get => defaultStrokeWidth;
            set
            {
                defaultStrokeWidth = value;
                ClearCache();
            }
        }

        /// <summary>
        /// Семейство шрифтов по умолчанию
        /// </summary>
        public string DefaultFontFamily
        {
            get => defaultFontFamily;
            set
            {
                defaultFontFamily = value;
                ClearCache();
            }
        }

        /// <summary>
        /// Размер шрифта по умолчанию
        /// </summary>
        public double DefaultFontSize
        {
            get => defaultFontSize;
            set
            {
                defaultFontSize = value;
                ClearCache();
            }
        }

        /// <summary>
        /// Жирность шрифта по умолчанию
        /// </summary>
        public bool DefaultIsBold
        {
            get => defaultIsBold;
            set
            {
                defaultIsBold = value;
                ClearCache();
            }
        }

        /// <summary>
        /// Наклон шрифта по умолчанию
        /// </summary>
        public bool DefaultIsItalic
        {
            get => defaultIsItalic;
            set
            {
                defaultIsItalic = value;
                ClearCache();
            }
        }
        /// <summary>
        /// Рисует SVG-изображение
        /// </summary>
        /// <param name="context">Контекст рисования</param>
        /// <param name="svg">Текст SVG</param>
        public void Draw(IDrawingContext context, string svg)
        {
            // A parse failure leaves nothing drawn, because actions run only after both passes; a
            // failure inside an action stops the replay after the actions already run. Every
            // exception is swallowed, so Draw never rethrows.
            try
            {
                SafeDraw(context, svg);
            }
            catch { }
        }

        /// <summary>
        /// Сбрасывает кэш
        /// </summary>
        private void ClearCache()
        {
            // Resetting to an empty string invalidates the cache: SafeDraw returns before the
            // comparison for empty input, so an empty lastSvg can never produce a hit.
            lastSvg = "";
        }
        /// <summary>
        /// Запускает все сохранённые функции действий
        /// </summary>
        /// <param name="context">Контекст рисования</param>
        private void RunActionList(IDrawingContext context)
        {
            // Actions run in the order the second pass added them, which keeps each group's Start
            // calls before its children and its End calls after them.
            foreach (Action<IDrawingContext> action in actionList)
            {
                action(context);
            }
        }

        /// <summary>
        /// Рисует SVG-изображение
        /// </summary>
        /// <param name="context">Контекст рисования</param>
        /// <param name="svg">Текст SVG</param>
        private void SafeDraw(IDrawingContext context, string svg)
        {
            // Surrounding whitespace is ignored both for drawing and for the cache comparison; a
            // null svg throws here and the exception is absorbed by Draw.
            svg = svg.Trim();
            if (string.IsNullOrEmpty(svg))
                return;

            //Если последний SVG был таким же, то не обрабатываем assign
            if (svg == lastSvg)
            {
                // Cache hit: the stored closures are replayed on the new context without reading
                // the XML again.
                RunActionList(context);
                return;
            }
            // Clearing first means lastSvg stays empty if either pass throws, so the same markup
            // is parsed again on the next call instead of replaying a half-built list.
            ClearCache();

            // The old actions must go before the second pass appends new ones.
            actionList.Clear();


            //Получаем список FillPattern
            Stack<Dictionary<string, string>> argStack = new Stack<Dictionary<string, string>>();

            // State shared by the two handlers of the first pass: the gradient whose stop elements
            // are being collected and the id it will be stored under.
            IGradientFillStopFill? curFill = null;
            string? curFillName = null;

            // The first pass collects gradients from anywhere in the document before any shape is
            // read, so a shape can reference a gradient that appears after it.
            ReadXml(svg,
                argStack,
                (reader, element, args, isEmpty) =>
                {
                    switch (element)
                    {
                        case "linearGradient":
                            // The endpoints go through DoubleParse, so a percentage such as
                            // x2="100%" becomes 0.01 times its converted number; a missing
                            // coordinate keeps the Vector2D.Empty component.
                            curFill = new MultiStepLinearFill()
                            {
                                StartPoint = GetVector2D(args, "x1", "y1"),
                                EndPoint = GetVector2D(args, "x2", "y2"),
                            };
                            // A gradient without an id is still stored, under an empty key, and
                            // replaces any earlier gradient that also had no id.
                            curFillName = args.ContainsKey("id") ? args["id"] : "";
                            break;

                        case "radialGradient":
                            // A radial gradient takes one radius r; cx and cy give its centre.
                            curFill = new RadialFill()
                            {
                                Center = GetVector2D(args, "cx", "cy"),
                                Radius = GetDouble(args, "r"),
                            };
                            curFillName = args.ContainsKey("id") ? args["id"] : "";
                            break;

                        case "stop":
                            // A stop outside any open gradient is ignored because curFill is null
                            // there.
                            if (curFill != null)
                            {
                                // A missing stop-color gives black and a missing offset gives 0;
                                // an offset written as "50%" goes through DoubleParse and is
                                // scaled by 0.01 after unit conversion.
                                var fillStop = new GradientFillStop(GetColor(args, "stop-color"), GetDouble(args, "offset"));
                                curFill.Stops.Add(fillStop);
                            }
                            break;
                    }
                },
                (reader, element) =>
                {
                    switch (element)
                    {
                        case "linearGradient":
                        case "radialGradient":
                            {
                                // The gradient is registered only on its end tag; a self-closing
                                // gradient element produces no EndElement and is therefore never
                                // added to fillPatterns.
                                fillPatterns[curFillName!] = (FillPattern)curFill!;
                                curFillName = null;
                                curFill = null;
                            }
                            break;
                    }
                });


            // Reset because a previous parse may have thrown inside a defs or mask element and
            // left the field in another mode.
            mode = PresenterMode.Normal;
            // Holds the mode outside the current mask so that its end tag can restore it; it is a
            // single slot, so only one mask level is remembered.
            PresenterMode maskParentMode = PresenterMode.Normal;
            // Definitions from the previous SVG are discarded, so a use element only finds ids
            // defined in this document.
            defsObjects = new Dictionary<string, Action<Dictionary<string, string>>>();
            // Second pass: drawable elements become closures, and elements nested in groups
            // receive the groups' inherited attributes through argStack.
            ReadXml(svg,
                argStack,
                (reader, element, args, isEmpty) =>
                {
                    switch (element)
                    {
                        case "defs":
                            // From here until the closing defs tag, AddAction stores elements that
                            // have an id in defsObjects instead of queuing them for drawing.
                            mode = PresenterMode.Defs;
                            break;

                        case "mask":
                            maskParentMode = mode;
                            // AddAction's switch has no case for Ignore, so shapes inside a mask
                            // add no action.
                            mode = PresenterMode.Ignore;
                            break;

                        case "rect":
                            // Each Draw method reads its geometry and style from args now and
                            // hands AddAction a closure that draws them later.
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
                            {
                                // Only a text node directly after the opening tag is used; the
                                // handler moves the reader onto it, and the main loop's next Read
                                // continues after it. Whitespace-only content is skipped by the
                                // reader settings, which leaves the text empty.
                                if (!isEmpty && reader.Read() && reader.NodeType == XmlNodeType.Text)
                                {
                                    args[textKey] = reader.Value;
                                }
                                DrawSvgText(args);
                                break;
                            }


                        case "use":
                            // Replays a definition captured earlier in this pass; see DrawUse.
                            DrawUse(args);
                            break;

                        case "g":
                            // A self-closing group produces no EndElement, so pushing it would
                            // leave an extra frame and make a later pop pair with the wrong group;
                            // such a group is skipped entirely.
                            if (!isEmpty)
                            {
                                // The group's transform and opacity are parsed once here, unlike
                                // those of single elements, which DrawTransformWrapper parses on
                                // each replay. A group with neither still adds an identity
                                // transform and an opacity of 1.
                                var transform = GetTransform(args);
                                var opacity = GetOpacity(args);

                                // Queued before any child action, so on replay the children draw
                                // inside this transform and opacity layer.
                                actionList.Add((innerContext) =>
                                {
                                    innerContext.StartTransform(transform);
                                    innerContext.StartOpacityLayer(opacity, null);
                                });

                                // The group's transform and opacity are already applied by the
                                // action above. They and the style are removed before the
                                // arguments are inherited, so that DrawTransformWrapper or
                                // StyleCorrect does not apply them a second time to every child.
                                if (args.ContainsKey("transform"))
                                    args.Remove("transform");
                                if (args.ContainsKey("opacity"))
                                    args.Remove("opacity");
                                if (args.ContainsKey("style"))
                                    args.Remove("style");

                                // Pushed with its style already expanded into separate keys by
                                // StyleCorrect, so properties such as a fill in the group's style
                                // reach its children.
                                argStack.Push(args);
                            }
                            break;
                    }
                },
                (reader, element) =>
                {
                    switch (element)
                    {
                        case "defs":
                            // Leaving defs returns to normal drawing; the previous mode is not
                            // saved, so a defs element always ends in Normal.
                            mode = PresenterMode.Normal;
                            break;

                        case "mask":
                            // Restores the mode saved when the mask began.
                            mode = maskParentMode;
                            break;


                        case "g":
                            // The layers close in the reverse order of opening: opacity first,
                            // then transform.
                            actionList.Add((innerContext) =>
                            {
                                innerContext.EndOpacityLayer();
                                innerContext.EndTransform();
                            });

                            // Matches the push made for this group's start tag; the pair stays
                            // balanced because self-closing groups were never pushed.
                            argStack.Pop();
                            break;
                    }
                });

            // Recorded only after both passes finished without throwing, which makes this markup a
            // cache hit next time.
            lastSvg = svg;
            // The freshly built actions are drawn at once on the given context.
            RunActionList(context);
        }

        /// <summary>
        /// Режим чтения
        /// </summary>
        private enum PresenterMode
        {
            /// <summary>
            /// Elements are wrapped with their own transform and opacity and appended to
            /// actionList.
            /// </summary>
            Normal,
            /// <summary>
            /// Elements with an id are kept in defsObjects for use elements; those without one are
            /// dropped.
            /// </summary>
            Defs,
            /// <summary>
            /// Set inside a mask; AddAction drops every element while it holds.
            /// </summary>
            Ignore,
        }

        /// <summary>
        /// Текущий режим чтения
        /// </summary>
        private PresenterMode mode = PresenterMode.Normal;
        /// <summary>
        /// Список чтения элементов из defs
        /// </summary>
        private Dictionary<string, Action<Dictionary<string, string>>> defsObjects = new Dictionary<string, Action<Dictionary<string, string>>>();



        /// <summary>
        /// Читает XML
        /// </summary>
        /// <param name="xml">XML-строка</param>
        /// <param name="argStack">Стек аргументов</param>
        /// <param name="elementFunc">Функция чтения элемента</param>
        /// <param name="elementEndFunc">Функция чтения конца элемента</param>
        private void ReadXml(string xml, Stack<Dictionary<string, string>> argStack, Action<XmlReader, string, Dictionary<string, string>, bool> elementFunc, Action<XmlReader, string> elementEndFunc)
        {
            // The same settings serve both passes.
            XmlReaderSettings settings = new XmlReaderSettings();
            // A DOCTYPE is skipped instead of making the reader throw, which XmlReader does under
            // the default Prohibit setting.
            settings.DtdProcessing = DtdProcessing.Ignore;
            // Whitespace-only text nodes are dropped, so the text handler's single Read reaches
            // real content.
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            // Auto lets the reader accept either a full document or a fragment without declaring
            // which in advance.
            settings.ConformanceLevel = ConformanceLevel.Auto;
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Read before the reader moves onto the attributes, because
                            // IsEmptyElement describes the element node itself.
                            bool isEmpty = reader.IsEmptyElement;
                            string element = reader.Name;

                            Dictionary<string, string> args = new Dictionary<string, string>();
                            // Stack<T> enumerates from the top, so Reverse walks from the
                            // outermost group inward and inner groups overwrite outer values for
                            // the same key: an outer fill of red and an inner fill of blue give
                            // blue.
                            foreach (var dict in argStack.Reverse())
                            {
                                foreach (var pair in dict)
                                {
                                    args[pair.Key] = pair.Value;
                                }
                            }

                            // Attribute names are lowercased and override inherited values; names
                            // that differ only in case collapse into one key, the last one read
                            // winning.
                            if (reader.MoveToFirstAttribute())
                                do
                                {
                                    args[reader.Name.ToLower()] = reader.Value;
                                }
                                while (reader.MoveToNextAttribute());



                            //Корректировка стиля
                            StyleCorrect(args);

                            // StyleCorrect has already run, so declarations inside style override
                            // plain attributes of the same name. The reader is passed on still
                            // positioned on the last attribute, and the text handler reads forward
                            // from there.
                            elementFunc(reader, element, args, isEmpty);

                            break;

                        // Only non-empty elements reach this case; a self-closing tag never
                        // triggers the end handler.
                        case XmlNodeType.EndElement:
                            {
                                string endElement = reader.Name;
                                elementEndFunc(reader, endElement);
                            }
                            break;
                    }
                }
            }

            // Leaves the stack shared by both passes empty for the next ReadXml call.
            argStack.Clear();
        }

        /// <summary>
        /// Клонирует аргументы
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Клонированные аргументы</returns>
        private Dictionary<string, string> CloneArgs(Dictionary<string, string> args)
        {
            // Shallow copy; keys and values are strings, so later changes to either dictionary do
            // not affect the other.
            Dictionary<string, string> res = new Dictionary<string, string>();
            foreach (var pair in args)
            {
                res[pair.Key] = pair.Value;
            }
            return res;
        }


        private FillPattern defaultFill;
        private FillPattern defaultStroke;
        private LinePattern defaultStrokePattern;
        private double defaultStrokeWidth;

        private string defaultFontFamily;
        private double defaultFontSize;
        private bool defaultIsBold;
        private bool defaultIsItalic;

        #region ValuesParsing
        /// <summary>
        /// Преобразовывает строку в double
        /// </summary>
        /// <param name="s">Строка</param>
        /// <returns>Значение</returns>
        private double DoubleParse(string s)
        {
            // Accepts an optional trailing % and an optional two-letter unit; the number is
            // converted to pixels from that unit, or from MeasureUnit.DefaultUnit when none is
            // given.
            bool isPercentage = false;
            if (s.EndsWith("%"))
            {
                isPercentage = true;
                s = s.Substring(0, s.Length - 1);
            }

            MeasureUnit inputUnit = MeasureUnit.DefaultUnit;
            // A unit is looked up only when at least one character precedes two final letters, so
            // "5pt" qualifies but "pt" does not; when ByShortName gives null the text is kept as
            // it is.
            if (s.Length > 2 && char.IsLetter(s[s.Length - 1]) && char.IsLetter(s[s.Length - 2]))
            {
                var explicitUnit = MeasureUnit.ByShortName(s.Substring(s.Length - 2, 2));
                if (explicitUnit != null)
                {
                    inputUnit = explicitUnit;
                    s = s.Substring(0, s.Length - 2).Trim();
                }
            }


            // CultureInfo("") is the invariant culture; text that does not parse leaves res at 0,
            // so bad input yields 0 instead of throwing.
            double.TryParse(s, NumberStyles.Any, new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, out var res);
            // A percentage comes back as a fraction of the converted number: "50%" gives 0.01
            // times the value converted from 50.
            return MeasureUnit.ConvertTo(inputUnit, MeasureUnit.Pixel, res) * (isPercentage ? 0.01 : 1);
        }
        /// <summary>
        /// Преобразовывает строку в процентное значение (конвертирует ед. измерения)
        /// </summary>
        /// <param name="s">Строка</param>
        /// <returns>Значение</returns>
        private double DoubleProcentParse(string s)
        {
            // Removes a trailing % before DoubleParse sees it, so "50%" is parsed like "50",
            // without the 0.01 scaling.
            if (s.EndsWith("%"))
            {
                s = s.Substring(0, s.Length - 1);
            }
            return DoubleParse(s);
        }
        /// <summary>
        /// Преобразовывает строку в целочисленное значение
        /// </summary>
        /// <param name="s">Строка</param>
        /// <returns>Значение</returns>
        private int IntParse(string s)
        {
            int res;
            // Parses with the current culture; a failure leaves res at 0, which is what arc flags
            // that do not parse become.
            int.TryParse(s, out res);
            return res;
        }
        /// <summary>
        /// Определяет FillPattern по SVG-строке
        /// </summary>
        /// <param name="s">SVG-строка</param>
        /// <param name="opacity">Прозрачность</param>
        /// <returns>FillPattern</returns>
        private FillPattern FillParse(string s, double opacity)
        {
            // Only a reference of the exact form url(#id) that names a collected gradient returns
            // that gradient; the opacity argument is not applied to gradients.
            if (s.StartsWith("url(#") && s.EndsWith(")"))
            {
                // Skips the five characters of "url(#" and the closing ")": for "url(#g1)", of
                // length 8, Substring(5, 2) gives "g1".
                string key = s.Substring(5, s.Length - 6);

                if (fillPatterns.ContainsKey(key))
                {
                    return fillPatterns[key];
                }
            }

            // Anything else, including a url(...) naming an unknown id, is handed to ColorParse as
            // a colour.
            var color = ColorParse(s);
            // The colour's alpha is scaled by the opacity and rounded: alpha 255 with opacity 0.5
            // gives 127.5, which the default to-even rounding of Math.Round turns into 128.
            return new SolidFill(Color.FromArgb((byte)Math.Round(color.A * opacity), color.R, color.G, color.B));
        }
        /// <summary>
        /// Определяет цвет по SVG-строке
        /// </summary>
        /// <param name="s">SVG-строка</param>
        /// <returns>Цвет</returns>
        private Color ColorParse(string s)
        {
            // "none" in any letter case yields fully transparent black, so an element with fill or
            // stroke "none" paints nothing visible with it.
            if (s.ToLower() != "none")
            {
                return ColorUtilities.GetColorFromName(s);
            }
            return Color.FromArgb(0, 0, 0, 0);
        }

        /// <summary>
        /// Разбивает инструкцию на лексемы
        /// </summary>
        /// <param name="expression">Инструкция</param>
        /// <param name="toLower">Приводить ли все символы к нижнему регистру</param>
        /// <param name="isIndependentSymbol">Является ли символ независимым</param>
        /// <param name="isInvalidSymbolPair">Является ли пара символов недопустимой</param>
        /// <returns>Массив лексем</returns>
        private string[] ExpressionParse(string expression, bool toLower = true, Func<char, bool>? isIndependentSymbol = null, Func<char, char, bool>? isInvalidSymbolPair = null)
        {
            // Splits a string into tokens: runs of letters, digits, '.', '-' and '+' form one
            // token, spaces separate tokens, and every other character is a token by itself.
            if (string.IsNullOrEmpty(expression))
                return new string[0];

            // Without callbacks no character ends a run early, so "scale(2)" splits only at its
            // brackets.
            if (isIndependentSymbol == null)
                isIndependentSymbol = (a) => false;
            if (isInvalidSymbolPair == null)
                isInvalidSymbolPair = (a, b) => false;

            // Lowercasing lets GetTransform match "skewX" as "skewx"; GetPath turns it off because
            // path commands differ only by case.
            if (toLower)
                expression = expression.ToLower();

            var args = new List<string>();
            char[] chars = expression.ToCharArray();

            for (int i = 0; i < chars.Length;)
            {
                // Only the space character is skipped; a tab or a newline becomes a one-character
                // token of its own.
                if (chars[i] == ' ')
                {
                    i++;
                    continue;
                }

                // An independent symbol, such as a path command letter, never starts a run and is
                // emitted alone by the else branch.
                if (IsLexemSymbol(chars[i]) && !isIndependentSymbol(chars[i]))
                {
                    string cur = "";
                    char lastSymb = '\0';
                    // The pair check lets a caller split one run in two: under GetPath's rule
                    // "10-20" becomes "10" and "-20", because a digit is followed by '-', while
                    // "1e-5" stays whole, since 'e' is not a digit.
                    while (i < chars.Length && IsLexemSymbol(chars[i]) && !isIndependentSymbol(chars[i]) && !isInvalidSymbolPair(lastSymb, chars[i]))
                    {
                        cur += lastSymb = chars[i++];
                    }

                    args.Add(cur);
                }
                else
                {
                    // Commas, brackets and other separators become single tokens, which callers
                    // skip or match explicitly.
                    args.Add(chars[i++].ToString());
                }
            }
            return args.ToArray();
        }
        /// <summary>
        /// Определяет, входит ли символ в число
        /// </summary>
        /// <param name="c">Символ</param>
        /// <returns>True - входит, False - не входит</returns>
        private static bool IsLexemSymbol(char c)
        {
            // Letters count as part of a run, so function names and units stay in one token with
            // their digits: "2px" is a single token.
            if ('a' <= c && c <= 'z' || 'A' <= c && c <= 'Z' || '0' <= c && c <= '9' || c == '.' || c == '-' || c == '+')
                return true;
            return false;
        }


        //-----------------------
        /// <summary>
        /// Возвращает Vector2D в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="xName">Имя X в аргументах</param>
        /// <param name="yName">Имя Y в аргументах</param>
        /// <returns>Vector2D</returns>
        private Vector2D GetVector2D(Dictionary<string, string> args, string xName, string yName)
        {
            // A missing coordinate keeps the component from Vector2D.Empty.
            Vector2D point = Vector2D.Empty;
            if (args.ContainsKey(xName))
                point.X = DoubleParse(args[xName]);
            if (args.ContainsKey(yName))
                point.Y = DoubleParse(args[yName]);
            return point;
        }
        /// <summary>
        /// Возвращает double в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="name">Имя double в аргументах</param>
        /// <param name="defaultValue">Значение по умолчанию, если не найдено в словаре</param>
        /// <returns>double</returns>
        private double GetDouble(Dictionary<string, string> args, string name, double defaultValue = 0)
        {
            // A missing attribute yields defaultValue, 0 unless given, without calling
            // DoubleParse.
            if (args.ContainsKey(name))
                return DoubleParse(args[name]);
            return defaultValue;
        }
        /// <summary>
        /// Возвращает средний радиус угла
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="xName">Имя X в аргументах</param>
        /// <param name="yName">Имя Y в аргументах</param>
        /// <returns>Средний радиус угла</returns>
        private double GetAvrCornerRadius(Dictionary<string, string> args, string xName, string yName)
        {
            // Reads rx and ry directly; when both exist their mean is used, so parsed values rx=4
            // and ry=8 give a corner radius of 6, and otherwise whichever one exists is used.
            if (args.ContainsKey("rx") && args.ContainsKey("ry"))
                return (DoubleParse(args["rx"]) + DoubleParse(args["ry"])) / 2;
            if (args.ContainsKey("rx"))
                return DoubleParse(args["rx"]);
            if (args.ContainsKey("ry"))
                return DoubleParse(args["ry"]);
            return 0;
        }
        /// <summary>
        /// Возвращает FillPattern в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>FillPattern</returns>
        private FillPattern GetFill(Dictionary<string, string> args)
        {
            // fill-opacity only affects solid colours, since FillParse returns gradients
            // unchanged.
            if (args.ContainsKey("fill"))
            {
                return FillParse(args["fill"], args.ContainsKey("fill-opacity") ? DoubleParse(args["fill-opacity"]) : 1);
            }
            // Without a fill the presenter's DefaultFill is used, which the constructor sets to
            // white.
            return DefaultFill;
        }
        /// <summary>
        /// Возвращает цвет в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="name">Имя цвета в аргументах</param>
        /// <returns>Цвет</returns>
        private Color GetColor(Dictionary<string, string> args, string name)
        {
            // Used for gradient stops; a missing colour is black.
            if (args.ContainsKey(name))
            {
                return ColorParse(args[name]);
            }
            return Color.Black;
        }
        /// <summary>
        /// Возвращает точку выравнивание текста в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Точка выравнивания текста</returns>
        private double GetTextAnchor(Dictionary<string, string> args)
        {
            // Maps text-anchor to a horizontal fraction: start gives 0, middle 0.5, end 1; a
            // missing or unknown value gives 0.
            double anchor = 0;
            if (args.ContainsKey("text-anchor"))
            {
                switch (args["text-anchor"])
                {
                    case "start":
                        anchor = 0;
                        break;

                    case "middle":
                        anchor = 0.5;
                        break;

                    case "end":
                        anchor = 1;
                        break;
                }
            }
            return anchor;
        }
        /// <summary>
        /// Возвращает Pen в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Pen</returns>
        private Pen GetPen(Dictionary<string, string> args)
        {
            // The line pattern always comes from DefaultStrokePattern; only the stroke colour, its
            // opacity and the width can change per element.
            FillPattern stroke = DefaultStroke;
            LinePattern strokePattern = DefaultStrokePattern;
            double strokeWidth = DefaultStrokeWidth;

            if (args.ContainsKey("stroke"))
            {
                stroke = FillParse(args["stroke"], args.ContainsKey("stroke-opacity") ? DoubleParse(args["stroke-opacity"]) : 1);
            }
            if (args.ContainsKey("stroke-width"))
            {
                strokeWidth = DoubleParse(args["stroke-width"]);
            }

            // Caps and joins are always round.
            return new Pen(stroke, strokeWidth, strokePattern, 0, StrokeCap.Round, StrokeJoin.Round);
        }
        /// <summary>
        /// Возвращает Font в зависимости от аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Font</returns>
        private Font GetFont(Dictionary<string, string> args)
        {
            // Each font property starts at the presenter's default and is replaced only when the
            // element, its style or an enclosing group supplies it.
            string family = DefaultFontFamily;
            double size = DefaultFontSize;
            bool bold = DefaultIsBold;
            bool italic = DefaultIsItalic;

            if(args.ContainsKey("font-family"))
            {
                family = args["font-family"];
            }
            if(args.ContainsKey("font-size"))
            {
                size = DoubleParse(args["font-size"]);
            }
            // Only the exact value "bold" switches boldness on; numeric weights or "normal" leave
            // the default, so no attribute can turn a bold default off.
            if(args.ContainsKey("font-weight") && args["font-weight"] == "bold")
            {
                bold = true;
            }
            // Likewise only the exact value "italic" turns slanting on.
            if(args.ContainsKey("font-style") && args["font-style"] == "italic")
            {
                italic = true;
            }
            return new Font(family, size, bold, italic, false, false);
        }

        /// <summary>
        /// Корректирует аргументы в словаре с учётом параметра style
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void StyleCorrect(Dictionary<string, string> args)
        {
            // Each ';'-separated declaration of the form name:value is copied into args under the
            // lowercased, trimmed name, overwriting an attribute of that name: style="fill:red;
            // stroke-width:2" sets fill to "red" and stroke-width to "2".
            if (args.ContainsKey("style"))
            {
                foreach (var style in args["style"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var splitStyle = style.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    // A declaration that does not split into exactly two parts on ':' is dropped,
                    // for instance one whose value itself contains a colon.
                    if (splitStyle.Length == 2)
                        args[splitStyle[0].ToLower().Trim()] = splitStyle[1].Trim();
                }
            }
        }

        /// <summary>
        /// Возвращает список точек из аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="name">Имя в аргументах</param>
        /// <returns>Список точек</returns>
        private List<Vector2D> GetPoints(Dictionary<string, string> args, string name)
        {
            // Reads x, y pairs from a points attribute, allowing an optional comma after each
            // number.
            if (args.ContainsKey(name))
            {
                List<Vector2D> points = new List<Vector2D>();

                // With the default lowercasing tokenizer "0,0 10,5" becomes "0", ",", "0", "10",
                // ",", "5", which yields the points (0,0) and (10,5).
                var split = ExpressionParse(args[name]);
                int pointer = 0;
                while (pointer < split.Length)
                {
                    double x = DoubleParse(split[pointer++]);
                    if (pointer < split.Length && split[pointer] == ",") pointer++;
                    // An odd final number has no partner and is dropped.
                    if (pointer >= split.Length) break;
                    double y = DoubleParse(split[pointer++]);
                    if (pointer < split.Length && split[pointer] == ",") pointer++;
                    points.Add(new Vector2D(x, y));
                }
                return points;
            }
            return new List<Vector2D>();
        }
        /// <summary>
        /// Возвращает DrawingGeometry из аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="name">Имя в аргументах</param>
        /// <returns>DrawingGeometry</returns>
        private DrawingGeometry GetPath(Dictionary<string, string> args, string name)
        {
            //Стандарт http://www.w3.org/TR/SVG/paths.html

            DrawingGeometryGroup drawingGeometry = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            // Sub-paths are gathered into a group that fills with the EvenOdd rule; this first
            // sub-path starts open and filled.
            DrawingPathGeometry drawingPathGeometry = new DrawingPathGeometry()
            {
                IsClosed = false,
                IsFilled = true
            };

            // Only the exact value "none" switches filling off, and only for the sub-path created
            // above.
            if (args.ContainsKey("fill"))
            {
                if (args["fill"] == "none")
                {
                    drawingPathGeometry.IsFilled = false;
                }
            }

            if (args.ContainsKey(name))
            {
                // Case is kept because it marks absolute versus relative commands; command letters
                // always form tokens of their own, and a '-' after a digit starts a new number:
                // "M10-5L20,0" becomes "M", "10", "-5", "L", "20", ",", "0".
                var split = ExpressionParse(args[name], false, 
                    (c) => "mlhvcsqtaz".IndexOf(char.ToLower(c)) != -1,
                    (a, b) => '0' <= a && a <= '9' && b == '-');

                // pointer is the next unread token; lastAction records where the previous
                // iteration started, so the loop can tell when nothing was consumed.
                int pointer = 0;
                int lastAction = -1;


                //Переменные
                Vector2D vectorCoord = Vector2D.Empty;
                // The current point and the last control point, both absolute; the control point
                // is what S and T commands reflect.
                Vector2D vectorDoubleStartPoint = Vector2D.Empty;

                // Starts empty, so numbers before the first command match no case and are skipped.
                string lastCommand = "";
                while (pointer < split.Length)
                {
                    // If the previous iteration consumed nothing, as when a repeated command lacks
                    // numbers or a token matches no command, one token is skipped so the loop
                    // always progresses.
                    if (pointer == lastAction)
                        pointer++;
                    if (pointer == split.Length)
                        break;
                    lastAction = pointer;

                    //Определяем команду
                    string action = split[pointer];
                    // A token that is not a command letter repeats the previous command, so "L 1 2
                    // 3 4" draws two lines; only an actual command letter is consumed here.
                    if ("mlhvcsqtaz".IndexOf(action.ToLower()) == -1)
                    {
                        action = lastCommand;
                    }
                    else
                    {
                        pointer++;
                    }

                    //Определяем, абсолютная ли команда
                    string checkA = action.ToLower();


                    // A lowercase action, equal to checkA, is relative and is offset by the
                    // current point.
                    switch (action)
                    {
                        case "M":
                        case "m":
                            {
                                // Needs at least two more tokens for the coordinates; otherwise
                                // nothing more is consumed and the loop moves on.
                                if (pointer + 1 >= split.Length) break;

                                // True only when this moveto is the very first token of the data;
                                // its coordinates are then taken as absolute even for a lowercase
                                // m, and no empty sub-path is stored before it.
                                bool isFirst = (pointer == 1);

                                //Значения
                                double x = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                                double y = DoubleParse(split[pointer++]);


                                // A later moveto adds the current sub-path to the group and starts
                                // a new one.
                                if (!isFirst)
                                {
                                    drawingGeometry.Add(drawingPathGeometry);
                                    drawingPathGeometry = new DrawingPathGeometry()
                                    {
                                        IsClosed = false,
                                        IsFilled = true
                                    };

                                    //Если команда не абс., мы модифицируем её в абс.
                                    if (action == checkA)
                                    {
                                        // A relative moveto is measured from the current point,
                                        // which after a Z is the start of the closed sub-path.
                                        x += vectorCoord.X;
                                        y += vectorCoord.Y;
                                    }
                                }

                                //Сохраняем значения
                                drawingPathGeometry.StartPoint = vectorCoord = new Vector2D(x, y);
                                // Further coordinate pairs after a moveto are implicit linetos.
                                action = action == checkA ? "l" : "L";
                            }
                            break;
                        case "Z":
                        case "z":
                            // Closes the current sub-path and moves the current point back to its
                            // start, so a following relative command is measured from there.
                            drawingPathGeometry.IsClosed = true;
                            vectorCoord = drawingPathGeometry.StartPoint;
                            break;

                        case "L":
                        case "l":
                            {
                                // Needs two tokens; a leading comma is tolerated because a
                                // repeated lineto can begin on the previous pair's trailing comma.
                                // With parsed values, "l 5 -3" from (10,10) moves to (15,7).
                                if (pointer + 1 >= split.Length) break;

                                //Значения
                                if (split[pointer] == ",")
                                    pointer++;
                                double x = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",")
                                    pointer++;
                                double y = DoubleParse(split[pointer++]);

                                //Модификаторы для команд
                                vectorCoord = action == "l" ? vectorCoord + new Vector2D(x, y) : new Vector2D(x, y);

                                //Функции
                                drawingPathGeometry.AddLine(vectorCoord);
                            }
                            break;

                        case "H":
                        case "h":
                            {
                                // Horizontal line: only x is read and y is kept, so "h 5" from
                                // (15,7) ends at (20,7) and "H 5" at (5,7).
                                if (pointer >= split.Length) break;

                                //Значения
                                double x = DoubleParse(split[pointer++]);
                                double y = vectorCoord.Y;

                                //Модификаторы для команд
                                if (action == checkA) x += vectorCoord.X;

                                //Функции
                                vectorCoord = new Vector2D(x, y);
                                drawingPathGeometry.AddLine(vectorCoord);

                            }
                            break;

                        case "V":
                        case "v":
                            {
                                // Vertical line, the counterpart of H: only y changes.
                                if (pointer >= split.Length) break;

                                //Значения
                                double x = vectorCoord.X;
                                double y = DoubleParse(split[pointer++]);

                                //Модификаторы для команд
                                if (action == checkA) y += vectorCoord.Y;

                                //Функции
                                vectorCoord = new Vector2D(x, y);
                                drawingPathGeometry.AddLine(vectorCoord);
                            }
                            break;

                        case "C":
                        case "S":
                        case "c":
                        case "s":
                            {
                                // With fewer than six remaining tokens for C, or four for S, the
                                // command is dropped without reading further.
                                if (pointer + 5 >= split.Length && checkA == "c"
                                    || pointer + 3 >= split.Length && checkA == "s") break;

                                //Значения
                                double x = vectorCoord.X, y = vectorCoord.Y;
                                // For C the first control point is read from the data; for S it is
                                // derived below.
                                if (checkA == "c")
                                {
                                    x = DoubleParse(split[pointer++]);
                                    if (split[pointer] == ",") pointer++;
                                    y = DoubleParse(split[pointer++]);
                                    if (split[pointer] == ",") pointer++;
                                }
                                else if (lastCommand.ToLower() == "c" || lastCommand.ToLower() == "s")
                                {
                                    // S reflects the previous curve's second control point through
                                    // the current point: a curve ending at (10,0) with second
                                    // control (8,-2) gives (12,2). After any other command the
                                    // current point itself is used.
                                    x = vectorCoord.X + (vectorCoord.X - vectorDoubleStartPoint.X);
                                    y = vectorCoord.Y + (vectorCoord.Y - vectorDoubleStartPoint.Y);
                                }

                                double adx = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                double ady = DoubleParse(split[pointer++]);

                                if (split[pointer] == ",") pointer++;
                                double ex = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                double ey = DoubleParse(split[pointer++]);

                                Vector2D dv = new Vector2D(x, y);
                                Vector2D adv = new Vector2D(adx, ady);
                                Vector2D ev = new Vector2D(ex, ey);

                                //Модификаторы для команд
                                if (action == checkA)
                                {
                                    // The reflected S control point is already absolute, so only
                                    // the first control point read for C is offset.
                                    if (checkA != "s")
                                        dv += vectorCoord;
                                    adv += vectorCoord;
                                    ev += vectorCoord;
                                }

                                //Функции
                                drawingPathGeometry.AddCubicBezier(dv, adv, ev);
                                vectorCoord = ev;
                                // Saved in absolute form for the next S to reflect.
                                vectorDoubleStartPoint = adv;
                            }
                            break;

                        case "Q":
                        case "T":
                        case "q":
                        case "t":
                            {
                                // With fewer than four remaining tokens for Q, or two for T, the
                                // command is dropped without reading further.
                                if (pointer + 3 >= split.Length && checkA == "q"
                                    || pointer + 1 >= split.Length && checkA == "t") break;

                                //Значения
                                double x = vectorCoord.X, y = vectorCoord.Y;
                                if (checkA == "q")
                                {
                                    x = DoubleParse(split[pointer++]);
                                    if (split[pointer] == ",") pointer++;
                                    y = DoubleParse(split[pointer++]);
                                    if (split[pointer] == ",") pointer++;
                                }
                                else if (lastCommand.ToLower() == "q" || lastCommand.ToLower() == "t")
                                {
                                    // T reflects the previous quadratic control point: after a Q
                                    // with control (5,5) ending at (10,0), the new control point
                                    // is (15,-5); after any other command the current point is
                                    // used.
                                    x = vectorCoord.X + (vectorCoord.X - vectorDoubleStartPoint.X);
                                    y = vectorCoord.Y + (vectorCoord.Y - vectorDoubleStartPoint.Y);
                                }

                                //Значения
                                double ex = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                double ey = DoubleParse(split[pointer++]);

                                Vector2D dv = new Vector2D(x, y);
                                Vector2D ev = new Vector2D(ex, ey);

                                //Модификаторы для команд
                                if (action == checkA)
                                {
                                    // As with S, the reflected T control point is already absolute
                                    // and is not offset.
                                    if (checkA != "t")
                                        dv += vectorCoord;
                                    ev += vectorCoord;
                                }

                                //Функции
                                drawingPathGeometry.AddQuadraticBezier(dv, ev);
                                vectorCoord = ev;
                                // Storing the control point, even a reflected one, lets a chain of
                                // T commands keep reflecting.
                                vectorDoubleStartPoint = dv;
                            }
                            break;

                        case "A":
                        case "a":
                            {
                                // An arc with fewer than seven numbers left is dropped.
                                if (split.Skip(pointer).Count(t => t != ",") < 7) break;

                                //Значения
                                double rx = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                double ry = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;

                                double angle = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;

                                // The flags are parsed as integers; a token that does not parse
                                // becomes 0.
                                int largeArcFlag = IntParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                int sweepFlag = IntParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;


                                double x = DoubleParse(split[pointer++]);
                                if (split[pointer] == ",") pointer++;
                                double y = DoubleParse(split[pointer++]);

                                Vector2D radius = new Vector2D(rx, ry);
                                Vector2D ev = new Vector2D(x, y);

                                //Модификаторы для команд
                                if (action == checkA)
                                {
                                    // Only the endpoint is offset for a relative arc; radii, angle
                                    // and flags reach AddArc as read.
                                    ev += vectorCoord;
                                }


                                //Функции

                                drawingPathGeometry.AddArc(radius, angle, largeArcFlag, sweepFlag, ev);
                                // The arc's endpoint becomes the current point; the saved control
                                // point is left as it was.
                                vectorCoord = ev;
                            }
                            break;
                    }

                    // Remembered for implicit repetition and for S and T reflection; after a
                    // moveto this holds l or L.
                    lastCommand = action;
                }
            }
            // The last sub-path is always added, so a path without data still yields a group
            // holding one empty sub-path.
            drawingGeometry.SubGeometrys.Add(drawingPathGeometry);

            return drawingGeometry;
        }
        /// <summary>
        /// Возвращает прозрачность из аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Прозрачность</returns>
        private double GetOpacity(Dictionary<string, string> args)
        {
            // A missing opacity means fully opaque.
            if (args.ContainsKey("opacity"))
            {
                return DoubleParse(args["opacity"]);
            }
            return 1;
        }
        /// <summary>
        /// Возвращает трансформацию из аргументов
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <returns>Трансформация</returns>
        private AffineTransform GetTransform(Dictionary<string, string> args)
        {
            // Starts from the identity, which is returned unchanged when there is no transform
            // attribute or nothing in it parses.
            AffineTransform current = AffineTransform.CreateIdentity();

            if (args.ContainsKey("transform"))
            {
                // Lowercased tokens: "skewX(30)" becomes "skewx", "(", "30", ")".
                var split = ExpressionParse(args["transform"]);
                double[]? data = null;

                int pointer = 0;
                int lastAction = -1;

                while (pointer < split.Length)
                {
                    // A token that starts no recognised function, or a function whose arguments
                    // fail to match, is passed over one token at a time by this guard.
                    if (pointer == lastAction)
                        pointer++;
                    if (pointer == split.Length)
                        break;
                    lastAction = pointer;


                    switch (split[pointer])
                    {
                        case "translate":
                            // The shorter form is tried first: for "translate(10,20)" the
                            // one-argument attempt fails because "20" sits where ")" should be,
                            // and the two-argument attempt returns 10, 20 and the resume index 6.
                            if ((data = FormatExpressionFunction(split, pointer, 1)) != null)
                            {
                                // A single translate argument moves along x only; each function's
                                // matrix is multiplied on the left of the product built so far.
                                current = AffineTransform.CreateTranslateTransform(new Vector2D(data[0], 0)) * current;
                                // The last array entry is the index just past ")", rounded and
                                // cast back to int, where parsing resumes.
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            else if ((data = FormatExpressionFunction(split, pointer, 2)) != null)
                            {
                                double dx = data[0];
                                double dy = data[1];

                                current = AffineTransform.CreateTranslateTransform(new Vector2D(dx, dy)) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            break;

                        case "rotate":
                            if ((data = FormatExpressionFunction(split, pointer, 1)) != null)
                            {
                                // rotate with one argument turns about the origin; degrees are
                                // converted to radians.
                                current = AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(data[0])) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            else if ((data = FormatExpressionFunction(split, pointer, 3)) != null)
                            {
                                double angle = data[0];
                                double centerX = data[1];
                                double centerY = data[2];

                                // rotate with three arguments turns about the given centre point.
                                current = AffineTransform.CreateRotateTransform(new Vector2D(centerX, centerY), GeometryUtilities.ConvertToRadians(angle)) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            break;

                        case "scale":
                            if ((data = FormatExpressionFunction(split, pointer, 1)) != null)
                            {
                                double k = data[0];
                                // A single scale factor applies to both axes.
                                current = AffineTransform.CreateScaleTransform(new Vector2D(k, k)) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            else if ((data = FormatExpressionFunction(split, pointer, 2)) != null)
                            {
                                double kx = data[0];
                                double ky = data[1];

                                current = AffineTransform.CreateScaleTransform(new Vector2D(kx, ky)) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            break;

                        case "skewx":
                            if ((data = FormatExpressionFunction(split, pointer, 1)) != null)
                            {
                                double ang = GeometryUtilities.ConvertToRadians(data[0]);
                                // The factor is the tangent of the angle, except that a cosine at
                                // or below 1e-9, as at 90 degrees, gives 0 instead of a huge
                                // value.
                                double k = Math.Cos(ang) <= 1e-9 ? 0 : Math.Tan(ang);

                                current = new AffineTransform(1, k, 0, 0, 1, 0) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            break;

                        case "skewy":
                            if ((data = FormatExpressionFunction(split, pointer, 1)) != null)
                            {
                                double ang = GeometryUtilities.ConvertToRadians(data[0]);
                                double k = Math.Cos(ang) <= 1e-9 ? 0 : Math.Tan(ang);

                                current = new AffineTransform(1, 0, 0, k, 1, 0) * current;
                                pointer = (int)Math.Round(data.Last());
                                continue;
                            }
                            break;

                        case "matrix":
                            if ((data = FormatExpressionFunction(split, pointer, 6)) != null)
                            {
                                double a = data[0];
                                double b = data[1];
                                double c = data[2];
                                double d = data[3];
                                double e = data[4];
                                double f = data[5];

                                // SVG's matrix(a,b,c,d,e,f) is passed as a, c, e, b, d, f, the
                                // same row-by-row layout the skew matrices above use.
                                current = new AffineTransform(a, c, e, b, d, f) * current;

                                // There is no continue here, but pointer has moved, so the guard
                                // at the top of the loop does not skip a token.
                                pointer = (int)Math.Round(data.Last());
                            }
                            break;
                    }
                }
            }


            return current;
        }
        /// <summary>
        /// Определяет функцию по функции
        /// </summary>
        /// <param name="split">Лексемы</param>
        /// <param name="pointer">Указатель на начало</param>
        /// <param name="argCount">Количество аргументов у функции</param>
        /// <returns>Если функции нет, то содержит null. Иначе: [главный параметр, второстепенные параметры..., указатель на конец функции]</returns>
        private double[]? FormatExpressionFunction(string[] split, int pointer, int argCount)
        {
            // One slot per argument plus a final slot for the resume index.
            double[] arr = new double[argCount + 1];

            pointer++;
            // pointer arrives on the function name, which must be followed directly by "(".
            if (pointer >= split.Length || split[pointer] != "(")
                return null;

            pointer++;

            for (int i = 0; i < argCount; i++)
            {
                if (pointer >= split.Length)
                    return null;
                // Each argument goes through DoubleParse, so a non-numeric token becomes 0 rather
                // than failing the match.
                arr[i] = DoubleParse(split[pointer]);
                pointer++;
                // A closing bracket must still follow, so running out of tokens here fails the
                // match.
                if (pointer >= split.Length)
                    return null;
                // Commas between arguments are optional; spaces never appear as tokens.
                if (split[pointer] == ",")
                    pointer++;
            }

            // Too few or too many arguments leave something other than ")" here, which is how
            // GetTransform tells the forms apart.
            if (pointer >= split.Length || split[pointer] != ")")
                return null;
            pointer++;

            // Index just past ")", stored as a double alongside the arguments.
            arr[argCount] = pointer;


            return arr;
        }
        #endregion

        #region Interpretation

        /// <summary>
        /// Runs an element's drawing call inside its own transform and opacity; both are parsed
        /// again from args on every replay and closed in reverse order of opening.
        /// </summary>
        private void DrawTransformWrapper(Action<IDrawingContext> action, IDrawingContext context, Dictionary<string, string> args)
        {
            bool transformIn = false;
            if (args.ContainsKey("transform"))
            {
                transformIn = true;
                context.StartTransform(GetTransform(args));
            }

            bool opacityIn = false;
            if (args.ContainsKey("opacity"))
            {
                opacityIn = true;
                context.StartOpacityLayer(GetOpacity(args), null);
            }


            action(context);


            if (opacityIn)
                context.EndOpacityLayer();


            if (transformIn)
                context.EndTransform();
        }
        /// <summary>
        /// Сохраняет функцию
        /// </summary>
        /// <param name="owner">Владелец функции</param>
        /// <param name="action">Действие</param>
        /// <param name="args">Аргументы</param>
        private void AddAction(Action<Dictionary<string, string>>? owner, Action<IDrawingContext> action, Dictionary<string, string> args)
        {
            // Copied so that the stored closures hold their own dictionary, independent of any
            // later change to the caller's one.
            var innerArgs = CloneArgs(args);
            switch (mode)
            {
                // Normal drawing: the element is appended in document order, wrapped so that its
                // transform and opacity apply on replay.
                case PresenterMode.Normal:
                    actionList.Add((context) => DrawTransformWrapper(action, context, innerArgs));
                    break;

                case PresenterMode.Defs:
                    // Inside defs only elements with an id are kept and nothing is queued for
                    // drawing; an element without an id is dropped.
                    if (args.ContainsKey("id"))
                    {
                        // Definitions are keyed with a leading "#", so they match an xlink:href
                        // value such as "#a" directly.
                        // Several elements under one id, such as the children of a group that
                        // inherit its id, are all drawn in document order.
                        string defKey = "#" + args["id"];
                        // An earlier definition under the same key is captured so the new closure
                        // can call it first, which builds a chain in document order.
                        defsObjects.TryGetValue(defKey, out var previousDef);
                        defsObjects[defKey] = (outerArgs) =>
                        {
                            // The earlier definition merges its own values into the dictionary it
                            // receives, so it gets a copy; otherwise its values would block this
                            // definition's.
                            if (previousDef != null)
                                previousDef(CloneArgs(outerArgs));
                            foreach (var pair in innerArgs)
                            {
                                // Values from the use element win and the definition only fills in
                                // keys the use lacks, so an x on the use replaces the definition's
                                // x.
                                if (!outerArgs.ContainsKey(pair.Key))
                                    outerArgs[pair.Key] = pair.Value;
                            }
                            // Calls the element's Draw method again with the merged arguments, in
                            // whatever mode is current when the use is read; in Normal mode that
                            // appends a new action.
                            if (owner != null)
                                owner(outerArgs);
                        };
                    }
                    break;
            }
        }

        /// <summary>
        /// Рисует SVG rect
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgRect(Dictionary<string, string> args)
        {
            // A missing x, y, width or height keeps its Vector2D.Empty component.
            Vector2D location = GetVector2D(args, "x", "y");
            Vector2D size = GetVector2D(args, "width", "height");

            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);
            double cornerRadius = GetAvrCornerRadius(args, "rx", "ry");

            // Passing DrawSvgRect itself lets a use element rebuild the rectangle from merged
            // arguments; the other Draw methods pass themselves the same way.
            AddAction(DrawSvgRect, (context) =>
            {
                context.DrawRectangle(location, size, cornerRadius, fill, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG circle
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgCircle(Dictionary<string, string> args)
        {
            Vector2D center = GetVector2D(args, "cx", "cy");

            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);
            // A missing r gives a radius of 0.
            double radius = GetDouble(args, "r");

            AddAction(DrawSvgCircle, (context) =>
            {
                // Converts centre and radius into a bounding box: parsed cx=50, cy=50, r=10 give
                // the corner (40,40) and the size (20,20).
                context.DrawEllipse(center - new Vector2D(radius, radius), new Vector2D(radius, radius) * 2, fill, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG ellipse
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgEllipse(Dictionary<string, string> args)
        {
            Vector2D center = GetVector2D(args, "cx", "cy");

            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);
            Vector2D radius = GetVector2D(args, "rx", "ry");

            AddAction(DrawSvgEllipse, (context) =>
            {
                // The same bounding box as a circle with separate radii: rx=20, ry=10 around
                // (50,50) give the corner (30,40) and the size (40,20).
                context.DrawEllipse(center - radius, radius * 2, fill, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG line
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgLine(Dictionary<string, string> args)
        {
            Vector2D start = GetVector2D(args, "x1", "y1");
            Vector2D end = GetVector2D(args, "x2", "y2");

            // A line has no interior, so only the pen is read.
            Pen pen = GetPen(args);

            AddAction(DrawSvgLine, (context) =>
            {
                context.DrawLine(start, end, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG polyline
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgPolyline(Dictionary<string, string> args)
        {
            // A polyline is drawn with the pen only; fill attributes are not read.
            Pen pen = GetPen(args);
            var points = GetPoints(args, "points");

            AddAction(DrawSvgPolyline, (context) =>
            {
                context.DrawPolyline(points, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG polygon
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgPolygon(Dictionary<string, string> args)
        {
            // Unlike a polyline, a polygon also takes a fill.
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            var points = GetPoints(args, "points");

            AddAction(DrawSvgPolygon, (context) =>
            {
                context.DrawPolygon(points, fill, pen);
            }, args);
        }
        /// <summary>
        /// Рисует SVG text
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgText(Dictionary<string, string> args)
        {
            // Text without a fill attribute is black rather than DefaultFill.
            FillPattern fill = args.ContainsKey("fill") ? GetFill(args) : FillPattern.Black;
            Font font = GetFont(args);

            // The position is x, y plus the offsets dx, dy; any missing one keeps its
            // Vector2D.Empty component.
            Vector2D pos = GetVector2D(args, "x", "y") + GetVector2D(args, "dx", "dy");

            double textAnchor = GetTextAnchor(args);

            AddAction(DrawSvgText, (context) =>
            {
                // Text missing from args draws an empty string; the horizontal anchor fraction
                // comes from text-anchor, and the background is transparent.
                context.DrawText(args.ContainsKey(textKey) ? args[textKey] : "" , pos, TextAlign.Left, new Vector2D(textAnchor, 0.85), font, fill, FillPattern.Transparent, null);
            }, args);
        }
        /// <summary>
        /// Рисует SVG path
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgPath(Dictionary<string, string> args)
        {
            FillPattern fill = GetFill(args);
            Pen pen = GetPen(args);

            // The geometry is built once at parse time; the fill attribute is read both here and
            // inside GetPath.
            var geometry = GetPath(args, "d");

            AddAction(DrawSvgPath, (context) =>
            {
                context.DrawGeometry(geometry, fill, pen);
            }, args);
        }
        /// <summary>
        /// Рисовать SVG image
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawSvgImage(Dictionary<string, string> args)
        {
            Vector2D location = GetVector2D(args, "x", "y");
            Vector2D size = GetVector2D(args, "width", "height");

            // Only embedded data of the three listed kinds is decoded; any other href draws
            // nothing because no action is added.
            if (args.ContainsKey("xlink:href"))
            {
                var headers = new List<string>();
                headers.Add("data:image/png;base64,");
                headers.Add("data:image/jpeg;base64,");
                headers.Add("data:image/jpg;base64,");

                string base64 = args["xlink:href"];

                foreach (var header in headers)
                {
                    if (base64.StartsWith(header))
                    {
                        base64 = base64.Substring(header.Length);

                        // Appends 'A', the base64 digit for zero bits, until the length is a
                        // multiple of four, so the length check of Convert.FromBase64String
                        // passes: 10 characters become 12.
                        while (base64.Length % 4 != 0)
                        {
                            base64 += 'A';
                        }

                        // Characters outside base64 make this throw, which ends the whole parse
                        // inside Draw's catch.
                        byte[] bytes = Convert.FromBase64String(base64);

                        ImageData image = new ImageData(bytes);


                        AddAction(DrawSvgImage, (context) =>
                        {
                            // The image is decoded once per parse, and the same ImageData is drawn
                            // on every replay.
                            context.DrawImage(image, location, size, PictureScaleMode.Uniform);
                        }, args);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Рисует SVG use
        /// </summary>
        /// <param name="args">Аргументы</param>
        private void DrawUse(Dictionary<string, string> args)
        {
            // Only the xlink:href attribute is consulted.
            if (args.ContainsKey("xlink:href"))
            {
                string adr = args["xlink:href"];

                // The value is matched as written, including its '#', against definitions read
                // earlier in this pass; a use that comes before its definition finds nothing and
                // draws nothing.
                if (defsObjects.ContainsKey(adr))
                {
                    defsObjects[adr](args);
                }
            }
        }
        #endregion
    }
}
