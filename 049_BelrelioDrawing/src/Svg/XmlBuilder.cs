using System.Collections.Generic;
using System.Xml;

namespace Belrelio.Drawing.Svg
{
    /// <summary>
    /// Builds a tree of XmlElement nodes. A stack of open parents lets nested NewElement and
    /// EndElement calls mirror the nesting of the output.
    /// </summary>
    public abstract class XmlBuilder
    {
        public string Xmlns { get; private set; }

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
        public abstract void SetFill(FillPattern? fill);

        /// <summary>
        /// Установить перо
        /// </summary>
        /// <param name="pen"></param>
        public abstract void SetPen(Pen? pen);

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

        /// <summary>
        /// Создать маску прозрачности
        /// </summary>
        /// <param name="opacityMask"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public abstract XmlElement NewMask(FillPattern opacityMask, IDrawingElement element);

        /// <summary>
        /// Создать ссылку
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public abstract XmlElement NewHyperlink(string url);

        /// <summary>
        /// Holds the open ancestors of Element. The root is never pushed, so after the outermost
        /// EndElement, Element stays on the root.
        /// </summary>
        private Stack<XmlElement> elements = new Stack<XmlElement>();

        /// <summary>
        /// Counter for generated names. It starts at 1, so the first NewName("g") returns "g1".
        /// </summary>
        private int nameNumber;

        public XmlBuilder(string xmlns)
        {
            Xmlns = xmlns;
            nameNumber = 1;
        }

        /// <summary>
        /// Создать новый XML элемент
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public virtual void NewElement(string tag)
        {
            // The new element is attached to the current one before it becomes current, so it
            // always ends up in the tree under its parent.
            var newElement = new XmlElement(tag);
            if (Element is not null)
            {
                Element.Childs.Add(newElement);
                // The parent is pushed only when one exists. The first element becomes the root
                // and has nothing to return to.
                elements.Push(Element);
            }
            Element = newElement;
        }

        public void WriteDouble(string name, double value, double defValue = 0)
        {
            Element.WriteDouble(name, value, defValue);
        }

        public void WriteString(string name, string value)
        {
            Element.WriteString(name, value);
        }

        public virtual void EndElement()
        {
            // Style is written onto the element being closed before the parent is restored, so the
            // style always lands on the closed element.
            WriteStyle();
            if (elements.Count > 0)
                Element = elements.Pop();
        }

        /// <summary>
        /// Each call returns a new suffix, such as "grad1" then "grad2", so generated ids within
        /// one builder never collide.
        /// </summary>
        public string NewName(string name)
        {
            return name + nameNumber++;
        }
    }
}
