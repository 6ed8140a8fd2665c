/*
 * Base for mockup blocks. Draw runs DrawContent inside the block's transform, opacity and optional
 * sketch style. The class also offers shaded variants of the block's fill and a helper that places
 * text in a given rectangle. Subclasses override DrawContent, which draws nothing here.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Windows.Media;

namespace Belrelio.Diagrams.FlowCharts
{
	public class MockupBase : TextBlockBase
	{
		public MockupBase()
		{ }

		public override void Draw(IDrawingContext context)
		{
			// Each push is undone by a Pop in reverse order. The sketch Pop must stay under the
			// same IsSketch check, or the pushes and pops no longer match.
			context.BeginTransformGroup(Location, Rotation);
			context.PushOpacity(Opacity);
			if (this.IsSketch)
			{
				context.PushSketch();
			}

			this.DrawContent(context);

			if (this.IsSketch)
			{
				context.Pop();
			}
			context.Pop();
			context.Pop();
		}

		protected virtual FillPattern ForeFill
		{get { return FillPattern.White;}}

		protected virtual FillPattern BackFill1
		{get { return GetBackFill(0.9); }}

		protected virtual FillPattern BackFill2
		{get { return GetBackFill(0.7); }}

		protected virtual FillPattern ForeFill1
		{get { return GetBackFill(1.1); }}

		protected virtual FillPattern ForeFill2
		{get { return GetBackFill(1.2); }}


		/// <summary>
		/// Scales the red, green and blue channels of a solid fill by factor, clamps each to 0–255
		/// and keeps alpha. For example, R 240 with factor 1.1 gives 264, which is clamped to 255.
		/// Any fill that is not solid falls back to ForeFill.
		/// </summary>
		private FillPattern GetBackFill(double factor)
		{
			if (this.Fill is SolidFill)
			{
				Color color = (this.Fill as SolidFill).Color;
				Color fillColor = Color.FromArgb(color.A, (byte)MathUtilities.Clamp(color.R * factor, 0, 255), (byte)MathUtilities.Clamp(color.G * factor, 0, 255), (byte)MathUtilities.Clamp(color.B * factor, 0, 255));
				return new SolidFill(fillColor);
			}

			return ForeFill;
		}

		protected override void DrawContent(IDrawingContext context)
		{ }

		protected void DrawText(IDrawingContext context, string text, Vector2D location, Vector2D size)
		{
			context.DrawText(text, new Rectangle2D(location, size), this.VerticalAlignment, this.TextAlignment, this.GetFont(), this.TextFill, this.TextBackground);
		}
	}
}
