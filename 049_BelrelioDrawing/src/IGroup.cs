namespace Belrelio.Drawing;

/// <summary>
/// A group of shapes: selecting a child selects the group first, and fills search its children.
/// </summary>
public interface IGroup : ICompositeDrawingElement
{
}
