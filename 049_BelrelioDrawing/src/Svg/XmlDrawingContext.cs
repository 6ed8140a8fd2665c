/*
 * Abstract base for drawing contexts that build an XML element tree. It keeps a current element
 * plus a stack of its ancestors. StartXmlElement appends a new element as a child of the current
 * one and makes it current. EndXmlElement writes style attributes onto the current element, then
 * returns to its parent. Subclasses supply the drawing, fill, pen and measuring members. The
 * helpers here write attributes on the current element and hand out numbered names.
 */
using System.Collections.Generic;
using System.Xml;

namespace Belrelio.Drawing.Svg
{
    public abstract class XmlDrawingContext : IDrawingContext, ITextMeasure
    {
        private TextDrawingMode textMode;

        public string Xmlns { get; private set; }

        /// <summary>
        /// Null until the first StartXmlElement call. WriteVector, WriteDouble and WriteString all
        /// dereference it, so an element must be open first.
        /// </summary>
        public XmlElement? Element { get; private set; }

        /// <summary>
        /// Добавить в элемент свойства заливки и обводки
        /// </summary>
        /// <returns></returns>
        public abstract void WriteStyle(bool allProps = false);

        /// <summary>
        /// Установить тип заливки
        /// </summary>
        /// <param name="fill"></param>
        public abstract void SetFill(FillPattern? fill, Rectangle2D bounds);

        /// <summary>
        /// Установить перо
        /// </summary>
        /// <param name="pen"></param>
        public abstract void SetPen(Pen? pen, Rectangle2D bounds);

        /// <summary>
        /// Создать сплошную заливку
        /// </summary>
        /// <param name="fill"></param>
        /// <returns></returns>
        public abstract XmlElement NewSolidFill(SolidFill fill);

        /// <summary>
        /// Создать линейный градиент
        /// </summary>
        /// <param name="fill"></param>
        /// <returns></returns>
        public abstract XmlElement NewLinearGradient(LinearFill fill);

        /// <summary>
        /// Создать многошаговый линейный градиент
        /// </summary>
        /// <param name="fill"></param>
        /// <returns></returns>
        public abstract XmlElement NewMultiStepGradient(MultiStepLinearFill fill);

        /// <summary>
        /// Создать радиальный градиент
        /// </summary>
        /// <param name="fill"></param>
        /// <returns></returns>
        public abstract XmlElement NewRadialGradient(RadialFill fill);

        public abstract XmlElement NewBitmapFill(BitmapFill fill, Rectangle2D bounds);

        public abstract XmlElement NewHatchFill(HatchFill fill, Rectangle2D bounds);

        /// <summary>
        /// Создать маску прозрачности
        /// </summary>
        /// <param name="opacityMask"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public abstract XmlElement NewMask(FillPattern? opacityMask, IDrawingElement element, Rectangle2D bounds);

        public abstract void StartTransform(AffineTransform transform);

        public abstract void EndTransform();

        public abstract void SetFont(Font font);

        public abstract void StartElement(object element);

        public abstract void EndElement(object element);

        public abstract void DrawImage(ImageData image, Vector2D location, Vector2D size);

        public abstract void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern? fill, Pen? pen);

        public abstract void DrawEllipse(Vector2D location, Vector2D size, FillPattern? fill, Pen? pen);

        public abstract void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen);

        public abstract void DrawGeometry(DrawingGeometry geometry, FillPattern? fill, Pen? pen);

        public abstract void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern? textFill, TextFormat textFormat = null);

        public abstract void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern? textFill, TextFormat textFormat = null);

        public abstract void StartOpacityLayer(double opacity, Shadow shadow);

        public abstract void EndOpacityLayer();

        public abstract Vector2D MeasureText(string text, Font font, TextFormat textFormat = null);

        public abstract Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null);

        public abstract Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null);

        public abstract ImageSize MeasureImage(ImageData image);

        public XmlDrawingContext(string xmlns, TextDrawingMode textMode)
        {
            Xmlns = xmlns;
            this.textMode = textMode;
        }

        /// <summary>
        /// Holds the ancestors of Element. The root is never pushed, so the stack depth is the
        /// nesting depth minus one.
        /// </summary>
        private Stack<XmlElement> elements = new Stack<XmlElement>();
        /// <summary>
        /// A single counter starting at 1, shared by every NewName call on this context.
        /// </summary>
        private int nameNumber = 1;

        /// <summary>
        /// Создать новый XML элемент
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public virtual void StartXmlElement(string tag)
        {
            // Each new element takes the context's namespace, which XmlElement.Write passes to
            // WriteStartElement.
            var newElement = new XmlElement(tag);
            newElement.Xmlns = Xmlns;
            // With no current element, the new one becomes the root of the tree and has no parent.
            if (Element is not null)
            {
                Element.Childs.Add(newElement);
                elements.Push(Element);
            }
            Element = newElement;
        }

        public void WriteVector(string nameX, string nameY, Vector2D vector)
        {
            Element.WriteVector(nameX, nameY, vector);
        }

        public void WriteDouble(string name, double value, double defValue = 0)
        {
            Element.WriteDouble(name, value, defValue);
        }

        public void WriteString(string name, string value)
        {
            Element.WriteString(name, value);
        }

        /// <summary>
        /// WriteStyle runs before the pop, so the style lands on the element being closed. Closing
        /// the root pops nothing, so Element keeps pointing at the finished tree.
        /// </summary>
        public virtual void EndXmlElement()
        {
            WriteStyle();
            if (elements.Count > 0)
                Element = elements.Pop();
        }

        public string NewName(string name)
        {
            // Because the counter is shared across prefixes, NewName("grad") returns "grad1" and a
            // following NewName("clip") returns "clip2". Names never repeat within one context.
            return name + nameNumber++;
        }

        /// <summary>
        /// Получить непрозрачность заливки
        /// </summary>
        /// <param name="fill"></param>
        /// <returns></returns>
        public double GetFillOpacity(FillPattern fill)
        {
            // Only solid fills supply an opacity here: A=128 gives about 0.502. Every other fill
            // type counts as fully opaque (1).
            if (fill is SolidFill solidFill)
            {
                return solidFill.Color.A / 255.0;
            }
            return 1;
        }        
    }
}
