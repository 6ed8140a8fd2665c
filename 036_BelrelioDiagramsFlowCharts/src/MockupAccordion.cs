/*
 * Draws an accordion mockup as stacked vertical sections, one per line of text, with line breaks
 * as delimiters. Each section first gets its measured text height. Spare height is spread evenly
 * over all sections, or, if any label ends in "%", given in equal shares to those labels only.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using System.Collections.Generic;
	using Drawing;
	using Belrelio.Serialization;

	[StoredClass("Mockup.Accordion")]
	public class MockupAccordion : MockupGroupBase
	{
		public MockupAccordion()
		{
			Orientation = Direction.Vertical;
		}

		public override bool CanChangeOrientation => false;

		protected override char[] GetDelimiters()
		{
			return new[] {'\n', '\r'};
		}

		protected override void DrawAllElements(IDrawingContext context, List<string> labels)
		{
			var analyzer = new FontAnalyzerProvider();

			var font = this.GetFont();

			var count = labels.Count;
			// An empty label list draws nothing, which also avoids dividing by zero below.
			if (count <= 0) return;
			var sizes = new double[count];
			var x = 0;
			var avalSize = Size[Orientation];

			for (var i = 0; i < count; i++)
			{
				sizes[i] = analyzer.GetMultilineBlockSize(labels[i], font)[Orientation];
				// Labels ending in "%" are counted in x, and their measured size is not taken from
				// the spare height.
				if (labels[i].EndsWith("%"))
					x++;
				else
					avalSize -= sizes[i];
			}
			// For example, height 100 with three labels measured at 10 and no "%": each section
			// gets 10 + 70/3. If one label has "%", that section gets 80 and the others keep 10.
			var avSize = x > 0 ? 0 : avalSize / count;

			for (var i = 0; i < count; i++)
			{
				if (labels[i].EndsWith("%"))
				{
					// The result is clamped at 0 so a "%" section never gets a negative size when
					// the text overflows.
					sizes[i] = System.Math.Max(0, avalSize / x);
					labels[i] = labels[i].Substring(0, labels[i].Length - 1);
				}
				else
				{
					sizes[i] += avSize;
				}
			}

			var element = 0.0;
			for (var i = 0; i < count; i++)
			{
				var location = new Vector2D(Orientation, element, 0);
				var size = new Vector2D(Orientation, sizes[i], Size[Orientation2]);
				// Drawing stops at the first section that would pass the far edge by more than
				// rounding tolerance, so every later section is skipped as well.
				if (element + sizes[i] - Size[Orientation] > 1e-9)
					return;
				DrawElement(context, i, labels[i], location, size);
				element += sizes[i];
			}
		}

		protected override void DrawElement(IDrawingContext context, int number, string text,
			Vector2D location, Vector2D size)
		{
			var fillOnly = false;
			// A leading "!" is stripped and switches the section to a filled rectangle instead of
			// a divider line along its start edge.
			if (text.StartsWith("!"))
			{
				fillOnly = true;
				text = text.Substring(1);
			}
			if (!fillOnly)
			{
				context.DrawLine(this, location, location + new Vector2D(Orientation, 0,
				size[Vector2D.PerpendicularDirection(Orientation)]));
			}
			else
			{
				context.DrawRectangle(location, size, 0, ForeFill, this.GetPen());
			}
			context.DrawText(text, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
		}
	}
}
