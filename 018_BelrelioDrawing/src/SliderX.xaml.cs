/*
 * Extends Slider with ChangingStarted and ChangingCompleted events that bracket a thumb drag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class SliderX : Slider
    {
        public SliderX()
            : base()
        {
        }

        public event EventHandler ChangingStarted;
        public event EventHandler ChangingCompleted;

        /// <summary>
        /// Raised before the base handling, so listeners hear of the drag before the slider
        /// processes it.
        /// </summary>
        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            RaiseChangingStarted();

            base.OnThumbDragStarted(e);
        }

        /// <summary>
        /// Raised after the base handling, so the slider has finished its drag work before
        /// listeners are told.
        /// </summary>
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);

            RaiseChangingCompleted();
        }

        protected void RaiseChangingStarted()
        {
            if (ChangingStarted != null)
            {
                ChangingStarted(this, EventArgs.Empty);
            }
        }

        protected void RaiseChangingCompleted()
        {
            if (ChangingCompleted != null)
            {
                ChangingCompleted(this, EventArgs.Empty);
            }
        }
    }
}
