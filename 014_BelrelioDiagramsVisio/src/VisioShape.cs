using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет объект Visio.
    /// </summary>
    public class VisioShape: VisioElement, IStyleSheetAcceptable
    {
        #region Основные свойства

        /// <summary>
        /// Получает или задает геометрию объекта.
        /// </summary>
        public List<VisioGeometry> Geometries { get { return VisioGeometry.Union(this.GetSections<VisioGeometry>("Geometry")); } }

        /// <summary>
        /// Получает соединения объекта.
        /// </summary>
        public List<VisioConnection> Connections { get { return GetSections<VisioConnection>("Connection"); } }

        /// <summary>
        /// Получает связанные фигуры Visio.
        /// </summary>
        public List<VisioShape> SubShapes { get { return GetList<VisioShape>("Shapes"); } }

        #endregion

        /// <summary>
        /// Получает или задает локальное имя объекта.
        /// </summary>
        public string Name { get { return this.GetString("Name"); } }
        /// <summary>
        /// Получает или задает глобальное имя объекта.
        /// </summary>
        public string NameU { get { return this.GetString("NameU"); } }
        /// <summary>
        /// Получает или задает ID фигуры.
        /// </summary>
        public int? Id { get { return this.GetInt("ID"); } }
        /// <summary>
        /// Получает или задает ID мастер-фигуры на странице.
        /// </summary>
        public int? MasterId { get { return this.GetInt("Master"); } }
        /// <summary>
        /// Получает или задает ID мастер-фигуры на странице, чья форма и текст должны переопределять форму и текст текущей фигуры.
        /// </summary>
        public int? MasterShapeId { get { return this.GetInt("MasterShape"); } }
        /// <summary>
        /// Получает или задает тип фигуры.
        /// </summary>
        public string Type { get { return this.GetString("Type"); } }

        /// <summary>
        /// Получает или задает индекс внутренней таблицы StyleSheets Visio, даекощей цвет фигуры сплошным цветом, градиентом или графическим узором.
        /// </summary>
        public int? FillStyle { get { return this.GetInt("FillStyle"); } }
        /// <summary>
        /// Получает или задает индекс внутренней таблицы StyleSheets таблица Visio, дающей толщину контура, узор и цвет объекта.
        /// </summary>
        public int? LineStyle { get { return this.GetInt("LineStyle"); } }
        /// <summary>
        /// Получает или задает индекс таблицы Visio StyleSheets, дающей формат символов и абзацев объекта.
        /// </summary>
        public int? TextStyle { get { return this.GetInt("TextStyle"); } }
        
        /// <summary>
        /// Получает или задает определяемую пользователем координату Х для ключевой точки объекта.
        /// </summary>
        public double? PinX { get { return this.GetDouble("PinX"); } }
        /// <summary>
        /// Получает или задает определяемую пользователем координату Y для ключевой точки объекта.
        /// </summary>
        public double? PinY { get { return this.GetDouble("PinY"); } }
        /// <summary>
        /// Получает определяемую пользователем координату для ключевой точки объекта.
        /// </summary>
        public Vector2D Pin { get { return new Vector2D(this.PinX ?? 0, this.PinY ?? 0); } }

        /// <summary>
        /// Получает или задает расстояние по оси Х между ключевой точкой фигуры и локальной точкой закрепления, которая описана в ячейках LocPinX и LocPinY.
        /// </summary>
        public double? LocPinX { get { return this.GetDouble("LocPinX"); } }
        /// <summary>
        /// Получает или задает расстояние по оси Y между ключевой точкой фигуры и локальной точкой закрепления, которая определена ячейками LocPinX и LocPinY.
        /// </summary>
        public double? LocPinY { get { return this.GetDouble("LocPinY"); } }
        /// <summary>
        /// Получает расстояние между ключевой точкой фигуры и локальной точкой закрепления.
        /// </summary>
        public Vector2D LocPin { get { return new Vector2D(this.LocPinX ?? 0, this.LocPinY ?? 0); } }

        /// <summary>
        /// Получает или задает угол вращения объекта относительно центра в радианах. 
        /// </summary>
        public double Angle { get { return this.GetDouble("Angle") ?? 0; } }
        /// <summary>
        /// Получает или задает ширину объекта.
        /// </summary>
        public double? Width { get { return this.GetDouble("Width"); } }
        /// <summary>
        /// Получает или задает высоту объекта.
        /// </summary>
        public double? Height { get { return this.GetDouble("Height"); } }
        /// <summary>
        /// Получает размер объекта.
        /// </summary>
        public Vector2D Size { get { return new Vector2D(this.Width ?? 0, this.Height ?? 0); } }

        /// <summary>
        /// Получает величину левого текстового поля объекта при расчете области, где отображается текст.
        /// </summary>
        public double? LeftMargin { get { return this.GetDouble("LeftMargin"); } }
        /// <summary>
        /// Получает величину правого текстового поля объекта при расчете области, где отображается текст.
        /// </summary>
        public double? RightMargin { get { return this.GetDouble("RightMargin"); } }
        /// <summary>
        /// Получает величину верхнего текстового поля объекта при расчете области, где отображается текст.
        /// </summary>
        public double? TopMargin { get { return this.GetDouble("TopMargin"); } }
        /// <summary>
        /// Получает величину нижнего текстового поля объекта при расчете области, где отображается текст.
        /// </summary>
        public double? BottomMargin { get { return this.GetDouble("BottomMargin"); } }

        /// <summary>
        /// Получает координату X стартовой точки объекта.
        /// </summary>
        public double? BeginX { get { return this.GetDouble("BeginX"); } }
        /// <summary>
        /// Получает координату Y стартовой точки объекта.
        /// </summary>
        public double? BeginY { get { return this.GetDouble("BeginY"); } }
        /// <summary>
        /// Получает стартовую точку.
        /// </summary>
        public Vector2D Begin { get { return new Vector2D(this.BeginX ?? 0, this.BeginY ?? 0); } }
        /// <summary>
        /// Получает или задает тип начального маркера объекта.
        /// </summary>
        public int? BeginArrow { get { return this.GetInt("BeginArrow"); } }
        /// <summary>
        /// Получает координату X конечной точки объекта.
        /// </summary>
        public double? EndX { get { return this.GetDouble("EndX"); } }
        /// <summary>
        /// Получает координату Y конечной точки объекта.
        /// </summary>
        public double? EndY { get { return this.GetDouble("EndY"); } }
        /// <summary>
        /// Получает конечную точку объекта.
        /// </summary>
        public Vector2D End { get { return new Vector2D(this.EndX ?? 0, this.EndY ?? 0); } }
        /// <summary>
        /// Получает или задает тип конечного маркера объекта.
        /// </summary>
        public int? EndArrow { get { return this.GetInt("EndArrow"); } }

        /// <summary>
        /// Получает или задает стиль маршрутизации объекта.
        /// </summary>
        public int? ConLineRouteExt { get { return this.GetInt("ConLineRouteExt"); } }
        /// <summary>
        /// Получает или задает тип соединений, которые указывают, каким образом формы могут соединяться с объектом.
        /// </summary>
        public int ConFixedCode { get { return this.GetInt("ConFixedCode") ?? 0; } }
        /// <summary>
        /// Получает или задает доступно ли свободное перенаправление соединения.
        /// </summary>
        public bool IsFreelyReroute { get { return this.ConFixedCode == 0; } }

        /// <summary>
        /// Получает или задает скругление внутренних углов геометрии объекта.
        /// </summary>
        public double? Rounding { get { return this.GetDouble("Rounding"); } }

        /// <summary>
        /// Получает или задает индекс внутренней таблицы StyleSheets Visio, подробно описывающийй цвет, стиль и назначение заливки объекта, основной или задний план.
        /// </summary>
        public int? FillPattern { get { return this.GetInt("FillPattern"); } }
        /// <summary>
        /// Получает или задает цвет переднего плана заливки объекта.
        /// </summary>
        public string FillForegnd { get { return this.GetString("FillForegnd"); } }
        /// <summary>
        /// Получает или задает значение прозрачности цвета переднего плана заливки объекта.
        /// </summary>
        public int? FillForegndTrans { get { return this.GetInt("FillForegndTrans"); } }
        /// <summary>
        /// Получает или задает цвет заднего плана заливки объекта.
        /// </summary>
        public string FillBkgnd { get { return this.GetString("FillBkgnd"); } }

        /// <summary>
        /// Возвращает результирующий цвет заливки объекта.
        /// </summary>
        public string Fill { get { return this.FillForegnd != null && this.FillForegnd != "Themed" ? this.FillForegnd : this.FillBkgnd; } }

        /// <summary>
        /// Получает или задает ширину контура объекта.
        /// </summary>
        public double? LineWeight { get { return this.GetDouble("LineWeight"); } }
        /// <summary>
        /// Получает или задает индекс внутренней таблицы StyleSheets Visio, подробно описывающийй цвет, стиль и назначение линии объекта, основной или задний план.
        /// </summary>
        public int? LinePattern { get { return this.GetInt("LinePattern"); } }
        /// <summary>
        /// Получает или задает цвет контура объекта.
        /// </summary>
        public string LineColor { get { return this.GetString("LineColor"); } }
        /// <summary>
        /// Получает или задает значение прозрачности контура объекта.
        /// </summary>
        public double? LineColorTrans { get { return this.GetDouble("LineColorTrans"); } }

        /// <summary>
        /// Получает секцию Character.
        /// </summary>
        public VisioCharacter Character { get { return this.GetSection<VisioCharacter>("Character"); } }
        /// <summary>
        /// Получает секцию Paragraph.
        /// </summary>
        public VisioParagraph Paragraph { get { return this.GetSection<VisioParagraph>("Paragraph"); } }
        /// <summary>
        /// Получает текст объекта.
        /// </summary>
        public string Text { get { return this.GetString("Text"); } }
        /// <summary>
        /// Получает метод выравнивания текста объекта.
        /// </summary>
        public int? VerticalAlign { get { return this.GetInt("VerticalAlign"); } }

        /// <summary>
        /// Получает неструктурированные данные, связанные с объектом.
        /// </summary>
        public VisioForeignData ForeignData { get { return this.Get<VisioForeignData>("ForeignData"); } }

        /// <summary>
        /// Получает поведение объекта, когда пользователь изменяет размер группы.
        /// </summary>
        public int ResizeMode { get { return this.GetInt("ResizeMode") ?? 0; } }

        /// <summary>
        /// Возвращает перо для объекта.
        /// </summary>
        /// <param name="document">Документ Visio.</param>
        /// <param name="converter">Конвертер Visio.</param>
        /// <returns></returns>
        public Pen GetPen(VisioDocument document, IVisioConverter converter)
        {
            // Black is kept when LinePattern is absent, so a shape with no pattern cell still gets
            // a visible outline.
            Drawing.FillPattern paletteIndex = Drawing.FillPattern.Black;
            // Without a LineWeight cell the width falls back to 1, which is used as is and not
            // passed through the converter's scaling.
            double lineWeight = this.LineWeight.HasValue ? converter.ConverStrokeWidth(this.LineWeight.Value) : 1;
            // The dash style is chosen apart from the colour; when LinePattern is present but zero
            // the dash is still converted, yet the colour below makes the stroke invisible.
            Drawing.LinePattern linePattern = !this.LinePattern.HasValue ? Drawing.LinePattern.Solid : converter.ConvertLinePattern(this.LinePattern.Value);
            // Only an explicit LinePattern changes the colour; otherwise LineColor and
            // LineColorTrans are ignored and the pen stays black.
            if (this.LinePattern.HasValue)
            {
                switch (this.LinePattern.Value)
                {
                    // Pattern 0 means no line, so the pen is made transparent instead of being
                    // dropped, and callers always receive a Pen.
                    case 0: paletteIndex = Drawing.FillPattern.Transparent; break;
                    // Any non-zero pattern takes its colour from LineColor with its transparency,
                    // resolved against the document; Black is the fallback handed to the helper.
                    default: paletteIndex = VisioUtils.GetSolidFill(document, this.LineColor, this.LineColorTrans, Belrelio.Color.Black); break;
                }
            }
            return new Pen(paletteIndex, lineWeight, linePattern);
        }
    }
}
