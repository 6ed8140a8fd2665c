/*
 * Serves as the base for an outline row that stands for one drawing element. Init must run first:
 * it sets Container, DesignedElement and SelectionService, then calls OnInit so subclasses can use
 * them. IsSelected pushes a change into SelectionService. UpdateIsSelected and
 * UpdateIsCurrentLayer pull state in from outside and only raise change notices.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing;

public abstract class ElementOutlineBase : Observable, IElementOutline, IStatefulImplementation
{
    private bool isOutlineExpanded;
    private bool isSelected;

    public void Init(IContainer container, object key)
    {
        Container = container;
        // DesignedElement is null when the key is not an IDrawingElement.
        DesignedElement = key as IDrawingElement;
        SelectionService = Container.Resolve<SelectionService>();
        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    public abstract string OutlineName { get; }

    public IContainer? Container { get; private set; }

    public IDrawingElement? DesignedElement { get; private set; }

    public SelectionService? SelectionService { get; private set; }

    public abstract bool IsOutlineHasChildren { get; }

    public bool IsOutlineExpanded
    {
        get => isOutlineExpanded;
        set
        {
            if (isOutlineExpanded != value)
            {
                isOutlineExpanded = value;
                RaisePropertyChanged(nameof(IsOutlineExpanded));
            }
        }
    }

    public bool IsSelected
    {
        get => isSelected;
        set
        {
            if (isSelected != value)
            {
                // The field is set before SelectionService is told, so an UpdateIsSelected call
                // made in answer to the selection change finds the value already matching and
                // raises no second notice.
                isSelected = value;

                if (value)
                {
                    SelectionService!.Select(DesignedElement, SelectionMode.Add);
                }
                else
                {
                    SelectionService!.Select(DesignedElement, SelectionMode.Remove);
                }

                RaisePropertyChanged(nameof(IsSelected));
            }
        }
    }

    public void UpdateIsSelected()
    {
        // The field is set directly rather than through IsSelected, so syncing from the service
        // does not call back into it.
        bool newValue = SelectionService!.Selection.Contains(DesignedElement);
        if (newValue != isSelected)
        {
            isSelected = newValue;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    public bool IsLayer => DesignedElement is ILayer;

    public bool IsCurrentLayer { get; private set; }

    public void UpdateIsCurrentLayer(ILayer? currentLayer)
    {
        bool newValue = DesignedElement == currentLayer;
        if (IsCurrentLayer != newValue)
        {
            IsCurrentLayer = newValue;
            RaisePropertyChanged(nameof(IsCurrentLayer));
        }
    }

    public abstract int OutlineLevel { get; }
}
