/*
 * Registers three helpers for CyclePartBase elements through attributes: a transformer, an
 * in-place text editor provider and an adorners provider. The transformer reports the element's
 * Bounds location and size as its logical bounds. The adorners provider keeps whatever the base
 * provider supplies and adds a border.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(CyclePartBase))]
    public class CyclePartBaseTransformer : Transformer<CyclePartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // Location and size are read straight from Bounds, and the third argument is passed as
            // 0.
            return new LogicalBounds(this.Element.Bounds.Location, this.Element.Bounds.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
        }

        public override void ApplyAffineTransform(Belrelio.AffineTransform transform)
        {
        }
    }

    /// <summary>
    /// The generic form lets the text editor serve any CyclePartBase subtype, and the attributed
    /// class below closes it over CyclePartBase itself.
    /// </summary>
    public class CyclePartBaseEditorProvider<T> : TextInplaceEditorProviderBase<T> where T : Belrelio.Diagrams.FlowCharts.CyclePartBase
    {
    }

    [InplaceEditorProvider(typeof(CyclePartBase))]
    public class CyclePartBaseEditorProvider : CyclePartBaseEditorProvider<CyclePartBase>
    {
    }

    [AdornersProvider(typeof(CyclePartBase))]
    public class CyclePartBaseAdornersProvider : AdornersProvider<CyclePartBase>
    {
        public override void GetAdorners(CyclePartBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Added after the base call, so the border comes after the base adorners in the list.
            adorners.Add(new BorderAdorner(this.Container, element));
        }
    }
}
