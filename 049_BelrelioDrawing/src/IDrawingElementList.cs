using System.Collections.Generic;
using System.Collections.Specialized;

namespace Belrelio.Drawing;

/// <summary>
/// Child list of a composite element, seen as plain drawing elements, that reports its changes.
/// </summary>
public interface IDrawingElementList : IList<IDrawingElement>, INotifyCollectionChanged
{
}
