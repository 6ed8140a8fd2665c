/*
 * Base for elements that own a typed child collection. Bounding boxes are computed by folding the
 * children's boxes together, Update is forwarded to each child in order, and any graph change
 * invalidates the composite fully. The composite draws nothing of its own.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using CG = System.ComponentModel;

namespace Belrelio.Animations
{
	public abstract class CompositeElement<T> : Element, ICompositeDrawingElement, IDrawingElement where T : Element
	{
		private DrawingElementCoreCollection<T> elements;

		public CompositeElement()
		{
			// The collection receives this element as its owner; Element.Parent reads a child's
			// Owner as a composite.
			this.elements = new DrawingElementCoreCollection<T>(this);
		}

		[StoredProperty]
		public DrawingElementCoreCollection<T> Elements
		{
			get
			{
				return this.elements;
			}
		}

		public abstract bool Inseparable { get; }

		IDrawingElementList ICompositeDrawingElement.Elements
		{
			get
			{
				return this.Elements;
			}
		}

		public override Rectangle2D GetOriginalBoundingBox()
		{
			// With children A, B, C the result is (A | B) | C, using Rectangle2D's | operator;
			// with no children it is default(Rectangle2D).
			if (this.Elements.Count > 0)
			{
				Rectangle2D rect;
				rect = this.Elements[0].GetOriginalBoundingBox();
				for (int i = 1; i < this.Elements.Count; i++)
				{
					rect = rect|this.Elements[i].GetOriginalBoundingBox();
				}
				return rect;
			}
			return default(Rectangle2D);
		}

		public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
		{
			if (this.Elements.Count > 0)
			{
				Rectangle2D rect;
				rect = this.Elements[0].GetBoundingBox(ancestor);
				for (int i = 1; i < this.Elements.Count; i++)
				{
					rect = rect|this.Elements[i].GetBoundingBox(ancestor);
				}
				return rect;
			}
			return default(Rectangle2D);
		}

		public override Rectangle2D GetBoundingBox()
		{
			if (this.Elements.Count > 0)
			{
				Rectangle2D rect;
				rect = this.Elements[0].GetBoundingBox();
				for (int i = 1; i < this.Elements.Count; i++)
				{
					rect = rect|this.Elements[i].GetBoundingBox();
				}
				return rect;
			}
			return default(Rectangle2D);
		}

		/// <summary>
		/// Children are not drawn here; an empty visual is returned whatever the children are.
		/// </summary>
		public override Visual GetVisual(ITextMeasure measure)
		{
			return Visual.Empty;
		}

		protected override void OnGraphChanged(GraphChangedEventArgs args)
		{
			base.OnGraphChanged(args);
			// Any change to the child graph marks the whole composite invalid, because its bounds
			// come from the children.
			this.Invalidate(InvalidateMode.All);
		}

		public override void Update(ElementUpdateArgs args)
		{
			foreach (var elem in this.Elements)
			{
				elem.Update(args);
			}
		}
	}

	public abstract class CompositeElement : CompositeElement<Element>
	{
	}
}
