/*
 * Expands a sequence timeline, whose key frames give one value for a whole ensemble plus a
 * per-element ordering, into ordinary double key frames on each element's own property timeline.
 * GetSequenceIndex maps an element's position to its place in the sequence: forwards, backwards,
 * or by a shuffled permutation. Each shuffle is built once per element count and kept in a static
 * cache, so every key frame and every later conversion with the same count sees the same shuffle
 * for the life of the process. ConvertToRegularKeyFrames then asks each sequence key frame for the
 * value and transition window at that place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations
{
    /// <summary>
    /// Provides methods required for working with sequence timelines
    /// </summary>
    public static class SequenceUtilities
    {
        /// <summary>
        /// Shuffled permutations keyed by element count; entries are added here and never removed.
        /// </summary>
        private static Dictionary<int, int[]> randomOrders = new Dictionary<int, int[]>();

        private static int[] GetRandomOrder(int count)
        {
            int[] result;
            if (randomOrders.TryGetValue(count, out result))
                return result;
            result = new int[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = i;
            }
            // A fresh Random is created only when a count is first seen, since later calls return
            // the cached array.
            RandomizeOrder(new Random(), result);
            randomOrders.Add(count, result);
            return result;
        }

        private static void RandomizeOrder(Random random, int[] indexArray)
        {
            // Fisher–Yates shuffle: walking n down from the length, slot n-1 is swapped with a
            // random slot in [0, n-1].
            int n = indexArray.Length;
            while (n > 1)
            {
                int k = random.Next(n);
                n--;
                int temp = indexArray[n];
                indexArray[n] = indexArray[k];
                indexArray[k] = temp;
            }
        }
        /// <summary>
        /// Gets the index for resulting animation for the specified index in the stencil, based on order type.
        /// </summary>
        /// <param name="order">The order in the stencil.</param>
        /// <param name="index">The index in the stencil.</param>
        /// <param name="count">The number of indexed objects.</param>
        /// <returns>The resulting index</returns>
        /// <exception cref="System.ArgumentException"></exception>
        public static int GetSequenceIndex(SequenceOrder order, int index, int count)
        {
            switch (order)
            {
                case SequenceOrder.Forwards: return index;
                // Mirrors the position, e.g. with count 5 index 1 maps to 3.
                case SequenceOrder.Backwards: return count - 1 - index;
                case SequenceOrder.Random: return GetRandomOrder(count)[index];
                // Any order other than the three handled values is rejected.
                default:throw new ArgumentException();
            }
        }

        public static void ConvertToRegularKeyFrames(IEnsemble ensemble, SequenceTimeline sequenceTimeline, SceneTimeline resultTimeline)
        {
            int elementCount = ensemble.ElementCount;
            for (int i = 0; i < elementCount; i++)
            {
                foreach (string propertyName in GetActualPropertiesNames(sequenceTimeline.PropertyName))
                {
                    PropertyTimeline propertyTimeline = AnimationUtilities.GetPropertyTimeline(resultTimeline, ensemble.GetElement(i), propertyName, true);
                    // Existing key frames for this element and property are replaced by the
                    // converted ones.
                    propertyTimeline.KeyFrames.Clear();
                    for (int j = 0; j < sequenceTimeline.KeyFrames.Count; j++)
                    {
                        DoubleSequenceKeyFrame keyFrame = sequenceTimeline.KeyFrames[j] as DoubleSequenceKeyFrame;
                        DoubleSequenceKeyFrame prevKeyFrame = j == 0 ? null : sequenceTimeline.KeyFrames[j - 1] as DoubleSequenceKeyFrame;
                        //Convert keyFrame value based on index
                        int index = GetSequenceIndex(keyFrame.Order, i, elementCount);
                        // The first key frame has no predecessor to transition from, so it is
                        // emitted at its own time with the element's value.
                        if (j == 0)
                        {
                            propertyTimeline.KeyFrames.Add(new DoubleKeyFrame() { Time = keyFrame.Time, Easing = keyFrame.Easing, Value = keyFrame.GetDesiredValue(index, elementCount) });
                        }
                        else
                        {
                            // The portions place this element's transition inside the gap between
                            // the previous and current key frame. Example: previous at 0, current
                            // at 1000, portions 0.2 and 0.6 give keys at 200 holding the old
                            // value, at 600 reaching the new value, then at 1000; the int cast
                            // truncates.
                            double startPortion = keyFrame.GetStartTimePortion(index, elementCount), endPortion = keyFrame.GetEndTimePortion(index, elementCount);
                            int offset = keyFrame.Time - prevKeyFrame.Time;
                            if (prevKeyFrame.GetDesiredValue(index, elementCount) != keyFrame.GetDesiredValue(index, elementCount))
                            {
                                // A start portion of 0 needs no hold key, because the previous key
                                // frame already holds the old value at the start of the gap.
                                if (startPortion != 0)
                                {
                                    propertyTimeline.KeyFrames.Add(new DoubleKeyFrame() { Time = prevKeyFrame.Time + (int)(startPortion * offset), Easing = keyFrame.Easing, Value = prevKeyFrame.GetDesiredValue(index, elementCount) });
                                }
                                // At an end portion of 1 or more, the key frame added below
                                // already marks where the new value is reached.
                                if (endPortion < 1)
                                {
                                    propertyTimeline.KeyFrames.Add(new DoubleKeyFrame() { Time = prevKeyFrame.Time + (int)(endPortion * offset), Easing = keyFrame.Easing, Value = keyFrame.GetDesiredValue(index, elementCount) });
                                }
                            }
                            propertyTimeline.KeyFrames.Add(new DoubleKeyFrame() { Time = keyFrame.Time, Easing = keyFrame.Easing, Value = keyFrame.GetDesiredValue(index, elementCount) });
                        }
                    }
                }
            }
        }

        private static IEnumerable<string> GetActualPropertiesNames(string propertyName)
        {
            // Scale is animated as two separate properties, so each element gets identical key
            // frames on ScaleX and ScaleY.
            if (propertyName == "Scale")
            {
                yield return "ScaleX";
                yield return "ScaleY";
            }
            else
                yield return propertyName;
        }
    }
}
