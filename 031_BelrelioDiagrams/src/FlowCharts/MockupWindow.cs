/*
 * Sets up mockup window elements on the canvas. A dropped window runs the base drop logic and is
 * then given a fixed 300 by 300 size. Its design-time behaviour opens the text editor, seeded with
 * either the current text or a non-blank starting string. The edited result is written back to
 * Text through a callback.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    #region MockupWindow

    [InitializerAttribute(typeof(MockupWindow))]
    public class MockupWindowInitializer : Initializer<MockupWindow>
    {
        public override void Drop( MockupWindow element, Vector2D point )
        {
            // The base drop runs first; the size assignment after it replaces any size the base
            // logic leaves.
            base.Drop( element, point );
            element.Size = new Vector2D( 300, 300 );
        }
    }

    [DesignTimeBehaviour(typeof(MockupWindow))]
    public class MockupWindowDesignTimeBehaviour : DesignTimeBehaviour<MockupWindow>
    {
        /// <summary>
        /// Показывает редактор текста
        /// </summary>
        /// <param name="element">Изменяемый элемент</param>
        /// <param name="startText">Стартовое значение вводимые редактором текста</param>
        public override void ShowEditor( MockupWindow element, string startText )
        {
            var editor = Container.Resolve<ITextEditorExecutor>();

            string currentText = element.Text;
            // The flag stays true only when no usable starting string is supplied. In that case
            // the editor opens on the window's current Text; any non-blank startText replaces it
            // and sets the flag to false.
            var isStartText = true;
            if (!string.IsNullOrWhiteSpace(startText))
            {
                currentText = startText;
                isStartText = false;
            }

            // Non-Arbitrarily placements use a bounded rectangle; the Arbitrarily branch anchors the
            // text at a point and always aligns it left.
            if (element.TextPlacement != TextPlacement.Arbitrarily)
            {
                // The full local rectangle (origin, element size) is shrunk by the actual text
                // margins. Location and Rotation are handed to the editor alongside it rather than
                // folded into the rectangle.
                var textRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                editor.EditText(
                    currentText, element.Location, element.Rotation, textRect, element.VerticalAlignment,
                    element.TextAlignment, element.GetFont(), isStartText, t =>
                    {
                        element.Text = t;
                    } );
            }
            else
            {
                // The anchor is the size scaled component-wise by the relative position plus a
                // fixed displacement. For example, size (300,300), relative (0,0.5) and
                // displacement (10,0) give (10,150).
                var arbitraryTextPosition = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                editor.EditText( currentText, element.Location, element.Rotation, arbitraryTextPosition, element.TextPivotPosition, TextAlign.Left, element.GetFont(), isStartText, t =>
                {
                    element.Text = t;
                } );
            }
        }
    }

    #endregion
}
