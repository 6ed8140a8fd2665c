/*
 * Editor model for solid colour fills. A transparent fill is not reported as this type, and
 * switching to solid keeps the current fill's replacement colour.
 */
namespace Belrelio.Drawing
{
    public class SolidFillEditorModel : FillTypeEditorModelOfT<SolidFill>
    {
        public SolidFillEditorModel(IContainer container, FillEditorService service) : base(container, service) { }

        public override bool IsFillType
        {
            // A transparent fill reads as not solid even when the base class reports the type.
            get => base.IsFillType && !FillPattern.IsFillTransparent(Service.Fill);
            set => base.IsFillType = value;
        }

        public override void SetFillType()
        {
            if (Service.Source.IsEnabled)
            {
                FillPattern fill = Service.Fill;

                // Keeps the current fill's replacement colour, or black when the fill is
                // transparent.
                Color color = FillPattern.IsFillTransparent(fill) ? Color.Black : fill.GetReplaceColor();

                SolidFill newFill = new SolidFill { Color = color };
                Service.Fill = newFill;
            }
        }

        public override Color Color
        {
            // Reports Transparent when no fill is set. Setting a colour always assigns a new
            // SolidFill.
            get => Fill == null ? Color.Transparent : Fill.Color;
            set => Fill = new SolidFill(value);
        }

        public override string IconGlyph => "\uE045";
    }
}
