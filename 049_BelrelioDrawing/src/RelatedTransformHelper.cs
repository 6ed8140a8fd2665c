namespace Belrelio.Drawing
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Хелпер, который выполняет геометрические трансформации родственных элементов.
	/// </summary>
	public static partial class RelatedTransformHelper
	{
		/// <summary>
		/// Выполняет перемещение указанных элементов.
		/// </summary>
		/// <param name="container">Контейнер сервисов.</param>
		/// <param name="delta">Значени перемещения.</param>
		/// <param name="rootElements">Перемещаемые элементы.</param>
		/// <param name="ignoreElements">Элементы, которые не следует перемещать.</param>
		public static void Move(IContainer container, Vector2D delta, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
		{
			// Related elements are collected once, so each element moves by delta exactly once
			// even if several roots link to it.
			foreach (var t in GetTransformers(container, rootElements, ignoreElements))
			{
				t.Move(delta);
			}
		}

		/// <summary>
		/// Выполняет вращение указанных элементов.
		/// </summary>
		/// <param name="container">Контейнер сервисов.</param>
		/// <param name="pivot">Центр вращения.</param>
		/// <param name="angle">Угол вращения в градусах.</param>
		/// <param name="rootElements">Перемещаемые элементы.</param>
		/// <param name="ignoreElements">Элементы, которые не следует перемещать.</param>
		public static void Rotate(IContainer container, Vector2D pivot, double angle, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
		{
			foreach (var t in GetTransformers(container, rootElements, ignoreElements))
			{
				t.Rotate(pivot, angle);
			}
		}

		/// <summary>
		/// Выполняет аффинное преобразование указанных элементов.
		/// </summary>
		/// <param name="container">Контейнер сервисов.</param>
		/// <param name="transform">Анаффиное преобразование.</param>
		/// <param name="rootElements">Перемещаемые элементы.</param>
		/// <param name="ignoreElements">Элементы, которые не следует перемещать.</param>
		public static void ApplyAffineTransform(IContainer container, AffineTransform transform, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
		{
			foreach (var t in GetTransformers(container, rootElements, ignoreElements))
			{
				t.ApplyAffineTransform(transform);
			}
		}

		private static IEnumerable<ITransformer> GetTransformers(IContainer container, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements)
		{
			HashSet<IDrawingElement> elementSet = new HashSet<IDrawingElement>();
			foreach (var element in rootElements)
			{
				if (!elementSet.Contains(element))
				{
					elementSet.Add(element);
				}
			}

			int oldCount = 0;
			// Repeats until a full pass adds nothing, so relations of relations are followed to
			// any depth; cycles end because the set only grows.
			while (elementSet.Count != oldCount)
			{
				oldCount = elementSet.Count;
				// The set is copied because it is changed while its members are scanned.
				var list = elementSet.ToList();
				foreach (var element in list)
				{
					var mb = container.Resolve<IMoveBehaviour>(element);
					foreach (var relatedElement in mb.GetRelatedElements())
					{
						if (!elementSet.Contains(relatedElement))
						{
							elementSet.Add(relatedElement);
						}
					}
				}
			}

			// A null ignore list means every collected element is transformed, including the
			// roots.
			var ignoreList = ignoreElements == null ? new List<IDrawingElement>() : ignoreElements.ToList();
			foreach (var relatedElement in elementSet)
			{
				if(!IsIgnore(relatedElement, ignoreList))
				{
					// Transformers are produced lazily, so the related-element search runs when
					// the caller starts enumerating, not when this method is called.
					yield return container.Resolve<ITransformer>(relatedElement);
				}
			}
		}

		/// <summary>
		/// An element is skipped when it is in the ignore list or lies inside an ignored element,
		/// since the ignored element's own transformer already moves its whole subtree.
		/// </summary>
		private static bool IsIgnore(IDrawingElement element, List<IDrawingElement> ignoreList)
		{
			return ignoreList.Any(ignored => ignored == element || element.IsAncestorOf(ignored));
		}
	}
}
