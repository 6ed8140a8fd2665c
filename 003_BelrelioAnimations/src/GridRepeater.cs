/*
 * Describes a repeater whose copy count is the product of a column count and a row count, with
 * column and row step distances stored alongside. All four values are persisted, and each change
 * invalidates the element fully. Accept hands the element to a visitor by double dispatch.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.GridRepeater")]
    public partial class GridRepeater : RepeaterBase
    {
        [StoredProperty]
        public int ColumnCount
        {
            get { return columnCount; }
            set { SetProperty(ref columnCount, value, InvalidateMode.All); }
        }

        [StoredProperty]
        public int RowCount
        {
            get { return rowCount; }
            set { SetProperty(ref rowCount, value, InvalidateMode.All); }
        }

        [StoredProperty]
        public double ColumnStep
        {
            get { return columnStep; }
            set { SetProperty(ref columnStep, value, InvalidateMode.All); }
        }

        [StoredProperty]
        public double RowStep
        {
            get { return rowStep; }
            set { SetProperty(ref rowStep, value, InvalidateMode.All); }
        }

        private int columnCount = 3;
        private int rowCount = 3;
        private double columnStep = 100;
        private double rowStep = 100;

        /// <summary>
        /// Total copies requested from the base. With the defaults this is 3 × 3 = 9, and a zero or
        /// negative count in either direction requests no new copies.
        /// </summary>
        protected override int RepeatCount => ColumnCount * RowCount;

        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
