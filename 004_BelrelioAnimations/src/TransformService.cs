/*
 * Exposes the transform of the current selection as bindable properties and commands. Selection
 * changes and CompositionMode toggles rebuild TransformTarget: no target for an empty or
 * non-element selection, a single-element target for one item, and for several either a grouped
 * composition target or a primary-element fan-out target. UpdateTransform then refreshes the
 * derived state and raises change notifications for each transform field. Property setters wrap
 * each change in a ChangeTracker transaction and invalidate the drawing view, while Scale,
 * SetRelativePivot and the flip commands compute geometry from bounds, pivot and pointer position.
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class TransformService : ViewModel
    {
        public TransformService(IContainer container)
            : base(container)
        {
            this.SelectionService = Container.Resolve<SelectionService>();
            this.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            this.ChangeTracker = Container.Resolve<ChangeTracker>();
            this.ChangeTracker.StateChanged += ChangeTracker_StateChanged;

            this.ViewService = Container.Resolve<IViewService>();
        }

        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {

        }

        public SelectionService SelectionService { get; }

        public ChangeTracker ChangeTracker { get; }

        public IViewService ViewService { get; }

        private bool compositionMode;

        /// <summary>
        /// Switching rebuilds the target at once, so a selection of several elements changes
        /// between grouped and per-element behaviour without being reselected.
        /// </summary>
        public bool CompositionMode
        {
            get => compositionMode;
            set
            {
                if (compositionMode != value)
                {
                    compositionMode = value;
                    RaisePropertyChanged(nameof(CompositionMode));
                    Invalidate();
                    UpdateSelection();
                }
            }
        }
        
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void Invalidate()
        {
            this.ViewService.ViewModel?.DrawingView.InvalidateView();
        }

        private void UpdateSelection()
        {
            if (SelectionService.IsEmpty || !SelectionService.IsAssignable(typeof(Element)))
            {
                TransformTarget = null;
            }
            else if (SelectionService.Selection.Count == 1)
            {
                // A single item takes this path even in composition mode; only selections of two
                // or more reach the composition choice.
                TransformTarget = new ElementVisualTransformTarget(SelectionService.PrimarySelection as Element);
            }
            else
            {
                if (compositionMode)
                {
                    TransformTarget = new CompositionVisualTransformTarget(SelectionService.Selection.OfType<Element>());
                }
                else
                {
                    TransformTarget = new MultipleVisualTransformTarget(SelectionService.PrimarySelection as Element, SelectionService.Selection.OfType<Element>());
                }
            }

            UpdateTransform();
        }

        public void UpdateTransform()
        {
            // When the target is null, FullBoundingBox is not recomputed and keeps its last value,
            // which FlipX and FlipY still read.
            IsEmpty = TransformTarget == null;

            if (!IsEmpty)
                FullBoundingBox = TransformTarget.GetGlobalBoundingBox();

            RaisePropertyChanged(nameof(IsEmpty));
            RaisePropertyChanged(nameof(FullBoundingBox));
            RaisePropertyChanged(nameof(OffsetX));
            RaisePropertyChanged(nameof(OffsetY));
            RaisePropertyChanged(nameof(ScaleX));
            RaisePropertyChanged(nameof(ScaleY));
            RaisePropertyChanged(nameof(SkewX));
            RaisePropertyChanged(nameof(SkewY));
            RaisePropertyChanged(nameof(PivotX));
            RaisePropertyChanged(nameof(PivotY));
            RaisePropertyChanged(nameof(Rotation));
            RaisePropertyChanged(nameof(IsEnabled));
            UpdateCommands();
        }

        public ITransformTarget TransformTarget { get; private set; }
        public double OffsetX
        {
            get
            {
                return TransformTarget?.OffsetX ?? 0.0;
            }
            set
            {
                // The transaction is opened even when no target exists, so every set yields a
                // begin and commit pair.
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.OffsetX = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double OffsetY
        {
            get
            {
                return TransformTarget?.OffsetY ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.OffsetY = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double ScaleX
        {
            get
            {
                // Scale is shown as a percentage: a target ScaleX of 1.5 reads as 150, and no
                // target reads as 0.
                return (TransformTarget?.ScaleX ?? 0.0) * 100.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                {
                    // oldScaleX holds the ratio of the new scale to the current one: at 100
                    // percent, entering 200 gives 2, so ScaleX becomes 2 and, with KeepAspect,
                    // ScaleY is doubled too.
                    var oldScaleX = value/100.0/TransformTarget.ScaleX;
                    TransformTarget.ScaleX = value/100.0;

                    if (KeepAspect)
                    {
                        TransformTarget.ScaleY *= oldScaleX;
                    }
                }

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double ScaleY
        {
            get
            {
                return (TransformTarget?.ScaleY ?? 0.0) * 100.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                {
                    var oldScaleY = value/100.0/TransformTarget.ScaleY;
                    TransformTarget.ScaleY = value/100.0;

                    if (KeepAspect)
                    {
                        TransformTarget.ScaleX *= oldScaleY;
                    }
                }

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double SkewX
        {
            get
            {
                return TransformTarget?.SkewX ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.SkewX = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double SkewY
        {
            get
            {
                return TransformTarget?.SkewY ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.SkewY = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double Rotation
        {
            get
            {
                return TransformTarget?.Rotation ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.Rotation = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double PivotX
        {
            get
            {
                return TransformTarget?.PivotX ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                // Pivot writes go straight to the target; for the composition target they move no
                // element.
                if (TransformTarget != null)
                    TransformTarget.PivotX = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        public double PivotY
        {
            get
            {
                return TransformTarget?.PivotY ?? 0.0;
            }
            set
            {
                ChangeTracker.BeginTransaction();

                if (TransformTarget != null)
                    TransformTarget.PivotY = value;

                ChangeTracker.CommitTransaction();
                Invalidate();
            }
        }

        private bool keepAspect;
        public bool KeepAspect
        {
            get => keepAspect;
            set
            {
                if (value != keepAspect)
                {
                    keepAspect = value;
                    RaisePropertyChanged(nameof(KeepAspect));
                }
            }
        }

        public bool IsEnabled => TransformTarget != null;
        public bool IsEmpty { get; private set; }
        public Rectangle2D FullBoundingBox { get; private set; }

        public Vector2D WorldPivot
        {
            get
            {
                // Needs a target, since TransformTarget is dereferenced without a check; pivot
                // plus offset is mapped from transform space to world.
                return TransformTarget.ToWorldSpace(new Vector2D(PivotX + OffsetX, PivotY + OffsetY));
            }
        }

        [Command]
        public void SetRelativePivot(string position)
        {
            // position is two space-separated words, horizontal then vertical, such as "left top"
            // for (0, 0); any other word keeps 0.5, and a single word fails at parts[1].
            var parts = position.Split(' ');
            double relativeX = 0.5;
            double relativeY = 0.5;

            switch (parts[0])
            {
                case "left": relativeX = 0.0; break;
                case "right": relativeX = 1.0; break;
            }

            switch (parts[1])
            {
                case "top": relativeY = 0.0; break;
                case "bottom": relativeY = 1.0; break;
            }

            if (TransformTarget != null)
            {
                ChangeTracker.BeginTransaction();

                var rect = TransformTarget.GetBoundingBoxInSelfSpace();
                // The delta moves the current pivot onto the chosen point of the self-space
                // bounds: Left 0, Width 100, pivot x 50 and "right" give delta x 50.
                var delta = new Vector2D(rect.Left + rect.Width * relativeX - PivotX, rect.Top + rect.Height * relativeY - PivotY);
                TransformTarget.MovePivot(delta);

                ChangeTracker.CommitTransaction();
            }
        }

        [Command]
        public void FlipX()
        {
            var center = FullBoundingBox.Center;
            // A translation of the box center to the origin, a mirror across the vertical axis and
            // a translation back, so the flip is about FullBoundingBox's center.
            var transform = AffineTransform.CreateTranslateTransform(-center) * AffineTransform.CreateScaleTransform(new Vector2D(-1.0, 1.0)) * AffineTransform.CreateTranslateTransform(center);
            TransformSelection(transform);
        }

        public bool FlipXIsEnabled => IsEnabled;

        [Command]
        public void FlipY()
        {
            var center = FullBoundingBox.Center;
            var transform = AffineTransform.CreateTranslateTransform(-center) * AffineTransform.CreateScaleTransform(new Vector2D(1.0, -1.0)) * AffineTransform.CreateTranslateTransform(center);
            TransformSelection(transform);
        }

        public bool FlipYIsEnabled => IsEnabled;

        /// <summary>
        /// Works on the selected elements directly rather than through TransformTarget: each
        /// element's visual transform is combined with the flip and its parent's element system,
        /// and ApplyTransform writes it back, all within one transaction.
        /// </summary>
        private void TransformSelection(AffineTransform transform)
        {
            ChangeTracker.BeginTransaction();

            foreach (var element in SelectionService.Selection.OfType<Element>())
            {
                var transform0 = element.GetVisualTransform();

                var transform1 = TransformTreeUtilities.ToElementSystem(element.Parent);

                var transform2 = transform0 * (transform * transform1);

                TransformUtilities.ApplyTransform(element, transform2);
            }

            ChangeTracker.CommitTransaction();
        }

        public Vector2D GetAnchorPoint(Vector2D relativePoint)
        {
            if (this.TransformTarget != null)
                return this.TransformTarget.GetAnchorPoint(relativePoint);

            return Vector2D.Empty;
        }

        private Vector2D GetPivotPointInSelfSpace(Vector2D relativePoint)
        {
            // Relative point (0.5, 0.5) gives the center of the target's self-space bounds.
            var rect = TransformTarget.GetBoundingBoxInSelfSpace();
            return rect.TopLeft + rect.Size.MultiplyComponents(relativePoint);
        }

        /// <summary>
        /// Derives new scale factors from a dragged handle: relativeAnchor names the handle's place
        /// on the bounds, position is the pointer, and ignoreX or ignoreY freeze an axis. Values
        /// are written straight to the target, without the transaction and view invalidation that
        /// the ScaleX and ScaleY properties add.
        /// </summary>
        public void Scale(Vector2D relativeAnchor, Vector2D position, bool keepAspect, bool ignoreX, bool ignoreY)
        {
            var pivot = new Vector2D(PivotX, PivotY);
            // The anchor is where the pivot sits after the offset; scaling is measured from it.
            var anchor = pivot + new Vector2D(OffsetX, OffsetY);

            // The target's transform without its scale, with SkewX, SkewY and Rotation passed
            // through ConvertToRadians; its inverse takes the pointer and anchor back into
            // unscaled self space, where scale on each axis is a ratio of distances.
            var offsetTransform = AffineTransform.CreateTranslateTransform(-pivot) *
                                  AffineTransform.CreateSkewTransform(GeometryUtilities.ConvertToRadians(SkewX), GeometryUtilities.ConvertToRadians(SkewY)) *
                                  AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(Rotation)) *
                                  AffineTransform.CreateTranslateTransform(new Vector2D(OffsetX, OffsetY)) *
                                  AffineTransform.CreateTranslateTransform(pivot);

            var bounds = TransformTarget.GetBoundingBoxInSelfSpace();
            var p = TransformTarget.ToTransformSpace(position);

            p = offsetTransform.Inverse().Apply(p);
            anchor = offsetTransform.Inverse().Apply(anchor);
            var formAnchor = bounds.TopLeft + bounds.Size.MultiplyComponents(relativeAnchor);

            double scaleX = TransformTarget.ScaleX;
            double scaleY = TransformTarget.ScaleY;

            bool isScaleXSet = false, isScaleYSet = false;

            // The 0.001 test skips an axis where the handle lies on the anchor, such as the X of a
            // top-middle handle with a centered pivot, leaving that axis at its current scale.
            // Example: anchor x 50, handle x 100 and pointer x 150 give (50 - 150) / (50 - 100) =
            // 2; a pointer on the far side of the anchor gives a negative factor.
            if (!ignoreX && Math.Abs(anchor.X - formAnchor.X) > 0.001)
            {
                scaleX = (anchor.X - p.X) / (anchor.X - formAnchor.X);
                isScaleXSet = true;
            }

            if (!ignoreY && Math.Abs(anchor.Y - formAnchor.Y) > 0.001)
            {
                scaleY = (anchor.Y - p.Y) / (anchor.Y - formAnchor.Y);
                isScaleYSet = true;
            }

            // Aspect is kept by one factor relative to the current scales: a single computed axis
            // supplies it, and with both computed the larger wins, so computed 2 and 1.5 at
            // current 1 and 1 give 2 on both axes. With neither computed, the factor stays 1.
            if (keepAspect)
            {
                double cScale = 1.0;

                if (!isScaleXSet)
                {
                    cScale = scaleY / TransformTarget.ScaleY;
                }
                else if (!isScaleYSet)
                {
                    cScale = scaleX / TransformTarget.ScaleX;
                }
                else
                {
                    cScale = Math.Max(scaleY / TransformTarget.ScaleY, scaleX / TransformTarget.ScaleX);
                }

                scaleX = cScale * TransformTarget.ScaleX;
                scaleY = cScale * TransformTarget.ScaleY;
            }

            TransformTarget.ScaleX = scaleX;
            TransformTarget.ScaleY = scaleY;
        }
    }

}
