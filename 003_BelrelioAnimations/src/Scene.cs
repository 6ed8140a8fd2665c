/*
 * Defines the root element of an animation drawing. It is a composite element with a size, grid
 * and time-snapping settings, a timeline collection, and the current layer, timeline and time
 * being edited. Settings go through SetProperty with an InvalidateMode that says whether the
 * drawing must refresh. The current-selection properties only raise change notification. The
 * conversion methods map lengths between object and drawing units; the plain versions apply Scale
 * and the Scene versions leave it out.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Scene")]
    public partial class Scene : CompositeElement, IRootDrawingElement
    {
        /// <summary>
        /// Width and height start at 0, so Bounds is empty until both are set.
        /// </summary>
        double width, height;
        /// <summary>
        /// Scale is a plain public field: changing it raises no notification and carries no
        /// StoredProperty attribute. ToObjectUnits divides by it.
        /// </summary>
        public double Scale = 1.0;
        double gridSpacing = 20;

        bool showGrid = true;
        bool snapToGrid = true;
        bool dynamicGrid = false;
        bool snapToTime = true;
        /// <summary>
        /// The starting value matches the DefaultValue(100) declared on TimeStep.
        /// </summary>
        int timeStep = 100;

        Layer currentLayer;
        SceneTimeline currentTimeline;
        int  currentTime;


        public Scene()
        {
            Timelines = new SceneTimelineCollection(this);
        }

        /// <summary>
        /// Bounds is rebuilt on every read from Width and Height, always anchored at the origin.
        /// </summary>
        public Rectangle2D Bounds => new Rectangle2D(0, 0, Width, Height);

        [StoredProperty()]
        public double Width
        {
            get => width;
            // Size changes use InvalidateMode.All, so anything depending on the scene size is
            // invalidated.
            set => SetProperty(ref width, value, InvalidateMode.All, nameof(Width));
        }

        [StoredProperty()]
        public double Height
        {
            get => height;
            set => SetProperty(ref height, value, InvalidateMode.All, nameof(Height));

        }


        /// <summary>
        /// DrawingMeasureUnit is fixed to Pixel, so both sides of every ConvertTo call in the
        /// conversion methods are Pixel.
        /// </summary>
        public MeasureUnit DrawingMeasureUnit => MeasureUnit.Pixel;

        [StoredProperty()]
        public double GridSpacing
        {
            get => gridSpacing;
            // Grid spacing and grid visibility invalidate everything, because they change what is
            // drawn.
            set => SetProperty(ref gridSpacing, value, InvalidateMode.All, nameof(GridSpacing));
        }

        [StoredProperty()]
        public bool ShowGrid
        {
            get => showGrid;
            set => SetProperty(ref showGrid, value, InvalidateMode.All, nameof(ShowGrid));
        }

        [StoredProperty()]
        public bool SnapToGrid
        {
            get => snapToGrid;
            // Snapping and dynamic-grid flags use InvalidateMode.None, because they affect editing
            // behaviour rather than the drawn result.
            set => SetProperty(ref snapToGrid, value, InvalidateMode.None, nameof(SnapToGrid));
        }

        [StoredProperty()]
        public bool DynamicGrid
        {
            get => dynamicGrid;
            set => SetProperty(ref dynamicGrid, value, InvalidateMode.None, nameof(DynamicGrid));
        }
        [StoredProperty()]
        public bool SnapToTime
        {
            get => snapToTime;
            set => SetProperty(ref snapToTime, value, InvalidateMode.None, nameof(SnapToTime));
        }

        [StoredProperty()]
        [DefaultValue(100)]
        public int TimeStep
        {
            get => timeStep;
            set => SetProperty(ref timeStep, value, InvalidateMode.None, nameof(TimeStep));
        }

        [StoredProperty(PropertyStoreMode.Reference)]
        public Layer CurrentLayer
        {
            get => currentLayer;
            set
            {
                // Assigning the same layer raises nothing. This setter bypasses SetProperty, so no
                // invalidation happens either.
                if (currentLayer != value)
                {
                    currentLayer = value;
                    RaisePropertyChanged(nameof(CurrentLayer));
                }
            }
        }

        /// <summary>
        /// The explicit interface member returns the same layer as the typed property.
        /// </summary>
        ILayer IRootDrawingElement.CurrentLayer => CurrentLayer;

        /// <summary>
        /// Timelines is get-only and is created once in the constructor with this scene as its
        /// owner.
        /// </summary>
        [StoredProperty()]
        public SceneTimelineCollection Timelines { get; }

        [StoredProperty(PropertyStoreMode.Reference)]
        public SceneTimeline CurrentTimeline
        {
            get => currentTimeline;
            set
            {
                if (currentTimeline != value)
                {
                    currentTimeline = value;
                    RaisePropertyChanged(nameof(CurrentTimeline));
                }
            }

        }
        [StoredProperty()]
        public int CurrentTime
        {
            get => currentTime;
            set
            {
                // The time is stored as given, with no clamping or snapping to TimeStep.
                if (currentTime != value)
                {
                    currentTime = value;
                    RaisePropertyChanged(nameof(CurrentTime));
                }
            }

        }

        SceneTimeline initialState;
        [StoredProperty()]
        public SceneTimeline InitialState
        {
            get => initialState;
            // InitialState is assigned through SetOwnedProperty, unlike the other settings, which
            // use SetProperty.
            set => SetOwnedProperty(ref initialState, value, InvalidateMode.None, nameof(InitialState));
        }

        private bool isAnimateMode;
        /// <summary>
        /// IsAnimateMode carries no StoredProperty attribute, unlike its neighbours, and only
        /// raises change notification.
        /// </summary>
        public bool IsAnimateMode
        {
            get => isAnimateMode;
            set
            {
                if (isAnimateMode != value)
                {
                    isAnimateMode = value;
                    RaisePropertyChanged(nameof(IsAnimateMode));
                }
            }
        }


        public override IReadOnlyList<string> SupportedEvents => Belrelio.Animations.Events.SceneEvents;

        /// <summary>
        /// The pixel length is multiplied by Scale. Example: with Scale 0.5, a length of 10 becomes
        /// 5.
        /// </summary>
        public double ToDrawingUnits(double lenght)
        {
            return Belrelio.Drawing.MeasureUnit.Pixel.ConvertTo(DrawingMeasureUnit, lenght) * Scale;
        }

        /// <summary>
        /// Same conversion as ToDrawingUnits, but without applying Scale.
        /// </summary>
        public double ToSceneDrawingUnits(double lenght)
        {
            return Belrelio.Drawing.MeasureUnit.Pixel.ConvertTo(DrawingMeasureUnit, lenght);
        }


        /// <summary>
        /// ToDrawingUnits(double) already applies Scale, so Scale 2 maps (10,0) to (20,0).
        /// </summary>
        public Vector2D ToDrawingUnits(Vector2D vector)
        {
            return new Vector2D(ToDrawingUnits(vector.X), ToDrawingUnits(vector.Y));
        }

        public Rectangle2D ToDrawingUnits(Rectangle2D rect)
        {
            // Scale is applied once to location and size, through the vector conversion.
            return new Rectangle2D(ToDrawingUnits(rect.Location), ToDrawingUnits(rect.Size));
        }

        /// <summary>
        /// This is the inverse of ToDrawingUnits. Example: with Scale 0.5, a length of 5 becomes
        /// 10, so the round trip returns the original length.
        /// </summary>
        public double ToObjectUnits(double lenght)
        {
            return DrawingMeasureUnit.ConvertTo(MeasureUnit.Pixel, lenght) / Scale;
        }

        public double ToSceneObjectUnits(double lenght)
        {
            return DrawingMeasureUnit.ConvertTo(MeasureUnit.Pixel, lenght);
        }


        /// <summary>
        /// The scene reports itself as separable.
        /// </summary>
        public override bool Inseparable => false;

        /// <summary>
        /// Double dispatch sends the visitor to its Scene overload.
        /// </summary>
        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }

        /// <summary>
        /// The empty override makes moving the scene itself have no effect.
        /// </summary>
        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
        }

    }


}
