/*
 * Opens a bounded rich text editor for a composite block part, and accepts only composite blocks
 * as parents of parts.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseDesignTimeBehaviour : DesignTimeBehaviour<CompositeBlockPartBase>
    {
        /// <summary>
        /// Translation and rotation come from the parent block, while the bounds come from the
        /// part's TextBounds. Parent is dereferenced, so it must be non-null here.
        /// </summary>
        public override async void ShowEditor(CompositeBlockPartBase element, string startText) =>
            await Container.EditText(element,
                new BoundedRichTextEditorParameters
                {
                    Translate = element.Parent.Location,
                    Angle = element.Parent.Rotation,
                    Font = element.GetFont(),
                    Bounds = element.TextBounds,
                    TextAlign = element.TextAlignment,
                    VerticalAlignment = element.VerticalAlignment,
                },
                startText);

        /// <summary>
        /// Any other parent, including null, gives false.
        /// </summary>
        public override bool CanBeChildOf(CompositeBlockPartBase element, object parentElement)
        {
            return parentElement is CompositeBlock;
        }
    }
}
