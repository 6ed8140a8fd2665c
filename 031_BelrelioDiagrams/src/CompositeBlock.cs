using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    public class InvalidateLayoutNotification
    {
    }

    /// <summary>
    /// A base class for <see cref="CompositeElement&lt;T&gt;"/>, which implements visual representations of internal elements.
    /// </summary>
    /// <typeparam name="T">A type of children elements.</typeparam>
    /// <remarks>
    /// A complex is a <see cref="CompositeElement&lt;T&gt;"/>, which visual block contains visual blocks of its children.
    /// </remarks>
    public abstract class Complex<T> : CompositeElement<T>
        where T : Element
    {
        /// <summary>
        /// Creates a new <see cref="Complex"/> instance.
        /// </summary>
        protected Complex()
        {
        }

        /// <summary>
        /// Invalidates all <see cref="Elements"/>.
        /// </summary>
        protected void InvalidateParts()
        {
            // Forces each part to redraw fully, for example after the offsets are recalculated.
            foreach (T item in Elements)
            {
                item.Invalidate(InvalidateMode.Full);
            }
        }

        /// <summary>
        /// Gets visual block's layout element group's kind.
        /// </summary>
        public override LayoutElementGroupKind LayoutElementGroupKind
        {
            get { return LayoutElementGroupKind.Group; }
        }
    }

    /// <summary>
    /// A complex element that uses rectangular visual block while its parts are using own visual blocks.
    /// </summary>
    public abstract class CompositeBlock : Complex<CompositeBlockPartBase>, IGroup
    {
        /// <summary>
        /// A synonym for <see cref="LocationPropertyKey"/>.
        /// </summary>
        [UpdatesLayout]
        [AutomatedProperty]
        public Vector2D Location //-V3147
        {
            get
            {
                return (Vector2D)GetValue(LocationPropertyKey);
            }
            set
            {
                SetValue(LocationPropertyKey, value);
            }
        }

        /// <summary>
        /// A synonym for <see cref="SizePropertyKey"/>.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesLayout]
        public Vector2D Size //-V3147
        {
            get
            {
                return (Vector2D)GetValue(SizePropertyKey);
            }
            set
            {
                SetValue(SizePropertyKey, value);
            }
        }

        /// <summary>
        /// A synonym for <see cref="RotationPropertyKey"/>.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals(true), UpdateConnections]
        public double Rotation //-V3147
        {
            get
            {
                return (double)GetValue(RotationPropertyKey);
            }
            set
            {
                SetValue(RotationPropertyKey, value);
            }
        }

        /// <summary>
        /// Return whether the shape should show resize adorner.
        /// </summary>
        public virtual bool ShowResizeAdorner
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A sum of all relative sizes extracted from <see cref="CompositeBlockPartBase"/> instances in <see cref="Elements"/>.
        /// </summary>
        public double SumRelative { get; set; }

        /// <summary>
        /// A sum of all absolute sizes extracted from <see cref="CompositeBlockPartBase"/> instances in <see cref="Elements"/>.
        /// </summary>
        public double SumAbsolute { get; set; }

        /// <summary>
        /// Transforms point from external coordinate system extracted from <see cref="ShapeBase.LocationPropertyKey"/> and <see cref="ShapeBase.SizePropertyKey"/> 
        /// to internal coordinate system.
        /// </summary>
        /// <param name="point">A point in external coordinate system.</param>
        /// <returns>A point in internal coordinate system.</returns>
        public Vector2D ToInternalCoords(Vector2D point)
        {
            return (point - Location).Rotate(-GeometryUtilities.ConvertToRadians(Rotation));
        }

        /// <summary>
        /// Transforms point from internal coordinate system extracted from sizes of <see cref="CompositeBlockPartBase"/> instances in <see cref="Elements"/>
        /// to external coordinate system.
        /// </summary>
        /// <param name="point">A point in internal coordinate system.</param>
        /// <returns>A point in external coordinate system.</returns>
        public Vector2D ToExternalCoords(Vector2D point)
        {
            // Rotates around the internal origin and then translates to Location.
            return Location + point.Rotate(GeometryUtilities.ConvertToRadians(Rotation));
        }

        /// <summary>
        /// Called when absolute size is changed.
        /// </summary>
        protected internal override void OnLayout()
        {
            base.OnLayout();
            // Offsets are recalculated before the parts are invalidated, so the parts redraw with
            // the new offsets.
            RecalcOffsets();
            InvalidateParts();
            Invalidate(InvalidateMode.Children);
        }

        /// <summary>
        /// Recalculates all offstes in <see cref="Elements"/> elements.
        /// </summary>
        protected void RecalcOffsets()
        {
            // Each part gets the sums of the portions and fixed sizes of all parts before it. For
            // example, parts (scalable 1, fixed 20, scalable 2) get relative offsets 0, 1, 1 and
            // absolute offsets 0, 0, 20. The totals are 3 and 20.
            double offset = 0, fixedSizeOffset = 0;
            foreach (CompositeBlockPartBase part in Elements)
            {
                part.RelativeOffset = offset;
                part.AbsoluteOffset = fixedSizeOffset;
                //step
                ScalableCompositeBlockPart scalablePart = part as ScalableCompositeBlockPart;
                // A part that is neither scalable nor fixed size adds nothing to either sum.
                if (scalablePart != null)
                {
                    offset += scalablePart.Portion;
                }
                else
                {
                    FixedSizeCompositeBlockPart fixedSizePart = part as FixedSizeCompositeBlockPart;
                    if (fixedSizePart != null)
                    {
                        fixedSizeOffset += fixedSizePart.Size;
                    }
                }
            }
            SumRelative = offset;
            SumAbsolute = fixedSizeOffset;
        }

        /// <summary>
        /// Recalculates all the offsets after collection is changed and invalidates shape.
        /// </summary>
        protected override void OnElementsCollectionChanged()
        {
            base.OnElementsCollectionChanged();
            // Adding, removing or reordering parts changes the offsets, so a full layout pass
            // runs.
            OnLayout();
        }

        /// <summary>
        /// A getter of the block's bounding box.
        /// </summary>
        /// <returns>A bounding box.</returns>
        public override Rectangle2D GetBoundingBox()
        {
            // The bounds take rotation into account, so they enclose the rotated rectangle.
            return new LogicalBounds(Location, Size, Rotation).GetBoundingBox();
        }

        /// <summary>
        /// A key for <see cref="Location"/>, registerd by <see cref="AutomatedTypesRegistry.Register(AutomatedTypeBuilder)"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey LocationPropertyKey = new AutomatedPropertyKey(new Vector2D());
        /// <summary>
        /// A key for <see cref="Size"/>, registerd by <see cref="AutomatedTypesRegistry.Register(AutomatedTypeBuilder)"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey SizePropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
        /// <summary>
        /// A key for <see cref="Rotation"/>, registerd by <see cref="AutomatedTypesRegistry.Register(AutomatedTypeBuilder)"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();
    }
}
