/*
 * Editor model for the empty fill choice: it counts as active when the source is defined and its
 * fill is transparent, and selecting it writes the transparent pattern.
 */
namespace Belrelio.Drawing
{
    public class EmptyFillEditorModel : FillTypeEditorModelOfT<SolidFill>
    {
        public EmptyFillEditorModel(Belrelio.IContainer container, FillEditorService service) : base(container, service)
        {
        }

        public override bool IsFillType
        {
            get
            {
                // Replaces the base check, which would accept any SolidFill; here transparency
                // decides.
                return Service.Source.IsDefined && FillPattern.IsFillTransparent(Service.Fill);
            }
            set
            {
                // The base setter reads this override and calls SetFillType below only when it
                // returns false.
                base.IsFillType = value;
            }
        }

        public override void SetFillType()
        {
            // A disabled source keeps its fill, so setting IsFillType true can leave it false.
            if (Service.Source.IsEnabled)
            {
                Service.Fill = FillPattern.Transparent;
            }
        }

        public override Belrelio.Color Color
        {
            get
            {
                return Belrelio.Color.Transparent;
            }
            set
            {
                // Any assigned colour becomes a SolidFill, which ends this model's active state.
                Fill = new SolidFill(value);
            }
        }

        public override bool HasColor
        {
            get
            {
                return false;
            }
        }

        public override string IconGlyph
        {
            get
            {
                return "\uE041";
            }
        }
    }
}
