/*
 * Draws a message box mockup from comma-separated Text. The first entry is the title in a 1.5×
 * font, the second is the body, and the rest become equal-width buttons along the bottom. Empty
 * entries are dropped before trimming, so a blank-only entry survives as an empty string. Lines
 * are padded to two entries so title and body always exist. Example: "Save?, Changes lost, Yes,
 * No" at width 200 gives two buttons in slots 100 wide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;
using static System.Math;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.MessageBox")]
	public class MockupMessageBox : MockupBase
	{
		// параметры
		#region Параметры

		/// <summary>
		/// Радиус закругления углов
		/// </summary>
		protected double CornerRadius
		{
			get
			{
				// The corner radius is capped at 20 and at a quarter of each side, e.g. a 60×200
				// box gives 15.
				return MathUtilities.Min(20, Size.X / 4, Size.Y / 4);
			}
		}

		/// <summary>
		/// Высота кнопки
		/// </summary>
		protected double ButtonHeight
		{
			get
			{
				// The button height is a quarter of the height held between 20 and 100, e.g. a
				// height of 200 gives 50.
				return MathUtilities.Clamp(Size.Y / 4, 20, 100);
			}
		}

		#endregion

		// отрисовка
		#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			// рамка
			Font titleFont = new Font(FontFamily, FontSize * 1.5, IsBold, IsItalic);
			// The provider measures the title so its band can be 1.3 times the measured height.
			FontAnalyzerProvider provider = new FontAnalyzerProvider();

			this.DrawRectangle(context, Vector2D.Empty, Size, ForeFill, CornerRadius);
			// вытаскивание строк
			string[] splitted = Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			List<string> lines = splitted.Select(name => name.Trim()).ToList();
			while (lines.Count < 2)
				lines.Add("");
			// заголовок
			string title = lines[0];
			Vector2D titleSize = provider.GetMultilineBlockSize(title, titleFont);
			double titleHeight = titleSize.Y * 1.3;
			context.DrawText(title, new Rectangle2D(Vector2D.Empty, new Vector2D(Size.X, titleHeight)),
				VAlign.Center, TextAlign.Center, titleFont, TextFill, TextBackground);
			// контент
			string content = lines[1];
			// The body gets what is left between title and buttons, or 0 when they overlap.
			double textHeight = Max(0, Size.Y - titleHeight - ButtonHeight);
			DrawText(context, content, new Vector2D(0, titleHeight), new Vector2D(Size.X, textHeight));
			// кнопки
			int buttonCount = splitted.Length - 2;
			// With fewer than three entries the count is zero or negative, the loop does not run,
			// and Max keeps the division from being by zero.
			double buttonWidth = Size.X / Max(buttonCount, 1);
			for (int i = 0; i < buttonCount; i++)
				DrawButton(context, lines[2 + i], buttonWidth * i, buttonWidth);
		}

		/// <summary>
		/// Отрисовка кнопки
		/// </summary>
		/// <param name="context">Контекст</param>
		/// <param name="text">Текст кнопки</param>
		/// <param name="left">Левая граница кнопки</param>
		/// <param name="width">Ширина кнопки</param>
		private void DrawButton(IDrawingContext context, string text, double left, double width)
		{
			// Each button is centred in its slot at 60% of the slot width and 60% of ButtonHeight,
			// e.g. ButtonHeight 50 on a 200-high box spans y 160 to 190.
			Vector2D leftTop = new Vector2D(left + width * 0.2, Size.Y - ButtonHeight * 0.8);
			Vector2D bounds = new Vector2D(width * 0.6, ButtonHeight * 0.6);
			// The corner radius is at most 10 and at most half of either button side.
			this.DrawRectangle(context, leftTop, bounds, ForeFill, MathUtilities.Min(10, bounds.X / 2, bounds.Y / 2));
			DrawText(context, text, leftTop, bounds);
		}

		#endregion
	}
}
