namespace Belrelio.Drawing.Svg
{
    /// <summary>
    /// Style values for one SVG element. The defaults are no stroke, a black fill, full opacity, a
    /// 1-unit stroke, a miter limit of 4 and 15-unit Arial.
    /// </summary>
    public class SvgStyle
    {
        /// <summary>
        /// Начало линии
        /// </summary>
        public LineCap StartCap { get; set; } = LineCap.Empty;

        /// <summary>
        /// Конец линии
        /// </summary>
        public LineCap EndCap { get; set; } = LineCap.Empty;

        /// <summary>
        /// Общая непрозрачность
        /// </summary>
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Цвет линии
        /// </summary>
        public string Stroke { get; set; } = "none";

        /// <summary>
        /// Непрозрачность обводки
        /// </summary>
        public double StrokeOpacity { get; set; } = 1;

        /// <summary>
        /// Ширина линии
        /// </summary>
        public double StrokeWidth { get; set; } = 1;

        /// <summary>
        /// Тип линии
        /// </summary>
        public LinePattern StrokePattern { get; set; } = LinePattern.Solid;

        /// <summary>
        /// Соединения линий
        /// </summary>
        public StrokeJoin StrokeLineJoin { get; set; }

        /// <summary>
        /// Лимит скоса на соединении линий
        /// </summary>
        public double StrokeMitterLimit { get; set; } = 4;

        /// <summary>
        /// Окончание линий
        /// </summary>
        public StrokeCap StrokeLineCap { get; set; }

        /// <summary>
        /// Цвет заливки
        /// </summary>
        public string Fill { get; set; } = "#000000";

        /// <summary>
        /// Непрозрачность заливки
        /// </summary>
        public double FillOpacity { get; set; } = 1;

        /// <summary>
        /// Семейство шрифта
        /// </summary>
        public string FontFamily { get; set; } = "Arial";

        /// <summary>
        /// Размер шрифта
        /// </summary>
        public double FontSize { get; set; } = 15;


        /// <summary>
        /// Толстый шрифт
        /// </summary>
        public bool IsBold { get; set; }


        /// <summary>
        /// Курсив
        /// </summary>
        public bool IsItalic { get; set; }

        /// <summary>
        /// Выравнивание текста по горизонтали
        /// </summary>
        public TextAlign TextAnchor { get; set; }

        /// <summary>
        /// Выравнивание текста по вертикали
        /// </summary>
        public double VerticalAlign { get; set; }

        /// <summary>
        /// Copies every property into a new instance, so changes to the copy leave this style
        /// unchanged. Any property added to the class must also be added here, or clones will
        /// silently fall back to its default.
        /// </summary>
        public SvgStyle Clone()
        {
            // Strings and enums are copied by value or shared as immutable, so this copy is
            // independent of the source.
            return new SvgStyle
            {
                EndCap = EndCap,
                Fill = Fill,
                FontFamily = FontFamily,
                FontSize = FontSize,
                IsBold = IsBold,
                IsItalic = IsItalic,
                Opacity = Opacity,
                StartCap = StartCap,
                Stroke = Stroke,
                StrokeLineCap = StrokeLineCap,
                StrokeLineJoin = StrokeLineJoin,
                StrokePattern = StrokePattern,
                StrokeWidth = StrokeWidth,
                StrokeMitterLimit = StrokeMitterLimit,
                TextAnchor = TextAnchor,
                FillOpacity = FillOpacity,
                StrokeOpacity = StrokeOpacity,
                VerticalAlign = VerticalAlign
            };
        }
    }
}
