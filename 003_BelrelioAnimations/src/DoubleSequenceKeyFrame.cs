/*
 * Computes a number for each of count items in a sequence. Each item moves from a previous value,
 * supplied by the caller, toward a target chosen by Variation, within its own slice of the time
 * between the previous key frame and this one. GetDesiredValue picks the target, the three portion
 * methods set each item's slice as fractions of that interval, and CalculateValue combines them
 * with the easing. Random targets are cached per count and rebuilt when the seed or the count
 * changes.
 */
using System;
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.DoubleSequenceKeyFrame")]
    public sealed class DoubleSequenceKeyFrame : SequenceValueKeyFrame
    {
        private double startValue;
        private double endValue;
        private int randomSeed;
        private SequenceValuesVariation variation;
        /// <summary>
        /// Cached random factors, one per item, filled by GetRandomValue for the most recent count.
        /// </summary>
        private List<double> randomValues;

        [StoredProperty]
        public double StartValue
        {
            get
            {
                return startValue;
            }
            set
            {
                SetProperty(ref startValue, value);
            }
        }

        [StoredProperty]
        public double EndValue
        {
            get
            {
                return endValue;
            }
            set
            {
                SetProperty(ref endValue, value);
            }
        }

        [StoredProperty]
        public int RandomSeed
        {
            get
            {
                return randomSeed;
            }

            set
            {
                // Clearing the cache makes the next GetRandomValue call see a count mismatch, so
                // it regenerates the factors with the new seed.
                if (SetProperty(ref randomSeed, value))
                {
                    randomValues?.Clear();
                }
            }
        }

        [StoredProperty]
        public SequenceValuesVariation Variation
        {
            get
            {
                return variation;
            }
            set
            {
                SetProperty(ref variation, value);
            }
        }

        private double GetRandomValue(int index, int count)
        {
            if (randomValues == null)
            {
                randomValues = new List<double>();
            }

            // A fresh Random seeded with RandomSeed gives the same factors for the same seed and
            // count, so repeated calls return the same values.
            if (randomValues.Count != count)
            {
                randomValues.Clear();
                Random random = new Random(RandomSeed);
                for (int i = 0; i < count; i++)
                {
                    randomValues.Add(random.NextDouble());
                }
            }

            return randomValues[index];
        }

        public double GetDesiredValue(int index, int count)
        {
            // With fewer than two items there is no range to spread, and for a count of 1 the
            // Linear step would divide by zero.
            if (count < 2)
            {
                return StartValue;
            }

            switch (Variation)
            {
            case SequenceValuesVariation.Constant:
                return StartValue;
            case SequenceValuesVariation.Linear:
                // Spreads the items evenly from start to end. For example, start 0, end 10, count
                // 5 and index 2 give 0 + 10 / 4 * 2 = 5.
                return StartValue + (EndValue - StartValue) / (count - 1) * index;
            case SequenceValuesVariation.Randomize:
                // Places each item at a random point between start and end, using its cached
                // factor in [0, 1).
                return StartValue + ((EndValue - StartValue) * GetRandomValue(index, count));
            default:
                return 0;
            }
        }

        public double GetDurationPortion(int index, int count)
        {
            // Each item's slice is 1/count of the interval when Overlap is 0 and grows toward the
            // whole interval as Overlap nears 1. For example, count 4 with Overlap 0.5 gives 0.25
            // * 0.5 + 0.5 = 0.625.
            return (1.0 / count) * (1.0 - Overlap) + Overlap;
        }

        public double GetStartTimePortion(int index, int count)
        {
            // Slice starts are spaced over the room left after one slice. For example, count 2
            // with Overlap 0 gives a duration of 0.5, and index 1 starts at (1 - 0.5) * 1 / 2 =
            // 0.25.
            return (1.0 - GetDurationPortion(index, count)) * index / count;
        }

        public double GetEndTimePortion(int index, int count)
        {
            return GetStartTimePortion(index, count) + GetDurationPortion(index, count);
        }

        public double CalculateValue(DoubleSequenceKeyFrame previousKeyFrame, double previousValue, int time, int index, int count)
        {
            var easing = Easing ?? Easing.Linear;

            double desiredValue = GetDesiredValue(index, count);

            if (previousKeyFrame == null || time >= Time)
            {
                return desiredValue;
            }

            double itemStartTime = GetStartTimePortion(index, count);
            double itemEndTime = GetEndTimePortion(index, count);

            // This is the overall fraction of the interval from the previous key frame to this
            // one. The item holds its previous value before its slice and its target after it.
            double portion = (double)(time - previousKeyFrame.Time) / (Time - previousKeyFrame.Time);
            if (portion < itemStartTime)
            {
                return previousValue;
            }

            if (portion >= itemEndTime)
            {
                return desiredValue;
            }

            // Rescales the overall fraction into the item's slice before easing. For example, a
            // slice from 0.25 to 0.75 and a portion of 0.5 give 0.5.
            portion = (portion - itemStartTime) / (itemEndTime - itemStartTime);
            portion = easing.Calculate(portion);
            return previousValue + (desiredValue - previousValue) * portion;
        }

        public override object FrameValue
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override void Accept(IKeyFrameVisitor visitor)
        {
            throw new NotImplementedException();
        }

        public override object CalculateValue(KeyFrame previous, int time)
        {
            throw new NotImplementedException();
        }

        public override KeyFrame Clone()
        {
            return new DoubleSequenceKeyFrame
            {
                Time = Time,
                Easing = Easing,
                StartValue = StartValue,
                EndValue = EndValue,
                Order = Order,
                RandomSeed = RandomSeed,
                Overlap = Overlap,
                Variation = Variation
            };
        }
    }
}
