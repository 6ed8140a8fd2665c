/*
 * Opens the rich text editor for a composite block part inside the part's text bounds. The editor
 * is placed and rotated with the parent block and uses the part's font and alignment. A part may
 * only be placed inside a composite block.
 */
using System;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseDesignTimeBehaviour : DesignTimeBehaviour<CompositeBlockPartBase>
    {
        public async override void ShowEditor(CompositeBlockPartBase element, string startText)
        {
            await RichTextEditorUtilities.EditText(Container, element, new BoundedRichTextEditorParameters()
            {
                Translate = element.Parent.Location,
                Angle = element.Parent.Rotation,
                Font = element.GetFont(),
                Bounds = element.TextBounds,
                TextAlign = element.TextAlignment,
                VerticalAlignment = element.VerticalAlignment
            }, startText);
        }

        public override bool CanBeChildOf(CompositeBlockPartBase element, object parentElement)
        {
            return parentElement is CompositeBlock;
        }
    }
}
