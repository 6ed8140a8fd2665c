/*
 * Provides the in-place text editor for floor-plan dimension labels and keeps it placed over the
 * label. CreateEditor optionally writes the starting text into the element and builds the text box
 * through the base class. UpdateTextBoxPosition then anchors the editor's container at the
 * element's TextPosition using TextPivot, and rotates it to the text angle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [InplaceEditorProvider(typeof( FloorPlanDimensionBase ))]
    public class FloorPlanDimensionBaseEditorProvider
        : TextInplaceEditorProviderBase<FloorPlanDimensionBase>
    {
        /// <summary>
        /// A non-empty text overwrites element.Text before the box is built. Null or empty text
        /// leaves the element's own text in place.
        /// </summary>
        public override FrameworkElement CreateEditor( FloorPlanDimensionBase element, string text )
        {
            if (!string.IsNullOrEmpty( text ))
            {
                element.Text = text;
            }
            return CreatePageContainer( CreateTextBox( element, !string.IsNullOrEmpty( text ) ) );
        }

        /// <summary>
        /// TextPivot is a relative anchor within the text box. For example, TextPosition (100,50),
        /// box 60×20 and pivot (0.5,1) give topLeft (100−30, 50−20) = (70,30).
        /// </summary>
        protected override void UpdateTextBoxPosition(
            FloorPlanDimensionBase element, Grid textBoxContainer, TextBox textBox )
        {
            var position = element.TextPosition;
            var size = new Vector2D( textBox.ActualWidth, textBox.ActualHeight );
            var topLeft = position - size.MultiplyComponents( element.TextPivot );
            // Reuses the container's CompositeTransform if it has one, or replaces whatever
            // RenderTransform it holds with a new one.
            var transform
                = ( textBoxContainer.RenderTransform as CompositeTransform )
                  ?? (CompositeTransform)( textBoxContainer.RenderTransform = new CompositeTransform() );
            transform.Rotation = element.GetTextAngle();
            // Rotating about the same relative pivot keeps the anchor point fixed at TextPosition
            // while the box turns.
            textBoxContainer.RenderTransformOrigin = (Point)element.TextPivot;
            Canvas.SetLeft( textBoxContainer, topLeft.X );
            Canvas.SetTop( textBoxContainer, topLeft.Y );
            // NaN lets the container size itself to the text box instead of keeping an earlier
            // fixed size.
            textBoxContainer.Width = double.NaN;
            textBoxContainer.Height = double.NaN;
            textBox.VerticalAlignment = DrawingUtilities.ConvertToVerticalAlignment( element.TextPivot.Y );
            textBox.HorizontalAlignment = DrawingUtilities.ConvertToHorizontalAlignment( element.TextPivot.X );
            textBox.TextAlignment = DrawingUtilities.ConvertToTextAlignment( element.TextPivot.X );
        }
    }
}
