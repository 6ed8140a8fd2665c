/*
 * Provides the outline entry for a single element. It reports no children and computes its level
 * from how many parents lie above it. It re-raises the element's OutlineName change as its own
 * OutlineName change.
 */
using Belrelio.Drawing;
using System.ComponentModel;

namespace Belrelio.Diagrams;

[ElementOutline(typeof(Element))]
public class ElementOutline : ElementOutlineBase
{
    protected override void OnInit()
    {
        base.OnInit();
        Element.PropertyChanged += Element_PropertyChanged; ;
    }

    private void Element_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        OnElementPropertyChanged(e.PropertyName);
    }

    protected virtual void OnElementPropertyChanged(string propertyName)
    {
        // Only OutlineName is forwarded here. Subclasses override this method to react to other
        // element properties.
        switch (propertyName)
        {
            case nameof(Belrelio.Diagrams.Element.OutlineName):
                RaisePropertyChanged(nameof(OutlineName));
                break;
        }
    }
    public Element Element => DesignedElement as Element;

    public override bool IsOutlineHasChildren => false;

    public override int OutlineLevel => GetLevel(DesignedElement);

    private int GetLevel(IDrawingElement element)
    {
        // Counts depth recursively: a root element is level 0, its child is 1 and a grandchild is
        // 2.
        return element.Parent == null ? 0 : GetLevel(element.Parent) + 1;
    }

    public override string OutlineName => Element.OutlineName;
}
