/*
 * Base for interactive handles drawn over one drawing element. Activate hooks the element's
 * property-change and invalidation events, and Deactivate unhooks them; each event is routed into
 * a virtual hook that subclasses override, and the two calls must alternate. Visibility comes from
 * an optional predicate, which is run again whenever the element reports a change to one of the
 * comma-separated trigger names. The mouse hooks track hover and press, so the adorner stays the
 * service's current adorner and keeps its cursor override while either holds. CreateAdornerControl
 * builds the bound view control that subclasses style.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public abstract class Adorner : Observable
    {
        private ChangeTracker changeTracker;
        private ISnapService snapService;
        private Func<bool> getIsVisible;
        private bool isLocked;

        /// <summary>
        /// View and ViewSurface are read from the view service once, here, and are kept as they
        /// were at construction.
        /// </summary>
        public Adorner(IContainer container, IDrawingElement element)
        {
            Container = container;
            Element = element;
            View = container.Resolve<IViewService>().View;
            ViewSurface = container.Resolve<IViewService>().ViewSurface;
            AdornersService = container.Resolve<AdornersService>();
        }

        public IContainer Container
        {
            get;
            private set;
        }

        public IDrawingElement Element
        {
            get;
            private set;
        }

        public View View
        {
            get;
            private set;
        }

        public IViewSurface ViewSurface
        {
            get;
            private set;
        }

        public AdornersService AdornersService
        {
            get;
            private set;
        }

        /// <summary>
        /// Resolved on first read and then cached, so construction does not need a ChangeTracker in
        /// the container yet; SnapService below works the same way.
        /// </summary>
        public ChangeTracker ChangeTracker
        {
            get
            {
                if(changeTracker == null)
                    changeTracker = Container.Resolve<ChangeTracker>();
                return changeTracker;
            }
        }

        public ISnapService SnapService
        {
            get
            {
                if(snapService == null)
                    snapService = Container.Resolve<ISnapService>();
                return snapService;
            }
        }

        public bool IsActive
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts true, so an adorner without a predicate is visible before any trigger fires.
        /// </summary>
        private bool isVisible = true;
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            private set
            {
                if(value != isVisible)
                {
                    isVisible = value;
                    RaisePropertyChanged("IsVisible");
                }
            }
        }

        /// <summary>
        /// With no predicate the adorner is visible. The setter raises IsVisible only when the
        /// result actually differs.
        /// </summary>
        private void UpdateIsVisible()
        {
            if(GetIsVisible != null)
                IsVisible = GetIsVisible();
            else
                IsVisible = true;
        }


        /// <summary>
        /// A new predicate is evaluated at once. Assigning the same delegate again does nothing.
        /// </summary>
        public Func<bool> GetIsVisible
        {
            get
            {
                return getIsVisible;
            }
            set
            {
                if(getIsVisible != value)
                {
                    getIsVisible = value;
                    UpdateIsVisible();
                }
            }
        }

        /// <summary>
        /// Stored already split, e.g. "Width,Height" becomes two names. Each name is compared
        /// exactly, spacing and case included, so " Height" would not match Height.
        /// </summary>
        private string[] isVisibleTriggers = new string[0];
        public string IsVisibleTriggers
        {
            get
            {
                return string.Join(",", isVisibleTriggers);
            }
            set
            {
                // Null is rejected. Split on ',' keeps empty entries.
                if(value == null)
                    throw new ArgumentNullException();
                isVisibleTriggers = value.Split(',');
            }
        }

        public virtual string ToolTip
        {
            get
            {
                return null;
            }
        }

        public bool IsLocked
        {
            get
            {
                return isLocked;
            }
            protected set
            {
                if(isLocked != value)
                {
                    isLocked = value;
                    RaisePropertyChanged("IsLocked");
                }
            }
        }

        /// <summary>
        /// Throws InvalidOperationException if already active. OnActivate runs with IsActive
        /// already true and both element events attached.
        /// </summary>
        internal void Activate()
        {
            if(IsActive)
                throw new InvalidOperationException();
            IsActive = true;
            (Element as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += PointAdorner_PropertyChanged;
            Element.Invalidated += Element_Invalidated;
            OnActivate();
        }

        private void Element_Invalidated(object sender, InvalidateNotification e)
        {
            OnElementInvalidated(e.Element, e.Mode);
        }

        protected virtual void OnActivate()
        {
        }

        /// <summary>
        /// Mirrors Activate and throws unless active. It detaches the same handlers, so an inactive
        /// adorner stops reacting to the element.
        /// </summary>
        internal void Deactivate()
        {
            if(!IsActive)
                throw new InvalidOperationException();
            IsActive = false;
            (Element as System.ComponentModel.INotifyPropertyChanged).PropertyChanged -= PointAdorner_PropertyChanged;
            Element.Invalidated -= Element_Invalidated;
            OnDeactivate();
        }

        protected virtual void OnDeactivate()
        {
        }

        private void PointAdorner_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnElementPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// The base behaviour re-evaluates visibility on the first matching trigger name; overrides
        /// must call it to keep that.
        /// </summary>
        protected virtual void OnElementPropertyChanged(string propertyName)
        {
            foreach(var n in isVisibleTriggers)
            {
                if(n == propertyName)
                {
                    UpdateIsVisible();
                    break;
                }
            }
        }

        protected virtual void OnElementInvalidated(IDrawingElement invalidatedElement, InvalidateMode mode)
        {
        }

        protected internal virtual void UpdatePosition()
        {
        }

        /// <summary>
        /// Hover and press are tracked separately, so a drag that leaves the adorner keeps it
        /// current. For example, after MouseDown then MouseLeave, isMouseIn is false but
        /// isMousePressed is true, so CurrentAdorner stays this until MouseUp.
        /// </summary>
        private bool isMouseIn;
        private bool isMousePressed;
        public virtual void MouseEnter(MouseData data)
        {
            isMouseIn = true;
            UpdateCursor();
            UpdateCurrentAdorner();
        }

        private void UpdateCurrentAdorner()
        {
            if (isMouseIn || isMousePressed)
                AdornersService.CurrentAdorner = this;
            else
                AdornersService.CurrentAdorner = null;
        }

        public virtual void MouseLeave(MouseData data)
        {
            isMouseIn = false;
            UpdateCursor();
            UpdateCurrentAdorner();
        }

        public virtual void MouseDown(MouseData data)
        {
            isMousePressed = true;
            UpdateCursor();
            UpdateCurrentAdorner();
        }

        /// <summary>
        /// Move changes no state here; subclasses do any dragging.
        /// </summary>
        public virtual void MouseMove(MouseData data)
        {
        }

        public virtual void MouseUp(MouseData data)
        {
            isMousePressed = false;
            UpdateCursor();
            UpdateCurrentAdorner();
        }

        /// <summary>
        /// The override is registered with this adorner as its owner. Clearing passes null for both
        /// the style and the owner.
        /// </summary>
        private void UpdateCursor()
        {
            if(isMouseIn || isMousePressed)
                ViewSurface.SetCursorOverride(GetCursorStyle(), this);
            else
                ViewSurface.SetCursorOverride(null, null);
        }

        protected virtual Style GetCursorStyle()
        {
            return CursorStyles.Select;
        }

        /// <summary>
        /// The data context is the adorner itself, so the paths below resolve against its View,
        /// IsVisible and IsLocked. All four bindings are one-way, so the control never writes back.
        /// IsVisible passes through BoolToVisibilityConverter.
        /// </summary>
        protected AdornerControl CreateAdornerControl()
        {
            AdornerControl adornerControl = new AdornerControl();
            adornerControl.DataContext = this;
            adornerControl.Adorner = this;
            BindingHelper.SetBinding(adornerControl, AdornerControl.ZoomScaleProperty, "View.Zoom.Scale", null, null, BindingMode.OneWay);
            BindingHelper.SetBinding(adornerControl, AdornerControl.OriginProperty, "View.Origin", null, null, BindingMode.OneWay);
            BindingHelper.SetBinding(adornerControl, FrameworkElement.VisibilityProperty, "IsVisible", new BoolToVisibilityConverter(), null, BindingMode.OneWay);
            BindingHelper.SetBinding(adornerControl, AdornerControl.IsLockedProperty, "IsLocked", null, null, BindingMode.OneWay);
            return adornerControl;
        }

        public abstract FrameworkElement CreateUIElement();
    }
}
