/*
 * Snap-line providers follow the Base-chaining pattern and throw NotImplementedException when no
 * layer supplies lines. The provider registered for SelectionElement builds its lines from the
 * selection's current logical bounds, read through the element's resolved IMoveBehaviour. The
 * standard lines are then generated from that bounding box.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    ///<summary>Поставщик линий привязки</summary>
	public class SnapLinesProvider<T> : InheritableStatefulImplementation<T, ISnapLinesProvider>, ISnapLinesProvider 
        where T : class, IDrawingElement
    {
		///<summary>Элемент рисования</summary>
        public T Element
        {
            get { return Key; }
        }

		///<summary>Создает коллекцию линий</summary>
        public virtual IEnumerable<SnapLine> GetSnapLines()
        {
            if (IsBaseDefined)
            {
                return Base.GetSnapLines();
            }
            else throw new NotImplementedException();
        }
    }


	/// <summary>
	/// Представляет собой поставщик линий притяжения для выделенного элемента.
	/// </summary>
	[SnapLinesProvider(typeof(SelectionElement))]
	public class SelectionSnapLinesProvider : SnapLinesProvider<SelectionElement> 
	{
		public override IEnumerable<SnapLine> GetSnapLines()
		{
			// Bounds come from the move behaviour rather than the element, so the lines follow
			// whatever that behaviour reports during a transform.
			var bounds = Container.Resolve<IMoveBehaviour>(Element).GetLogicalBounds();
			var bbox = bounds.GetBoundingBox();
			return SnapLine.GetStandartSnapLines(bbox);
		}
	}
}
