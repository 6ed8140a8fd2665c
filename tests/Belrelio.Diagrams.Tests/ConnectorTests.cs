using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Skia;
using SkiaSharp;
using Xunit;

namespace Belrelio.Diagrams.Tests
{
	public class ConnectorTests
	{
		/// <summary>A BPMN curve line joined to two shapes is routed as a cubic curve and drawn as a line, not as a filled shape.</summary>
		[Fact]
		public void CurveConnectionBetweenTwoShapesIsDrawnAsAnUnfilledCurve()
		{
			var document = new Document { DocumentType = new FlowChartDocumentType(), Theme = ThemeBuilder.BuildDefaultTheme() };
			var page = new Page { Name = "Page 1", PaperSize = PaperSize.A4, CanGrow = true };
			document.Pages.Add(page);
			FlowChartProcess a, b;
			page.Elements.Add(a = new FlowChartProcess { Location = new Vector2D(100, 100), Size = new Vector2D(120, 60), StyleName = "Node" });
			page.Elements.Add(b = new FlowChartProcess { Location = new Vector2D(320, 180), Size = new Vector2D(100, 80), StyleName = "Node" });
			var curve = new Connection { RouteType = ConnectionRouteType.CurveLine, StyleName = "Connection" };
			page.Elements.Add(curve);
			ConnectionHelper.Connect(a.RightPort, curve.StartPort);
			ConnectionHelper.Connect(b.LeftPort, curve.EndPort);
			page.LayoutManager.Update();

			var p = curve.Points;
			Assert.Equal(4, p.Count);
			using var bitmap = new SKBitmap(500, 300);
			using (var canvas = new SKCanvas(bitmap))
			{
				canvas.Clear(SKColors.White);
				var context = new SkiaDrawingContext();
				context.StartDraw(canvas);
				curve.GetVisual(context).Draw(context);
				context.EndDraw();
			}
			// Halfway between the curve at t = 1/4 and its chord: inside the area a fill would cover.
			var onCurve = p[0] * (27 / 64d) + p[1] * (27 / 64d) + p[2] * (9 / 64d) + p[3] * (1 / 64d);
			var inside = (onCurve + (p[0] * 0.75 + p[3] * 0.25)) / 2;
			Assert.NotEqual(SKColors.White, bitmap.GetPixel((int)p[0].X + 2, (int)p[0].Y));
			Assert.Equal(SKColors.White, bitmap.GetPixel((int)inside.X, (int)inside.Y));
		}

		/// <summary>A wire on the upper supply port of an amplifier leaves the symbol upward, not down into it.</summary>
		[Fact]
		public void WireOnAmplifierSupplyPortLeavesTheSymbol()
		{
			var document = new Document { DocumentType = new FlowChartDocumentType(), Theme = ThemeBuilder.BuildDefaultTheme() };
			var page = new Page { Name = "Page 1", PaperSize = PaperSize.A4, CanGrow = true };
			document.Pages.Add(page);
			var amplifier = new OperationalAmplifierWithSupply { Position = new Vector2D(200, 200) };
			page.Elements.Add(amplifier);
			var wire = new Connection { RouteType = ConnectionRouteType.Rectangular, StyleName = "Connection", EndPoint = new Vector2D(300, 100) };
			page.Elements.Add(wire);
			ConnectionHelper.Connect(amplifier.GetPort("ins1"), wire.StartPort);
			page.LayoutManager.Update();

			// The first bend is above the port, on the way to the end above.
			var p = wire.Points;
			Assert.True(p[1].Y < p[0].Y);
		}
	}
}
