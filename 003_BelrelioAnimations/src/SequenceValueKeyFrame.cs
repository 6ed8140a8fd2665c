/*
 * Base for key frames that spread a value across a sequence of items, adding a stored order and an
 * overlap.
 */
using System.ComponentModel;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class SequenceValueKeyFrame : ValueKeyFrame
    {
        private SequenceOrder order;
        private double overlap;

        [StoredProperty]
        [DefaultValue(SequenceOrder.Forwards)]
        public SequenceOrder Order
        {
            get
            {
                return order;
            }
            set
            {
                SetProperty(ref order, value);
            }
        }

        /// <summary>
        /// In DoubleSequenceKeyFrame, an overlap of 0 gives each item an equal slice of time, and
        /// larger values widen the slices until each covers the full interval at 1.
        /// </summary>
        [StoredProperty]
        [DefaultValue(0.0)]
        public double Overlap
        {
            get
            {
                return overlap;
            }
            set
            {
                SetProperty(ref overlap, value);
            }
        }
    }
}
