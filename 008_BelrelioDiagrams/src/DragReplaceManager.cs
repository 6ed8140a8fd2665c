/*
 * While an element is dragged, tracks which other element under the drag centre may be replaced by
 * it, highlights that target, and on TryReplace swaps the dragged element into the target's place.
 * Update must run before DrawOverlay or TryReplace, since both read the target it stores; with no
 * valid target, both do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class DragReplaceManager
	{
		/// <summary>
		/// Set by Update; null when no element under the drag centre accepts the dragged element.
		/// </summary>
		private IDrawingElement replaceElement;

		public DragReplaceManager(IContainer container, IDrawingElement element)
		{
			this.Container = container;
			this.Element = element;
			this.ViewModel = container.Resolve<IViewService>().ViewModel;
		}

		private IContainer Container { get; }

		private DrawingViewModel ViewModel { get; }

		private IDrawingElement Element { get; }

		private bool ValidReplaceTarget(IDrawingElement testObject)
		{
			if (testObject == this.Element)
			{
				return false;
			}

			return this.Container.Resolve<IDesignTimeBehaviour>(testObject).CanBeReplacedWith(this.Element.GetType());
		}

		public void Update(Rectangle2D drawingRect)
		{
			// Hit-tests at the rectangle's centre with a 6.0 tolerance; the first element in
			// hit-test order that passes ValidReplaceTarget becomes the target.
			var elements = ViewModel.HitTestAll(drawingRect.Center, 6.0);
			replaceElement = elements.Where(el => this.ValidReplaceTarget(el)).FirstOrDefault();
		}

		public void DrawOverlay(IDrawingContext context)
		{
			if (replaceElement != null)
			{
				var boundsInView = ViewModel.ToView(replaceElement.GetBoundingBox());
				var pen = new Pen(FillPattern.Red, 3.0);
				context.DrawRectangle(boundsInView.Location, boundsInView.Size, 0, (FillPattern)null, pen);

				var fillPattern = FillPattern.White;
				var iconPen = new Pen(FillPattern.Red, 2.0);

				var radius = 25;

				// A white circle of radius 25 centred on the target frames the replace icon.
				context.DrawEllipse(boundsInView.Center - new Vector2D(radius), 2*new Vector2D(radius), fillPattern, iconPen);

				AdornerPainter.DrawReplaceIcon(context, boundsInView.Center, 15, 10, 0, 30, iconPen);
			}
		}

		public void TryReplace()
		{
			if (replaceElement != null)
			{
				{
					// Links, style and the design-time hook are transferred before the element
					// tree changes, while the target is still in its parent.
					var replaceConnectable = this.replaceElement as IConnectable;
					var elementConnectable = this.Element as IConnectable;

					ConnectionHelper.RedirectLinks(replaceConnectable, elementConnectable);
				}

				{
					var replaceStyled = this.replaceElement as StyledAutomated;
					var elementStyled = this.Element as StyledAutomated;

					StyleHelper.CopyStyle(replaceStyled, elementStyled);
				}

				this.Container.Resolve<IDesignTimeBehaviour>(replaceElement).OnReplace(this.Element);

				// The target's bounds are read before it is removed and then applied to the
				// dragged element, so the element takes over the target's position and size.
				var replaceCorners = this.Container.Resolve<ITransformer>(replaceElement).GetLogicalBounds();

				var parent = replaceElement.Parent;
				this.Element.Parent.Elements.Remove(this.Element);
				// The index is taken after that removal, so an element that came before the target
				// in the same parent does not shift the target's slot.
				int index = parent.Elements.IndexOf(replaceElement);
				parent.Elements.Remove(replaceElement);
				parent.Elements.Insert(index, this.Element);

				this.Container.Resolve<ITransformer>(this.Element).SetLogicalBounds(replaceCorners);
			}
		}
	}
}
