using System;
using System.ComponentModel;

namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;


    /// <summary>
    /// Group of elements that can be shown one-by-once. It is similar to "Flip-book" technology.
    /// </summary>
    [StoredClass("Animations.SpriteGroup")]
    public sealed class SpriteGroup : GroupBase
    {
        #region Fields

        /// <summary>
        /// One-based: 1 selects the first element, which matches the DefaultValue of 1.0.
        /// </summary>
        private double frameNumber = 1;

        #endregion

        #region FrameNumber

        /// <summary>
        /// Gets/sets index of the current frame minus 1. 
        /// </summary>
        [StoredProperty]
        [DefaultValue(1.0)]
        [AnimatableProperty]
        public double FrameNumber
        {
            get { return frameNumber; }
            set { SetProperty(ref frameNumber, value); }
        }

        #endregion

        /// <summary>
        /// Gets index of the frame that is now displayed.
        /// </summary>
        public int ActualFrameIndex
        {
            get
            {
                // Floor and then absolute value, modulo the count: 3.7 gives 2; with 3 elements
                // 5.2 gives 4 % 3 = 1; 0.5 gives |-1| = 1. An empty group throws
                // DivideByZeroException here.
                return (int)Math.Abs(Math.Floor(FrameNumber - 1)) % Elements.Count;
            }
        }

        /// <summary>
        /// Gets element that is now displayed (current frame).
        /// </summary>
        public Element Frame
        {
            get
            {
                // This check prevents the division by zero in ActualFrameIndex when there are no
                // frames.
                if (Elements.Count > 0)
                {
                    return Elements[ActualFrameIndex];
                }

                return null;
            }
        }

        #region Accept

        /// <summary>
        /// Uses <see cref="IElementVisitor{A, R}"/> object to visit the instance of element.
        /// </summary>
        /// <typeparam name="A">
        /// Type of argument to use.
        /// </typeparam>
        /// <typeparam name="R">
        /// Type of value returned by the method.
        /// </typeparam>
        /// <param name="visitor">
        /// Visitor to use.
        /// </param>
        /// <param name="arg">
        /// Additional information.
        /// </param>
        /// <returns>
        /// Context-dependent result of the method.
        /// </returns>
        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }

        #endregion
    }
}
