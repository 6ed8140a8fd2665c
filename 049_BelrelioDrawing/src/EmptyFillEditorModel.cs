/*
 * Editor model for "no fill": it counts as the active type when the source is defined and its fill
 * is transparent, and choosing it writes a transparent fill.
 */
namespace Belrelio.Drawing
{
    public class EmptyFillEditorModel : FillTypeEditorModelOfT<SolidFill>
    {
        public EmptyFillEditorModel(IContainer container, FillEditorService service) 
            : base(container, service)
        {
        }

        public override bool IsFillType
        {
            // This replaces the base type test, which would accept any SolidFill; it also requires
            // a defined value, so an undefined property never selects this editor.
            get => Service.Source.IsDefined && FillPattern.IsFillTransparent(Service.Fill);
            set => base.IsFillType = value;
        }

        public override void SetFillType()
        {
            if (Service.Source.IsEnabled)
            {
                Service.Fill = FillPattern.Transparent;
            }
        }

        public override Color Color
        {
            get => Color.Transparent;
            // Setting a color writes a solid fill of that color, which ends the empty state for
            // any color that is not transparent.
            set => Fill = new SolidFill(value);
        }

        public override bool HasColor => false;

        public override string IconGlyph => "\uE041";
    }
}
