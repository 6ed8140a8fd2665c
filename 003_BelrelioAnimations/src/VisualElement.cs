using System.ComponentModel;

namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Serves as a base class for all drawing primitives that have strokes.
    /// </summary>
    public abstract class VisualElement : PrimitiveElement, ISupportStroke, ISupportStroke_Ex
    {
        #region Fields

        private  FillPattern stroke;
        private LinePattern strokePattern = LinePattern.Solid;
        private double strokePatternOffset =  0;
        private double strokeWidth = 1;
        /// <summary>
        /// Zero is taken as the first enum member; the DefaultValue attributes say Flat and Miter.
        /// </summary>
        private StrokeCap strokeCap =  0;
        private StrokeJoin strokeJoin =  0;

        // Cached pen.
        private Pen cachedPen;
        #endregion

        #region Stroke

        /// <summary>
        /// Gets/sets pattern to use for drawing the contour of the instance of element.
        /// </summary>
        [StoredProperty]
        [AnimatableProperty]
        public FillPattern Stroke
        {
            get { return stroke; }
            set
            {
                // Each stroke setter clears the cached pen only on a real change, so GetPen
                // rebuilds it with the new values.
                if (SetSealableProperty(ref stroke, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        /// <summary>
        /// Gets/sets pattern of the stroke.
        /// </summary>
        [StoredProperty]
        public LinePattern StrokePattern
        {
            get
            {
                return strokePattern;
            }
            set
            {
                if (SetProperty(ref strokePattern, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        /// <summary>
        /// Determine whether <see cref="StrokePattern"/> property value require serialization.
        /// </summary>
        /// <returns>
        /// True, if value must be serialized; others, false.
        /// </returns>
        public bool ShouldSerializeStrokePattern()
        { 
            // Solid is the default and is not written out, in line with the field's initial value.
            return !(strokePattern == LinePattern.Solid); 
        }


        /// <summary>
        /// Gets/sets start point of the stroke pattern.
        /// </summary>
        [StoredProperty]
        [AnimatableProperty]
        [DefaultValue(0.0)]
        public double StrokePatternOffset
        {
            get { return strokePatternOffset; }
            set {
                if (SetProperty(ref strokePatternOffset, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        /// <summary>
        /// Gets/sets thickness (in pixels) to use for drwaing.
        /// </summary>
        [StoredProperty]
        [AnimatableProperty]
        [DefaultValue(1.0)]
        public double StrokeWidth
        {
            get { return strokeWidth; }
            set
            {
                if (SetProperty(ref strokeWidth, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        /// <summary>
        /// Gets/sets value that indicates style of start/end end of a line.
        /// </summary>
        [StoredProperty]
        [DefaultValue(StrokeCap.Butt)]
        public StrokeCap StrokeCap
        {
            get
            {
                return strokeCap;
            }
            set 
            {
                if (SetProperty(ref strokeCap, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        /// <summary>
        /// Gets/sets join style for the ends of two consecutive lines.
        /// </summary>
        [StoredProperty]
        [DefaultValue(StrokeJoin.Miter)]
        public StrokeJoin StrokeJoin
        {
            get
            {
                return strokeJoin;
            }
            set 
            {
                if (SetProperty(ref strokeJoin, value, InvalidateMode.All))
                    cachedPen = null;
            }
        }

        #endregion

        /// <summary>
        /// Returns pen instance for drawing the instance of element.
        /// </summary>
        /// <returns>
        /// Pen instance for drawing the instance of element.
        /// </returns>
        protected Pen GetPen()
        {
            // The pen is rebuilt from all six stroke properties, so any new property that affects
            // the pen must also clear cachedPen in its setter.
            if (cachedPen == null)
                cachedPen = new Pen(Stroke, StrokeWidth, StrokePattern, StrokePatternOffset, StrokeCap, StrokeJoin);

            return cachedPen;
        }
    }
}
