/*
 * Lets the user edit the fill of the current fill source. It only acts when the fill editor
 * service's source wraps a fill property. In that case it builds a fill adorner for that property,
 * and a drag returns a gradient-creation operation instead of moving anything. SwitchOn builds the
 * adorner and subscribes to the service's property changes. Each Source change repaints the view
 * and rebuilds the adorner, and SwitchOff unsubscribes. The overlay draws the source's fill bounds
 * first, then the base overlay on top.
 */
using System.ComponentModel;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class AnimationFillTool : AnimationSelectToolCore
    {
        private FillAdorner adorner;

        public AnimationFillTool(IContainer container) : base(container)
        {
            Service = Container.Resolve<FillEditorService>();
        }

        public FillEditorService Service
        {
            get;
        }

        protected override Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect)
        {
            // Only a fill-property source yields a property; any other source, or a null one,
            // leaves property null, so this returns null.
            var property = (Service.Source as FillEditorService.FillPropertyFillSource)?.Property;
            if (property != null)
            {
                return new AnimationCreateGradientOperation(Container, Service, property);
            }

            return null;
        }

        /// <summary>
        /// Empty body: this tool never moves the selected elements itself.
        /// </summary>
        protected override void MoveSelection(Vector2D delta)
        {
        }

        public override void SwitchOn()
        {
            base.SwitchOn();
            // The adorner is built before subscribing, so the tool starts with an adorner that
            // matches the source it sees on switch-on.
            UpdateAdorner();
            Service.PropertyChanged += Service_PropertyChanged;
        }

        private void UpdateAdorner()
        {
            var property = (Service.Source as FillEditorService.FillPropertyFillSource)?.Property;
            if (property != null)
            {
                adorner = new FillAdorner(Container, Service, property);
            }
            else
            {
                adorner = null;
            }
        }

        private void Service_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Source change rebuilds the adorner; other property changes of the service are
            // ignored here.
            if (e.PropertyName == nameof(Service.Source))
            {
                ViewModel?.DrawingView?.InvalidateView();
                UpdateAdorner();
            }
        }

        public override void SwitchOff()
        {
            base.SwitchOff();
            // Undoes the SwitchOn subscription; the adorner field is left as it was.
            Service.PropertyChanged -= Service_PropertyChanged;
        }

        protected override Adorner AdornerGroup
        {
            get
            {
                return adorner;
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            Service.Source.DrawFillBounds(context);
            base.DrawOverlay(context);
        }
    }
}
