/*
 * Typed, owner-aware element list that can also be used as an untyped list of IDrawingElement.
 * Each explicit interface member casts the incoming IDrawingElement to TElement and calls the
 * typed member of the base collection. An element of another type therefore throws
 * InvalidCastException, even in Contains, IndexOf and Remove.
 */
namespace Belrelio.Drawing
{
	using System.Collections.Generic;

	public class DrawingElementCollection<TElement>: OwnedAutomatedCollection<TElement>, IDrawingElementList where TElement: Automated, IDrawingElement
	{
		public DrawingElementCollection(Automated owner) : base(owner)
		{
		}

		#region IEnumerable implementation

		IEnumerator<IDrawingElement> IEnumerable<IDrawingElement>.GetEnumerator()
		{
			// Loops with the class's public typed enumerator, not this explicit one, and yields
			// each element as IDrawingElement.
			foreach (var element in this) {
				yield return element;
			}
		}
		#endregion

		#region IList implementation

		int IList<IDrawingElement>.IndexOf(IDrawingElement item)
		{
			return IndexOf((TElement)item);
		}

		void IList<IDrawingElement>.Insert(int index, IDrawingElement item)
		{
			Insert(index, (TElement)item);
		}

		IDrawingElement IList<IDrawingElement>.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (TElement)value; }
		}
		#endregion

		#region ICollection implementation

		void ICollection<IDrawingElement>.Add(IDrawingElement item)
		{
			Add((TElement)item);
		}

		bool ICollection<IDrawingElement>.Contains(IDrawingElement item)
		{
			return Contains((TElement)item);
		}

		void ICollection<IDrawingElement>.CopyTo(IDrawingElement[] array, int arrayIndex)
		{
			// Copies Count elements from arrayIndex on. The array must have room, or its indexer
			// throws partway through.
			for (var i = 0; i < Count; ++i)
				array[arrayIndex + i] = this[i];
		}

		bool ICollection<IDrawingElement>.IsReadOnly
		{
			get { return false; }
		}

		bool ICollection<IDrawingElement>.Remove(IDrawingElement item)
		{
			return Remove((TElement)item);
		}
		#endregion
	}
}
