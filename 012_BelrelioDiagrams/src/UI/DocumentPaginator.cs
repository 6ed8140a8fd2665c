/*
 * Renders one page of a Document for printing by computing margins, optionally fitting the page
 * inside them, filling the background, and then drawing an optional grid and the diagram under the
 * transform.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
namespace Belrelio.Diagrams.UI
{
	public class DocumentPaginator
	{
		public DocumentPaginator (Document document)
		{
			Document = document;
		}

		public Document Document { get; }
		public bool ShowGrid { get; set; }
		public bool FitToPage { get; set; }

		public void PrintPage (IDrawingContext context, int pageIndex, Vector2D printPageSize, Rectangle2D printableArea)
		{
			var page = Document.Pages [pageIndex];

			// Each margin is half the unprintable space, but never less than 5% of the page; for
			// example, width 800 with printable width 780 gives max(10, 40) = 40.
			double marginX = Math.Max ((printPageSize.X - printableArea.Width) / 2d, printPageSize.X * 0.05);
			double marginY = Math.Max ((printPageSize.Y - printableArea.Height) / 2d, printPageSize.Y * 0.05);
			AffineTransform transform = AffineTransform.CreateIdentity ();
			if (FitToPage) {
				double scaleX = printPageSize.X - marginX * 2.0;
				double scaleY = printPageSize.Y - marginY * 2.0;
				// Taking the smaller ratio keeps the aspect ratio, so both axes fit.
				double scale = Math.Min (scaleX / page.Size.X, scaleY / page.Size.Y);
				transform = AffineTransform.CreateScaleTransform (new Vector2D (scale, scale)) * AffineTransform.CreateTranslateTransform (new Vector2D (marginX, marginY));
			}
			page.LayoutManager.Update ();
			if (!page.BackgroundColor.IsTransparent) {
				// This is drawn before StartTransform, so it covers the whole paper rather than
				// the scaled page.
				context.DrawRectangle (Vector2D.Empty, printPageSize, 0.0, new SolidFill (page.BackgroundColor), null);
			}
			// Without FitToPage the transform stays identity, so no margin offset applies.
			context.StartTransform (transform);
			if (ShowGrid) {
				var gridPresenter = new GridPresenter () { GridSpacing = page.GridSpacing, Scale = 1d };
				gridPresenter.DrawGrid (page.Bounds, page.Bounds, Vector2D.Empty, context, page.GridColor);
			}
			DiagramProjector.Instance.Draw (page, context, null, false);
			context.EndTransform ();
		}
	}
}
