/*
 * Abstract text connection with a bend. MiddlePointPosition is the bend's fraction along the
 * start-to-end axis, and ControlPoint is the bend offset as a fraction of the axis length.
 */
using System.ComponentModel;

namespace Belrelio.Diagrams
{
    public abstract class LightningBase : TextConnectionBase
    {
        [AutomatedProperty(DefaultValue = 0.5)]
        [UpdatesVisuals]
        public double MiddlePointPosition
        {
            get => (double)GetValue(MiddlePointPositionPropertyKey);
            set => SetValue(MiddlePointPositionPropertyKey, value);
        }

        public static readonly AutomatedPropertyKey MiddlePointPositionPropertyKey = new();

        [AutomatedProperty]
        [UpdatesVisuals]
        public Vector2D ControlPoint
        {
            get => (Vector2D)GetValue(ControlPointPropertyKey);
            set => SetValue(ControlPointPropertyKey, value);
        }

        /// <summary>
        /// With the default (0.1, 0.1), a 10-unit axis gets an offset of 1 unit on each axis of the
        /// rotated frame.
        /// </summary>
        public static readonly AutomatedPropertyKey ControlPointPropertyKey = new(new Vector2D(0.1, 0.1));
    }
}
