/*
 * Extension helpers for the drawing element tree. Downward walks recurse through the Elements list
 * of each ICompositeDrawingElement, and upward walks follow the Parent chain until it is null.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public static class DrawingTreeHelper
	{
		
		/// <summary>
		/// Depth-first search by reference; a composite's children are searched before its later
		/// siblings.
		/// </summary>
		public static bool ContainsInTree(this IDrawingElementList list, IDrawingElement element)
		{
			foreach (var el in list) {
				if (element == el) return true;
				if (el is ICompositeDrawingElement && ContainsInTree(((ICompositeDrawingElement) el).Elements, element)) return true;
			}
			return false;
		}		
		
		/// <summary>
		/// Lazy pre-order walk: each element is yielded before its descendants.
		/// </summary>
		public static IEnumerable<IDrawingElement> GetItemsInTree(this IDrawingElementList list)
		{
			foreach (var el in list) {
				yield return el;
				var elc = el as ICompositeDrawingElement;
				if (elc != null) {
					foreach (var cel in GetItemsInTree(elc.Elements)) yield return cel;
				}
			}
		}
		
		/// <summary>
		/// A composite with no children counts as a leaf and is returned itself.
		/// </summary>
		public static IEnumerable<IDrawingElement> GetLeafsInTree(this IDrawingElementList list)
		{
			foreach (var el in list) {
				var elc = el as ICompositeDrawingElement;
				if (elc != null && elc.Elements.Count > 0) {
					foreach (var cel in GetLeafsInTree(elc.Elements)) yield return cel;
				} else yield return el;
			}
		}
		
		/// <summary>
		/// Starts at the parent, so the element itself never matches, and returns null after the
		/// root. The type test also accepts subclasses and implemented interfaces.
		/// </summary>
		public static IDrawingElement GetAncestor(this IDrawingElement element, Type ancestorType)
		{
			if (element.Parent == null) return null;
			if (ancestorType.IsAssignableFrom(element.Parent.GetType())) return element.Parent;
			return GetAncestor(element.Parent, ancestorType);			
		}

		public static T GetAncestor<T>(this IDrawingElement element) where T: class, IDrawingElement
		{
			return GetAncestor(element, typeof(T)) as T;			
		}


		/// <summary>
		/// True when the second argument appears anywhere in element's parent chain; element itself
		/// is not compared.
		/// </summary>
		public static bool IsAncestorOf(this IDrawingElement element, IDrawingElement ancestor)
		{
				for (var e = element; e.Parent != null; e = e.Parent) {
					if (e.Parent == ancestor) return true;
				}
				return false;
		}
		
		/// <summary>
		/// An empty sequence gives true.
		/// </summary>
		public static bool HaveSameParent(IEnumerable<IDrawingElement> elements)
		{
			ICompositeDrawingElement parent = null;
			foreach (var el in elements) {
				if (parent == null) parent = el.Parent; else 
				if (parent != el.Parent) return false;
			}
			return true;
		}

		/// <summary>
		/// Locked if the element or any of its ancestors has IsLocked set.
		/// </summary>
		public static bool IsActualLocked(this IDrawingElement element)
		{
			if (element.IsLocked) return true;
			return element.Parent == null ? false: IsActualLocked(element.Parent);

		}

	}
}
