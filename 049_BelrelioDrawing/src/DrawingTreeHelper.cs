/*
 * Adds extension methods for walking a tree of drawing elements. They go down through composite
 * elements' Elements lists and up through Parent links. All recursion is depth-first, and every
 * comparison uses reference equality.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrelio.Drawing
{
	public static class DrawingTreeHelper
	{
		/// <summary>
		/// Depth-first search that stops at the first reference match. It looks into each
		/// composite's Elements, so a match at any depth returns true.
		/// </summary>
		public static bool ContainsInTree(this IDrawingElementList list, IDrawingElement element)
		{
			foreach (var v in list)
			{
				if (element == v)
					return true;
				if (v is ICompositeDrawingElement && ContainsInTree(((ICompositeDrawingElement) v).Elements, element))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Yields lazily in pre-order, each element before its children. For a group G holding A
		/// and B, the order is G, A, B.
		/// </summary>
		public static IEnumerable<IDrawingElement> GetItemsInTree(this IDrawingElementList list)
		{
			foreach (var element in list)
			{
				yield return element;
				var c = element as ICompositeDrawingElement;
				if (c != null)
				{
					foreach (var e in GetItemsInTree(c.Elements))
						yield return e;
				}
			}
		}

		/// <summary>
		/// A composite with children is replaced by its leaves. A composite whose Elements is empty
		/// is yielded itself, as a leaf.
		/// </summary>
		public static IEnumerable<IDrawingElement> GetLeafsInTree(this IDrawingElementList list)
		{
			foreach (var element in list)
			{
				var c = element as ICompositeDrawingElement;
				if (c != null && c.Elements.Count > 0)
				{
					foreach (var e in GetLeafsInTree(c.Elements))
						yield return e;
				}
				else
				{
					yield return element;
				}
			}
		}


		/// <summary>
		/// Starts at the parent, so the element itself is never returned. Gives the nearest
		/// ancestor whose runtime type is assignable to ancestorType, or null at the root.
		/// </summary>
		public static IDrawingElement GetAncestor(this IDrawingElement element, Type ancestorType)
		{
			if (element.Parent == null)
				return null;
			if (ancestorType.GetTypeInfo().IsAssignableFrom(element.Parent.GetType().GetTypeInfo()))
				return element.Parent;
			return GetAncestor(element.Parent, ancestorType);
		}

		public static T GetAncestor<T>(this IDrawingElement element) where T: class, IDrawingElement
		{
			// The non-generic overload returns only null or a parent assignable to T, so this cast
			// does not throw.
			return (T)GetAncestor(element, typeof (T));
		}

		/// <summary>
		/// True when the given element appears anywhere in the Parent chain above element. Element
		/// itself is not compared.
		/// </summary>
		public static bool IsAncestorOf(this IDrawingElement element, IDrawingElement ancestor)
		{
			for (var e = element; e.Parent != null; e = e.Parent)
				if (e.Parent == ancestor)
					return true;
			return false;
		}

		/// <summary>
		/// An empty sequence gives true.
		/// </summary>
		public static bool HaveSameParent(IEnumerable<IDrawingElement> elements)
		{
			ICompositeDrawingElement parent = null;
			foreach (var element in elements)
			{
				if (parent == null)
					parent = element.Parent;
				else
					if (parent != element.Parent)
						return false;
			}
			return true;
		}

		/// <summary>
		/// True if the element or any ancestor has IsLocked set.
		/// </summary>
		public static bool IsActualLocked(this IDrawingElement element)
		{
			if (element.IsLocked)
				return true;
			return (element.Parent != null) && IsActualLocked(element.Parent);
		}
	}
}
