/*
 * Base for an outline row bound to one drawing element. Init stores the container, the element
 * passed as key and the selection service, and then calls the OnInit hook. Selection moves in two
 * directions: setting IsSelected pushes an add or remove to the selection service, while
 * UpdateIsSelected reads the service's state without writing back. The current-layer flag changes
 * only through UpdateIsCurrentLayer. Each state change raises PropertyChanged only when the value
 * actually differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public abstract class ElementOutlineBase : Observable, IElementOutline, Dispatch.IStatefulImplementation
    {
        bool isOutlineExpanded;
        bool isSelected;

        public abstract string OutlineName { get; }

        public abstract bool IsOutlineHasChildren { get; }

        public abstract int OutlineLevel { get; }

        public void Init(IContainer container, object key)
        {
            this.Container = container;
            // The key is cast with as, so a key that is not an IDrawingElement leaves
            // DesignedElement null.
            this.DesignedElement = key as IDrawingElement;
            this.SelectionService = Container.Resolve<SelectionService>();
            // Runs last so that overrides can use Container, DesignedElement and SelectionService.
            OnInit();
        }

        protected virtual void OnInit()
        {
        }

        public IContainer Container { get; private set; }

        public IDrawingElement DesignedElement { get; private set; }

        public SelectionService SelectionService { get; private set; }

        public bool IsOutlineExpanded
        {
            get { return isOutlineExpanded; }
            set
            {
                if (isOutlineExpanded != value)
                {
                    isOutlineExpanded =value;
                    RaisePropertyChanged(nameof(IsOutlineExpanded));
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if(isSelected != value)
                {
                    isSelected = value;
                    // The field is set before the service is called, so if the service then calls
                    // back through UpdateIsSelected, the values already agree and no second
                    // notification is raised.
                    if (value)
                    {
                        SelectionService.Select(DesignedElement, SelectionMode.Add);
                    }
                    else
                    {
                        SelectionService.Select(DesignedElement, SelectionMode.Remove);
                    }
                    RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }

        public void UpdateIsSelected()
        {
            bool value = SelectionService.Selection.Contains(DesignedElement);
            if(isSelected != value)
            {
                isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsLayer
        {
            get
            {
                return DesignedElement is ILayer;
            }
        }

        public bool IsCurrentLayer { get; private set; }

        public void UpdateIsCurrentLayer(ILayer currentLayer)
        {
            // Both sides are interface-typed, so == is a reference comparison; a null currentLayer
            // matches only a null DesignedElement.
            bool value = DesignedElement == currentLayer;
            if (IsCurrentLayer != value)
            {
                IsCurrentLayer = value;
                RaisePropertyChanged(nameof(IsCurrentLayer));
            }
        }
    }
}
