/*
 * Shows the element's hyperlink as a small labelled box near the top-left of its bounding box and
 * follows the link when the box is clicked. A URL takes priority; without one, the linked
 * element's outline name is shown and a click navigates to that element. With neither, nothing is
 * drawn or hit.
 */
using System;

namespace Belrelio.Drawing
{
	public class LinkAdorner : OutsideAdorner
	{
		/// <summary>
		/// The (-1,-1) corner maps to relative position (0,0), the bounding box's top-left, pushed
		/// 40 scaled pixels up and left.
		/// </summary>
		public LinkAdorner(IContainer container, IDrawingElement element) : base(container, element, new Vector2D(-1, -1), true)
		{
			
		}
	
		string GetLink()
		{
			return (Element as ISupportHyperlink)?.Hyperlink?.Url;
		}
		
		string GetText()
		{
			if (HasLink())
			{
				return GetLink();
			}
			else
			{
				return (((Element as ISupportHyperlink)?.HyperlinkElement) as ISupportOutlineName)?.OutlineName;
			}
		}
		
		bool HasLink()
		{
			return !string.IsNullOrWhiteSpace(GetLink());
		}

		bool HasElement()
		{
			return (Element as ISupportHyperlink)?.HyperlinkElement != null;
		}
		Rectangle2D GetBounds()
		{
			// The box is 100 by 20 scaled pixels, with its right edge at ViewPoint. At scale 1 and
			// ViewPoint (200,200), it spans x 100 to 200 and y 155 to 175.
			return new Rectangle2D(ViewPoint - new Vector2D(100 * ViewModel.DrawingView.AdornerScale, 10 * ViewModel.DrawingView.AdornerScale + 35), new Vector2D(100 * ViewModel.DrawingView.AdornerScale, 20 * ViewModel.DrawingView.AdornerScale));
		}

		void DrawCore(IDrawingContext context, bool active)
		{
			if (HasLink() || HasElement())
			{
				string text = GetText() ?? string.Empty;
				// A label of 20 characters is cut to its first 12 characters followed by three
				// dots.
				if (text.Length > 12)
				{
					text = text.Substring(0,12) + "...";
				}
				
				Rectangle2D bounds = GetBounds();
				context.DrawRectangle(bounds.Location, bounds.Size, 5.0, FillPattern.White, Pen.Blue);
				context.DrawText(text, new Rectangle2D(bounds.Location + new Vector2D(5 * ViewModel.DrawingView.AdornerScale, 2 * ViewModel.DrawingView.AdornerScale), bounds.Size - new Vector2D(10 * ViewModel.DrawingView.AdornerScale, 4 * ViewModel.DrawingView.AdornerScale)), VAlign.Center, TextAlign.Left, new Font("Arial", 12 * ViewModel.DrawingView.AdornerScale, false, false, false, false), FillPattern.Blue);
				if (IsPointerOver)
				{
					context.DrawLine(bounds.BottomLeft + new Vector2D(5 * ViewModel.DrawingView.AdornerScale, -4 * ViewModel.DrawingView.AdornerScale), bounds.BottomRight + new Vector2D(-5 * ViewModel.DrawingView.AdornerScale, -4 * ViewModel.DrawingView.AdornerScale), Pen.Blue);
				}
			}
		}
				
		public override void Draw(IDrawingContext context)
		{
			DrawCore(context, false);
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			DrawCore(context, true);
		}
		
		public override bool HitTest(Vector2D point)
		{
			if(HasLink() || HasElement())
			{
				return GetBounds().Contains(point);
			}
			return false;
		}

		/// <summary>
		/// Reached through Handle.PointerUp when the press did not pass the drag threshold. This
		/// class creates no operation, so dragging it does nothing.
		/// </summary>
		protected override void OnClick(MouseData data)
		{
			if (HasLink())
			{
				Container.Resolve<IHyperlinkExecutor>().Navigate((Element as ISupportHyperlink).Hyperlink);
			}
			else if(HasElement())
			{
				Container.Resolve<IElementNavigationService>().ShowElement((Element as ISupportHyperlink).HyperlinkElement);
			}
		}
	}
}
