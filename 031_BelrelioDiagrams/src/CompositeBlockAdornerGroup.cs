/*
 * Builds one vertical-splitter point adorner for each boundary between neighbouring parts of a
 * CompositeBlock. Each adorner sits at the bottom centre of the upper part. Dragging it moves the
 * boundary and rewrites both parts' offsets and sizes, then asks both parts to rebuild their
 * adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class CompositeBlockAdornerGroup : GeneratedAdorner
	{
		public CompositeBlockAdornerGroup(IContainer container, IDrawingElement element)
			: base(container, element, "Location,Size,Rotation,Elements")
		{
			this.CompositeBlock = element as CompositeBlock;
		}

		public CompositeBlock CompositeBlock
		{
			get;
			set;
		}

		public override IList<Adorner> Generate()
		{
			var list = new List<Adorner>();
			// Count - 1 boundaries, so a block with zero or one part gets no adorners.
			for (int i = 0; i < this.CompositeBlock.Elements.Count - 1; i++)
			{
				// Copies the loop index so each lambda keeps its own boundary index.
				var index = i;
				list.Add(new DelegatePointAdorner(this.Container, this.CompositeBlock.Elements[index], () => this.GetResizeAdorner(this.CompositeBlock, index), (value) => this.SetResizeAdorner(this.CompositeBlock, index, value), false, PointAdornerStyle.VerticalSplitter));
			}
			return list;
		}

		private Vector2D GetResizeAdorner(CompositeBlock element, int index)
		{
			return element.ToExternalCoords(element.Elements[index].Bounds.BottomCenter);
		}

		private void SetResizeAdorner(CompositeBlock element, int index, Vector2D value)
		{
			var first = element.Elements[index];
			var second = element.Elements[index + 1];

			// The dragged position arrives in external coordinates and is compared with internal
			// part bounds.
			value = element.ToInternalCoords(value);

			var firstBounds = first.Bounds;
			var top = firstBounds.Top;
			var bottom = second.Bounds.Bottom;
			// The one-unit margin keeps both parts from shrinking to zero height.
			var newY = MathUtilities.Clamp(value.Y, top + 1, bottom - 1);
			var firstAsScalable = first as ScalableCompositeBlockPart;
			var secondAsScalable = second as ScalableCompositeBlockPart;
			var firstAsFixed = first as FixedSizeCompositeBlockPart;
			var secondAsFixed = second as FixedSizeCompositeBlockPart;

			second.RelativeOffset = first.RelativeOffset;
			// The second part starts where the first now ends, which is the first part's offset
			// plus its new height.
			second.AbsoluteOffset = first.AbsoluteOffset + (newY - top);
			if (firstAsScalable != null)
				firstAsScalable.Portion = (newY - top) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
			if (secondAsScalable != null)
				secondAsScalable.Portion = (bottom - newY) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
			if (firstAsFixed != null)
				firstAsFixed.Size = newY - top;
			if (secondAsFixed != null)
				secondAsFixed.Size = bottom - newY;

			first.Invalidate(InvalidateMode.RebuildAdorners);
			second.Invalidate(InvalidateMode.RebuildAdorners);
		}
	}
}
