/*
 * Declares two enums whose later names are aliases sharing the values of the first members, and an
 * interface exposing one value of each.
 */
namespace Belrelio.Drawing
{
	public enum LayoutElementGroupKind
	{
		Composite,
		Whole,
		Single,
		Group = Composite,
		Vertical = Composite,
		VisualElement = Whole,
		Connectable = Single,
		Node = Single
	}

	public enum LayoutElementIgnoreKind
	{
		Use,
		Ignore,
		FromOther = Use,
		FromSelf = Ignore,
		NewPath = Ignore
	}

	public interface ILayoutElement
	{
		LayoutElementGroupKind LayoutElementGroupKind { get; }
		LayoutElementIgnoreKind LayoutElementIgnoreKind { get; }
	}
}
