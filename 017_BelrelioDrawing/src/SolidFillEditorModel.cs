/*
 * Edits a solid color fill through the fill editor service and converts other fills into one. A
 * transparent fill does not count as this type, and converting it yields black; otherwise the
 * fill's replacement color is kept.
 */
namespace Belrelio.Drawing
{
    public class SolidFillEditorModel : FillTypeEditorModelOfT<SolidFill>
    {
        public SolidFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
        }

        #region Overrides

        public override bool IsFillType
        {
            // Even when the base reports this type, a transparent fill reads as not solid.
            get { return base.IsFillType && !FillPattern.IsFillTransparent(Service.Fill); }
            set { base.IsFillType = value; }
        }

        public override void SetFillType()
        {
            if (Service.Source.IsEnabled)
            {
                var fill = Service.Fill;
                var solidFill = new SolidFill()
                {
                    Color = FillPattern.IsFillTransparent(fill) ? Color.Black : fill.GetReplaceColor()
                };

                Service.Fill = solidFill;
            }
        }

        public override Color Color
        {
            get
            {
                if (Fill == null)
                    return Color.Transparent;
                return Fill.Color;
            }
            set
            {
                // Each assignment builds a new SolidFill instead of changing the existing one.
                Fill = new SolidFill(value);
            }
        }

        public override string IconGlyph
        {
            get { return "\xE045"; }
        }

        #endregion
    }
}
