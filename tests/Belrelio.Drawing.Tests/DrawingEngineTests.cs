/*
 * Tests the drawing library's parts directly: the expression calculator, graph layouts, PDF and
 * SVG export, SVG import, colour parsing, gradient stops, hit testing, geometry bounds and the
 * change tracker's undo and redo. Small test types (TestSite, TestNode, TestLink,
 * TestNodeTransformer, Box, TestDocument) supply the interfaces those parts consume; layouts reach
 * a TestNode's Bounds only through a container that maps TestNode to TestNodeTransformer.
 * ExportPdf and ExportSvg draw a visual on a 200 by 100 page through the shared Skia context and
 * return the output as text or parsed XML. Tracked documents hook the root's notifications into a
 * ChangeTracker before any property is set, so each later change is recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Pdf;
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.Svg;
using Belrelio.Expressions;
using Xunit;
// The page writer of 049/Svg; Belrelio.Drawing also holds the older XmlWriter-based SvgDrawingContext.
using SvgContext = Belrelio.Drawing.Svg.SvgDrawingContext;

namespace Belrelio.Drawing.Tests
{
	/// <summary>
	/// Expression site for the calculator tests: "width" resolves to 10.0, any other name throws
	/// CalculateException, no function is supplied here, and angles are in degrees.
	/// </summary>
	class TestSite : IExpressionSite
	{
		public AngleUnits AngleUnits => AngleUnits.Degrees;
		public object GetObject(string name) => name == "width" ? 10.0 : throw new CalculateException("no " + name);
		public IFunction GetFunction(string name) => null;
	}

	/// <summary>The IDrawingElement and IConnectable part shared by the test nodes and links.</summary>
	abstract class TestElement : IConnectable
	{
		/// <summary>
		/// Every test element is top-level, with no parent group.
		/// </summary>
		public ICompositeDrawingElement Parent => null;
		public bool IsVisible { get; set; } = true;
		public bool IsLocked { get; set; }
		public IList<Connector> Connectors { get; } = new List<Connector>();
		public abstract Rectangle2D GetBoundingBox();
		public abstract IEnumerable<ConnectionPort> GetKnownPorts();
		public ConnectionPort GetPort(string portId) => GetKnownPorts().FirstOrDefault(p => p.Id == portId);
		/// <summary>
		/// Test elements draw nothing; only their bounds and ports matter to the layouts.
		/// </summary>
		public Visual GetVisual(ITextMeasure measure) => Visual.Empty;
		/// <summary>
		/// The empty accessors drop every subscription, so no invalidation ever reaches a handler.
		/// </summary>
		public event EventHandler<InvalidateNotification> Invalidated { add { } remove { } }
	}

	/// <summary>
	/// A fixed 60 by 30 node with one port, "figure", whose bounds come from Bounds.
	/// </summary>
	class TestNode : TestElement, INode
	{
		public TestNode(double x, double y)
		{
			Bounds = new Rectangle2D(x, y, 60, 30);
			// The lambda reads Bounds each time it runs rather than the constructor's value, so
			// once a layout moves the node the port reports the new place.
			FigurePort = new RectangleFigurePort(this, "figure", () => new LogicalBounds(Bounds.Location, Bounds.Size, 0));
		}

		public Rectangle2D Bounds { get; set; }
		public ConnectionPort FigurePort { get; }
		public override Rectangle2D GetBoundingBox() => Bounds;
		public override IEnumerable<ConnectionPort> GetKnownPorts() => new[] { FigurePort };
	}

	/// <summary>
	/// How the layouts move and resize a TestNode: Move shifts the location and keeps the size, so
	/// (0, 0, 60, 30) moved by (10, 5) becomes (10, 5, 60, 30); SetLogicalBounds takes only the
	/// location and size of the bounds it gets.
	/// </summary>
	class TestNodeTransformer : Transformer<TestNode>
	{
		public override void Move(Vector2D delta) => Element.Bounds = new Rectangle2D(Element.Bounds.Location + delta, Element.Bounds.Size);
		public override LogicalBounds GetLogicalBounds() => new LogicalBounds(Element.Bounds.Location, Element.Bounds.Size, 0);
		public override void SetLogicalBounds(LogicalBounds bounds) => Element.Bounds = new Rectangle2D(bounds.Location, bounds.Size);
	}

	/// <summary>
	/// A straight link with two slave point ports; connecting either end copies the master's point
	/// into StartPoint or EndPoint, and the bounding box spans those two points.
	/// </summary>
	class TestLink : TestElement, ISupportConnectionLayout
	{
		public TestLink()
		{
			// The third lambda runs on connection and stores c.GetMasterPoint(), so the link's end
			// follows the node it is attached to.
			StartPort = new PointPort(this, "start", () => StartPoint, () => 0, c => StartPoint = c.GetMasterPoint(), ConnectionPortType.Slave);
			EndPort = new PointPort(this, "end", () => EndPoint, () => 0, c => EndPoint = c.GetMasterPoint(), ConnectionPortType.Slave);
		}

		public ConnectionPort StartPort { get; }
		public ConnectionPort EndPort { get; }
		public Vector2D StartPoint { get; set; }
		public Vector2D EndPoint { get; set; }
		public IList<Vector2D> Points { get; private set; } = new List<Vector2D>();
		public IList<Vector2D> LoopPoints { get; private set; }
		/// <summary>
		/// loopPoints defaults to null, so a call with points alone also clears earlier loop
		/// points.
		/// </summary>
		public void SetPoints(IList<Vector2D> points, IList<Vector2D> loopPoints = null) { Points = points; LoopPoints = loopPoints; }
		public ConnectionRouteType RouteType => ConnectionRouteType.Straight;
		public int CustomRoutePointsCount => 0;
		public IEnumerable<ICustomRoutePoint> GetCustomRoute() => Enumerable.Empty<ICustomRoutePoint>();
		public bool ShowLoops => false;
		public void ResetCustomRoute() { }
		public override Rectangle2D GetBoundingBox() => Rectangle2D.BuildByPoints(StartPoint, EndPoint);
		public override IEnumerable<ConnectionPort> GetKnownPorts() => new[] { StartPort, EndPort };
	}

	/// <summary>
	/// Automated object with defaults X = 0 and Width = 10; each set goes through SetValue, which
	/// is what the change tracker sees, and the undo tests expect these defaults back.
	/// </summary>
	public class Box : Automated
	{
		public static readonly AutomatedPropertyKey XPropertyKey = new AutomatedPropertyKey(0.0);
		public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey(10.0);

		[AutomatedProperty]
		public double X { get { return (double)GetValue(XPropertyKey); } set { SetValue(XPropertyKey, value); } }

		[AutomatedProperty]
		public double Width { get { return (double)GetValue(WidthPropertyKey); } set { SetValue(WidthPropertyKey, value); } }
	}

	/// <summary>
	/// Root of the tracked tests; the tests rely on changes to the owned Box reaching this
	/// document's ReceiveNotification, since the tracker is attached only here.
	/// </summary>
	public class TestDocument : Automated
	{
		public static readonly AutomatedPropertyKey BoxPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(IsOwned = true)]
		public Box Box { get { return (Box)GetValue(BoxPropertyKey); } set { SetValue(BoxPropertyKey, value); } }
	}

	public class DrawingEngineTests
	{
		/// <summary>
		/// One shared Skia context measures text for export and import and extracts alpha for the
		/// PDF mask test.
		/// </summary>
		static readonly SkiaDrawingContext Processor = new SkiaDrawingContext(StringMeasureMode.SkiaText);
		/// <summary>
		/// Twelve-point font for the text tests; the line spacing check below uses the same 12.
		/// </summary>
		static readonly Font TextFont = new Font("DejaVu Sans", 12, false, false);

		/// <summary>
		/// Exports one 200 by 100 page to a fresh PdfFile; a null drawing leaves the page empty.
		/// Latin-1 maps each byte to one character, so binary stream bytes keep their positions in
		/// the returned string.
		/// </summary>
		static string ExportPdf(Visual drawing)
		{
			var pdf = new PdfFile(Processor, new SkiaImageRenderer(), "Test");
			var page = pdf.NewPage(new Vector2D(200, 100));
			drawing?.Draw(page);
			var stream = new MemoryStream();
			pdf.WriteToStream(stream);
			return Encoding.Latin1.GetString(stream.ToArray());
		}

		/// <summary>
		/// Brackets the drawing between BeginDocument and EndDocument, then parses the written
		/// UTF-8; GetString keeps a byte order mark as a character, so it is trimmed before
		/// parsing.
		/// </summary>
		static XDocument ExportSvg(Visual drawing)
		{
			var svg = new SvgContext(Processor);
			svg.BeginDocument(new Vector2D(200, 100));
			drawing?.Draw(svg);
			svg.EndDocument();
			var stream = new MemoryStream();
			svg.Write(stream);
			return XDocument.Parse(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));
		}

		/// <summary>The document model's way: the root's notifications go into the tracker.</summary>
		static (TestDocument, ChangeTracker) NewTrackedDocument()
		{
			var document = new TestDocument { Box = new Box() };
			var tracker = new ChangeTracker();
			// Without this handler the tracker sees no change and CanUndo stays false.
			document.ReceiveNotification += (sender, e) => e.Receive(tracker);
			return (document, tracker);
		}

		[Fact]
		public void CalculatorEvaluatesArithmeticAndNamesFromTheSite()
		{
			// 2*(3+4) = 2*7 = 14.
			Assert.Equal(14, new Expression("2*(3+4)").Evaluate<double>());
			Assert.True(new Expression("2*(3+4)").IsValid);
			// width comes from the site; the site's degrees make sin(90) one.
			Assert.Equal(21, new Expression("width * 2 + sin(90)").Evaluate<double>(new TestSite()), 9);
			// With no site, "width" has nothing to resolve against.
			Assert.Throws<CalculateException>(() => new Expression("width + 1").Evaluate<double>());
			// 0! is 1; 13! = 6227020800 lies above int.MaxValue (2147483647), so the result must
			// come back as a double without overflow.
			Assert.Equal(1, new Expression("0!").Evaluate<double>());
			Assert.Equal(6227020800, new Expression("13!").Evaluate<double>());
		}

		/// <summary>
		/// A is expected on one layer and B and C together on the next, with no two boxes
		/// overlapping even though all start on top of each other.
		/// </summary>
		[Fact]
		public void HardHierarchyLayoutPutsChildrenOnOneLayerWithoutOverlap()
		{
			// All three nodes start on one spot; A links to B and to C.
			TestNode a = new TestNode(0, 0), b = new TestNode(0, 0), c = new TestNode(5, 5);
			TestLink ab = new TestLink(), ac = new TestLink();
			ConnectionHelper.Connect(a.FigurePort, ab.StartPort);
			ConnectionHelper.Connect(b.FigurePort, ab.EndPort);
			ConnectionHelper.Connect(a.FigurePort, ac.StartPort);
			ConnectionHelper.Connect(c.FigurePort, ac.EndPort);
			var container = new Container();
			// Maps TestNode to TestNodeTransformer; that mapping is how the layout's moves reach
			// each node's Bounds.
			container.Register(typeof(ITransformer));
			container.RegisterImplementation(typeof(TestNode), typeof(ITransformer), typeof(TestNodeTransformer));

			// Links go in beside the nodes; the layout gets the edges from them.
			GraphLayoutEngine.HardHierarchyLayout(new IDrawingElement[] { a, b, c, ab, ac }, container);

			// Equal centre Y means B and C share a layer; compared to six decimal places.
			Assert.Equal(b.Bounds.CenterY, c.Bounds.CenterY, 6);
			Assert.NotEqual(a.Bounds.CenterY, b.Bounds.CenterY, 6);
			Assert.False(a.Bounds.IntersectsWith(b.Bounds) || a.Bounds.IntersectsWith(c.Bounds) || b.Bounds.IntersectsWith(c.Bounds),
				$"A {a.Bounds}, B {b.Bounds}, C {c.Bounds}");
		}

		/// <summary>A container that moves test nodes, as the layouts need it.</summary>
		static Container NodeContainer()
		{
			var container = new Container();
			container.Register(typeof(ITransformer));
			container.RegisterImplementation(typeof(TestNode), typeof(ITransformer), typeof(TestNodeTransformer));
			return container;
		}

		/// <summary>
		/// The link is kept nowhere else; it is reachable only through the ports' connections,
		/// which is how FlowLayout finds edges when Init gets nodes alone.
		/// </summary>
		static void Link(TestNode from, TestNode to)
		{
			var link = new TestLink();
			ConnectionHelper.Connect(from.FigurePort, link.StartPort);
			ConnectionHelper.Connect(to.FigurePort, link.EndPort);
		}

		[Fact]
		public void FlowLayoutSortTakesEveryNodeOnceAndCountsParallelLinksOnce()
		{
			// Two separate two-node cycles: each is broken once, and every node lands in one layer.
			TestNode a = new TestNode(0, 0), b = new TestNode(0, 0), c = new TestNode(0, 0), d = new TestNode(0, 0);
			Link(a, b); Link(b, a); Link(c, d); Link(d, c);
			var layout = new FlowLayout();
			layout.Init(new IDrawingElement[] { a, b, c, d });
			// Flattens the layers so each node can be counted once.
			var sorted = layout.TopologicSort().SelectMany(layer => layer).ToList();
			Assert.Equal(4, sorted.Count);
			Assert.Equal(new HashSet<INode> { a, b, c, d }, sorted.ToHashSet());

			// E links to F twice and G to H once: F and H share the second layer.
			TestNode e = new TestNode(0, 0), f = new TestNode(0, 0), g = new TestNode(0, 0), h = new TestNode(0, 0);
			// Two links from E to F count as one edge, so F sits on the second layer beside H, in
			// that order.
			Link(e, f); Link(e, f); Link(g, h);
			// The same layout is initialised again; two layers expect nothing left from the first
			// four nodes.
			layout.Init(new IDrawingElement[] { e, f, g, h });
			var layers = layout.TopologicSort();
			Assert.Equal(2, layers.Count);
			Assert.Equal(new INode[] { f, h }, layers[1]);
		}

		[Fact]
		public void CentredRightToLeftFlowLayoutStaysCentredOnThePage()
		{
			TestNode a = new TestNode(0, 0), b = new TestNode(200, 0);
			Link(a, b);
			// One pass keeps the annealing short; Centered and RightToLeft are the two settings
			// under test.
			var layout = new AnnealingFlowLayout { PassCount = 1, Centered = true, FlowDirection = FlowLayoutDirection.RightToLeft };
			Assert.True(layout.Init(new IDrawingElement[] { a, b }));
			layout.FindLayout();
			// On a 1000 by 1000 page the centre line is x = 500.
			layout.Apply(NodeContainer(), new Vector2D(1000, 1000));

			// A's row is the first, on the right; both rows lie on the grid centred on the page.
			Assert.True(b.Bounds.Right < a.Bounds.Left, $"A {a.Bounds}, B {b.Bounds}");
			// The | operator unites both boxes, so their combined centre must be 500.
			Assert.Equal(500, (a.Bounds | b.Bounds).CenterX, 6);
		}

		[Fact]
		public void CompactTreeLayoutPutsSeparateTreesApart()
		{
			// Two unlinked nodes on one spot form two separate trees that must end apart.
			TestNode a = new TestNode(0, 0), b = new TestNode(0, 0);
			GraphLayoutEngine.CompactTreeLayout(new IDrawingElement[] { a, b }, NodeContainer());
			Assert.False(a.Bounds.IntersectsWith(b.Bounds), $"A {a.Bounds}, B {b.Bounds}");
		}

		[Fact]
		public void AlignmentLayoutOfOnlyALinkLeavesItAlone()
		{
			// A link is no vertex, so the graph has none.
			var link = new TestLink();
			// Record.Exception returns null when the call throws nothing.
			Assert.Null(Record.Exception(() => GraphLayoutEngine.AlignmentLayout(new IDrawingElement[] { link }, NodeContainer())));
		}

		[Fact]
		public void DrawingExportsToPdfAndSvgWithItsShapes()
		{
			Visual drawing = new GroupVisual(new Visual[]
			{
				new RectangleVisual(new Vector2D(10, 10), new Vector2D(80, 40), 0, FillPattern.Red, null),
				new EllipseVisual(new Vector2D(100, 10), new Vector2D(60, 40), FillPattern.Blue, new Pen(FillPattern.Black, 2)),
				new TextVisual("Hello", new Vector2D(10, 60), TextAlign.Left, TextFont, FillPattern.Black, Rectangle2D.Empty, null),
			});

			string pdf = ExportPdf(drawing);
			Assert.StartsWith("%PDF-1.4", pdf);
			// PDF "re" takes x, y, width, height: the rectangle at (10, 10), 80 by 40.
			Assert.Contains("10 10 80 40 re", pdf);
			// Fill colours are written as fractions: red 1 0 0, blue 0 0 1.
			Assert.Contains("1 0 0 rg", pdf);
			Assert.Contains("0 0 1 rg", pdf);
			// The ellipse outline is written with "c", the cubic curve operator.
			Assert.Contains(" c\n", pdf);
			Assert.Contains("Tj", pdf);
			// The 200 by 100 page gives a media box of 150 by 75, three quarters of each side.
			Assert.Contains("/MediaBox [0 0 150 75]", pdf);

			XDocument svg = ExportSvg(drawing);
			XNamespace ns = "http://www.w3.org/2000/svg";
			XElement rect = svg.Descendants(ns + "rect").Single();
			Assert.Equal("80", rect.Attribute("width").Value);
			Assert.Contains("#FF0000", rect.Attribute("style").Value, StringComparison.OrdinalIgnoreCase);
			XElement ellipse = svg.Descendants(ns + "ellipse").Single();
			// Centre x = 100 + 60 / 2 = 130.
			Assert.Equal("130", ellipse.Attribute("cx").Value);
			Assert.Contains("#0000FF", ellipse.Attribute("style").Value, StringComparison.OrdinalIgnoreCase);
		}

		[Fact]
		public void QuadraticCurveInPdfIsWrittenAsItsEqualCubic()
		{
			var path = new DrawingPathGeometry(new Vector2D(0, 0), false, false);
			path.AddQuadraticBezier(new Vector2D(30, 30), new Vector2D(60, 0));
			// From (0, 0): 2/3 of 30 gives (20, 20); from (60, 0): 60 − 20 = 40 and 0 + 20, giving
			// (40, 20); hence "20 20 40 20 60 0 c".
			string pdf = ExportPdf(new GeometryVisual(path, null, new Pen(FillPattern.Black, 1)));
			// Control points two thirds of the way from each end to (30,30).
			Assert.Contains("20 20 40 20 60 0 c", pdf);
		}

		/// <summary>The text lines that the older XmlWriter-based SvgDrawingContext writes for text in bounds.</summary>
		static List<XElement> OlderSvgTextLines(string text, Rectangle2D bounds)
		{
			var output = new StringBuilder();
			using (var xml = System.Xml.XmlWriter.Create(output))
			{
				xml.WriteStartElement("svg");
				new Belrelio.Drawing.SvgDrawingContext(xml, new ImageAnalyzerProvider(), Processor, null, new DefaultHyperlinkFormatter())
					.DrawText(text, bounds, VAlign.Top, TextAlign.Left, TextFont, FillPattern.Black);
				xml.WriteEndElement();
			}
			return XDocument.Parse(output.ToString()).Descendants("text").ToList();
		}

		[Fact]
		public void SvgTextInBoundsDrawnRightToLeftWrapsToTheirWidth()
		{
			// Bounds from x 200 back to x 40: wide enough for both words on one line.
			Assert.Single(OlderSvgTextLines("Hello world", new Rectangle2D(200, 10, -160, 30)));
		}

		[Fact]
		public void SvgGradientStopHalfwayIsWrittenAtFiftyPercent()
		{
			var fill = new MultiStepLinearFill();
			fill.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 0), 0.5));
			var output = new StringBuilder();
			using (var xml = System.Xml.XmlWriter.Create(output))
				SvgFillPatternWriter.Write(xml, fill, 0);
			Assert.Equal("50%", XDocument.Parse(output.ToString()).Descendants("stop").Last().Attribute("offset").Value);
		}

		[Fact]
		public void SvgTextWrappedToTwoLinesGivesEachALineOfHeight()
		{
			// A width of 40 is too narrow for "Hello world" at 12 points, so it wraps to two lines
			// whose baselines lie at least the font size apart.
			var baselines = OlderSvgTextLines("Hello world", new Rectangle2D(10, 10, 40, 30)).Select(t => (double)t.Attribute("y")).ToList();
			Assert.Equal(2, baselines.Count);
			Assert.True(baselines[1] - baselines[0] >= 12, $"{baselines[0]}, {baselines[1]}");
		}

		[Fact]
		public void FlipOfAShapeRotatedTheOtherWayTurnsItAsThePositiveAngleDoes()
		{
			double turned = 0;
			// Starts as Vertical so the assertion proves the callback set Horizontal.
			Direction flipped = Direction.Vertical;
			// A horizontal mirror turns -30 degrees into 30: a turn of 60 (modulo a full turn), then the flip.
			FlipUtilities.FlipRotatedShape(Direction.Horizontal, -30, a => turned += a, d => flipped = d);
			// Brings any turn into 0 to 360: −300 gives (−300 + 360) % 360 = 60.
			Assert.Equal(60, ((turned % 360) + 360) % 360, 6);
			Assert.Equal(Direction.Horizontal, flipped);
		}

		[Fact]
		public void ChangeUndoesAndRedoes()
		{
			var (document, tracker) = NewTrackedDocument();
			Assert.False(tracker.CanUndo);

			document.Box.X = 50;
			Assert.True(tracker.CanUndo);
			Assert.True(tracker.IsModified);

			tracker.Undo();
			Assert.Equal(0, document.Box.X);
			Assert.True(tracker.CanRedo);
			// After one change and one undo nothing is left to undo.
			Assert.False(tracker.CanUndo);

			tracker.Redo();
			Assert.Equal(50, document.Box.X);
			Assert.False(tracker.CanRedo);
		}

		[Fact]
		public void NewChangeAfterUndoingPastTheSavedStateLeavesTheDocumentModified()
		{
			var (document, tracker) = NewTrackedDocument();
			document.Box.X = 50;
			// The saved state is the one with X = 50.
			tracker.MarkSaved();
			tracker.Undo();
			// A new change after undoing drops the redo step back to the saved state, so the
			// document stays modified.
			document.Box.X = 70;
			Assert.True(tracker.IsModified);
		}

		[Fact]
		public void BadExpressionIsInvalidAndThrows()
		{
			// The parenthesis is never closed.
			var expression = new Expression("2*(3+");
			Assert.False(expression.IsValid);
			Assert.Throws<CalculateException>(() => expression.Evaluate<double>());
			Assert.Throws<CalculateException>(() => new Expression("nosuchfunction(1)").Evaluate<double>());
		}

		[Fact]
		public void EmptyDrawingExportsValidDocumentsWithoutShapes()
		{
			// The null visual draws nothing; the file must still be complete.
			string pdf = ExportPdf(null);
			Assert.StartsWith("%PDF-1.4", pdf);
			Assert.EndsWith("%%EOF\n", pdf);
			Assert.Contains("/MediaBox [0 0 150 75]", pdf);
			// No rectangle or fill colour operator appears on an empty page.
			Assert.DoesNotContain(" re\n", pdf);
			Assert.DoesNotContain(" rg\n", pdf);

			XDocument svg = ExportSvg(null);
			Assert.Equal("svg", svg.Root.Name.LocalName);
			// SVG keeps the page in its own units, 200 by 100, where the PDF box was 150 by 75.
			Assert.Equal("0 0 200 100", svg.Root.Attribute("viewBox").Value);
			Assert.Empty(svg.Root.Elements());
		}

		[Fact]
		public void ChangesInsideOneOperationUndoTogetherToTheirStart()
		{
			var (document, tracker) = NewTrackedDocument();
			// A drag: many moves and a resize inside one operation.
			using (tracker.BeginOperation())
			{
				for (int x = 1; x <= 5; x++)
					document.Box.X = x * 10;
				document.Box.Width = 30;
				// The open operation is not yet undoable.
				Assert.False(tracker.CanUndo);
			}

			tracker.Undo();
			// One undo returns to the values before the operation, X 0 and Width 10, not to the
			// last X before 50 (40).
			Assert.Equal(0, document.Box.X);
			Assert.Equal(10, document.Box.Width);
			Assert.False(tracker.CanUndo);

			tracker.Redo();
			Assert.Equal(50, document.Box.X);
			Assert.Equal(30, document.Box.Width);
		}

		[Fact]
		public void ColorNamesTakeBothGraySpellingsAndNumbersAbove255GiveBlack()
		{
			// 0xd3 is 211 in each channel.
			Assert.Equal(Color.FromArgb(255, 0xd3, 0xd3, 0xd3), ColorUtilities.GetColorFromName("lightgray"));
			Assert.Equal(ColorUtilities.GetColorFromName("lightgrey"), ColorUtilities.GetColorFromName("LightGray"));
			// 300 is above 255, so the whole colour falls back to black rather than clamping.
			Assert.Equal(Color.Black, ColorUtilities.GetColorFromName("rgb(300,0,0)"));
			Assert.Equal(Color.Black, ColorUtilities.GetColorFromName("255 300 0"));
		}

		[Fact]
		public void ShortHexColorRepeatsEachDigitAndOtherWordsGiveBlack()
		{
			// Each digit is doubled: f → ff, 8 → 88, 0 → 00.
			Assert.Equal(Color.FromArgb(255, 0xff, 0x88, 0x00), ColorUtilities.GetColorFromName("#f80"));
			Assert.Equal(Color.Black, ColorUtilities.GetColorFromName("fog"));
		}

		[Fact]
		public void SvgUseOfAGroupInDefsDrawsAllItsChildren()
		{
			// Records the drawing into a visual, read back as Result.
			var recorder = new VisualDrawingContext(Processor);
			// The use element points at group "a" in defs, so both of its paths must come out.
			new SvgPresenter().Draw(recorder, "<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"><defs><g id=\"a\">"
				+ "<path d=\"M 10 10 L 50 10\" stroke=\"red\"/><path d=\"M 10 40 L 50 40\" stroke=\"blue\"/></g></defs><use xlink:href=\"#a\"/></svg>");
			XDocument svg = ExportSvg(recorder.Result);
			XNamespace ns = "http://www.w3.org/2000/svg";
			Assert.Equal(2, svg.Descendants(ns + "path").Count());
		}

		[Fact]
		public void SvgPathMovetoWithFurtherPairsDrawsLines()
		{
			// An imported picture is drawn through the presenter into the element's visual.
			var recorder = new VisualDrawingContext(Processor);
			// After a moveto, further coordinate pairs are implicit linetos: one M then L to (50,
			// 10) and L to (50, 40); z adds no L.
			new SvgPresenter().Draw(recorder, "<svg xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M 10 10 50 10 50 40 z\" fill=\"red\"/></svg>");
			XDocument svg = ExportSvg(recorder.Result);
			XNamespace ns = "http://www.w3.org/2000/svg";
			string d = svg.Descendants(ns + "path").Single().Attribute("d").Value;
			Assert.Equal(1, d.Count(c => c == 'M'));
			Assert.Equal(2, d.Count(c => c == 'L'));
		}

		[Fact]
		public void SvgThatFailsToParseDrawsNothingWhenDrawnAgain()
		{
			// The path's data ends after a comma, so parsing stops after the group and the rect.
			string text = "<svg xmlns=\"http://www.w3.org/2000/svg\"><g transform=\"translate(5,5)\">"
				+ "<rect x=\"0\" y=\"0\" width=\"10\" height=\"10\"/><path d=\"M 0 0 L 5 ,\"/></g></svg>";
			var presenter = new SvgPresenter();
			var recorder = new VisualDrawingContext(Processor);
			presenter.Draw(recorder, text);
			// Drawing the same text twice with one presenter checks that the second draw yields
			// nothing as well.
			presenter.Draw(recorder, text);
			XDocument svg = ExportSvg(recorder.Result);
			XNamespace ns = "http://www.w3.org/2000/svg";
			Assert.Empty(svg.Descendants(ns + "rect").Concat(svg.Descendants(ns + "path")));
		}

		/// <summary>
		/// Lists a visual before its children, depth first: a group G holding R and E gives G, R,
		/// E.
		/// </summary>
		static IEnumerable<Visual> AllVisuals(Visual visual) =>
			visual is CompositeVisualBase composite ? composite.Children.SelectMany(AllVisuals).Prepend(visual) : new[] { visual };

		[Fact]
		public void SvgImportReadsPercentGradientEndsAndTransformsWithTrailingSpace()
		{
			var recorder = new VisualDrawingContext(Processor);
			// The transform string ends in a space; Single below also requires the rectangle to be
			// read despite it.
			SVGConverter.Convert("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"50\">"
				+ "<defs><linearGradient id=\"g\" x1=\"0%\" x2=\"100%\"><stop offset=\"0\" stop-color=\"red\"/><stop offset=\"1\" stop-color=\"blue\"/></linearGradient></defs>"
				+ "<rect x=\"10\" y=\"10\" width=\"50\" height=\"20\" fill=\"url(#g)\" transform=\"translate(5,0) \"/></svg>", recorder, Processor);
			// The end at 100% lies on the right edge of the box: 1 as a fraction of its width.
			var fill = (MultiStepLinearFill)AllVisuals(recorder.Result).OfType<RectangleVisual>().Single().Fill;
			// 0% gives 0, the box's left edge.
			Assert.Equal(0, fill.StartPoint.X, 6);
			Assert.Equal(1, fill.EndPoint.X, 6);
		}

		[Fact]
		public void SvgExportKeepsStrokeOpacityAndDrawsClippedLayers()
		{
			var clip = new DrawingRectangleGeometry { Location = new Vector2D(0, 0), Size = new Vector2D(50, 50) };
			// Alpha 51 of 255 is 0.2, the stroke opacity expected in the style.
			var pen = new Pen(new SolidFill(Color.FromArgb(51, 0, 0, 255)), 2);
			// The rectangle sits in a half-opaque layer clipped to 50 by 50; Single requires it to
			// be written once.
			XDocument svg = ExportSvg(new OpacityLayerVisual(new Visual[] { new RectangleVisual(new Vector2D(10, 10), new Vector2D(80, 40), 0, FillPattern.Red, pen) }, 0.5, null, clip));
			XNamespace ns = "http://www.w3.org/2000/svg";
			Assert.Contains("stroke-opacity:0.2;", svg.Descendants(ns + "rect").Single().Attribute("style").Value);
		}

		[Fact]
		public void PdfSoftMaskStreamEndsWithTheChecksumOfItsData()
		{
			var bitmap = new SkiaSharp.SKBitmap(4, 2);
			// Every pixel gets alpha 100, so the extracted alpha channel is not all opaque.
			bitmap.Erase(new SkiaSharp.SKColor(255, 0, 0, 100));
			var image = new ImageData(bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray());
			string pdf = ExportPdf(new ImageVisual(image, new Vector2D(10, 10), new Vector2D(40, 20)));

			// The soft mask is the grey stream; its data starts after the "stream" line.
			int start = pdf.IndexOf("stream\n", pdf.IndexOf("/ColorSpace /DeviceGray")) + "stream\n".Length;
			string mask = pdf.Substring(start, pdf.IndexOf("\nendstream", start) - start);
			// The zlib writer of .NET ends its data with the same Adler-32 checksum.
			var expected = new MemoryStream();
			// The using block's end writes the zlib trailer, which holds the checksum; leaveOpen
			// keeps the memory stream for ToArray.
			using (var zlib = new System.IO.Compression.ZLibStream(expected, System.IO.Compression.CompressionLevel.Optimal, true))
				zlib.Write(Processor.ExtractAlphaChannel(image));
			// Only the last four bytes are compared: Adler-32 depends only on the uncompressed
			// data, while the compressed body may differ.
			Assert.Equal(Encoding.Latin1.GetString(expected.ToArray()[^4..]), mask[^4..]);
		}

		[Fact]
		public void ProgressiveJpegReportsItsSize()
		{
			// SOI, a JFIF APP0 segment, then a progressive frame header (C2): 8 bits, height 32, width 64.
			var jpeg = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10 };
			jpeg.AddRange(Encoding.ASCII.GetBytes("JFIF\0"));
			jpeg.AddRange(new byte[] { 1, 1, 0, 0, 1, 0, 1, 0, 0 });
			// Segment length 0x000B = 11 counts the length field, precision, height, width and one
			// three-byte component.
			jpeg.AddRange(new byte[] { 0xFF, 0xC2, 0x00, 0x0B, 0x08, 0x00, 0x20, 0x00, 0x40, 0x01, 0x01, 0x11, 0x00 });

			// Vector2D takes width first: (64, 32).
			Assert.Equal(new Vector2D(64, 32), new ImageAnalyzerProvider().GetImageSize(new ImageData(jpeg.ToArray())));
		}

		[Fact]
		public void FailedOperandLeavesNoPercentBaseBehind()
		{
			// The right operand throws after 200 became the base of a following percent.
			Assert.Throws<CalculateException>(() => new Expression("200 + nosuchfunction(1)").Evaluate<double>());
			Assert.Throws<CalculateException>(() => new Expression("200 - nosuchfunction(1)").Evaluate<double>());
			// A fresh expression still reads 10% as 0.1, not 10% of 200 = 20.
			Assert.Equal(0.1, new Expression("10%").Evaluate<double>(), 9);
		}

		[Fact]
		public void GridWithoutSpacingDrawsNothing()
		{
			var recorder = new VisualDrawingContext(Processor);
			var page = new Rectangle2D(0, 0, 100, 100);
			// The spacing is still its default zero.
			var drawing = Task.Run(() => new GridPresenter().DrawGrid(page, page, Vector2D.Empty, recorder, Color.Transparent));
			Assert.True(drawing.Wait(TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void PathBoundsFollowAnAddedSegment()
		{
			var path = new DrawingPathGeometry(new Vector2D(0, 0), false);
			path.AddLine(new Vector2D(10, 10));
			Assert.Equal(new Rectangle2D(0, 0, 10, 10), path.BoundingBox);

			// The bounds must widen from 10 to 50 after being read once.
			path.AddLine(new Vector2D(50, 10));
			Assert.Equal(new Rectangle2D(0, 0, 50, 10), path.BoundingBox);
		}

		[Fact]
		public void MisspelledColorNameGivesBlack()
		{
			// An unknown name gives black.
			Assert.Equal(Color.Black, ColorUtils.GetColorFromName("greeen"));
		}

		[Fact]
		public void NewGradientStopKeepsOffsetOrderAndBlendsItsNeighbours()
		{
			var fill = new MultiStepLinearFill();
			fill.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 0), 0));
			fill.Stops.Add(new GradientFillStop(Color.FromArgb(255, 0, 0, 255), 0.5));
			Vector2D start = new Vector2D(0, 0), end = new Vector2D(100, 0);

			// Between the two stops: the colour is blended from both.
			Assert.Equal(1, FillUtilities.CreateNewStop(fill, new Vector2D(25, 0), start, end));
			// Half of 255 in red and blue, rounded down to 127.
			Assert.Equal(Color.FromArgb(255, 127, 0, 127), fill.Stops[1].Color);
			// Past the last stop: the new stop goes last, in the last stop's colour.
			Assert.Equal(3, FillUtilities.CreateNewStop(fill, new Vector2D(75, 0), start, end));
			Assert.Equal(Color.FromArgb(255, 0, 0, 255), fill.Stops[3].Color);
		}

		[Fact]
		public void HitTestFollowsQuadraticCurvesAndEvenOddRings()
		{
			// The curve from (0,0) about (50,100) to (100,0) passes through (50,50).
			var curve = new DrawingPathGeometry(new Vector2D(0, 0), false, false);
			curve.AddQuadraticBezier(new Vector2D(50, 100), new Vector2D(100, 0));
			// At t = 0.5 the curve is 0.25·P0 + 0.5·P1 + 0.25·P2 = (50, 50); the 2 by 2 box is
			// centred there.
			Assert.True(global::HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(49, 49, 2, 2), curve));

			// A ring: a square with a square hole.
			var ring = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
			ring.SubGeometrys.Add(new DrawingRectangleGeometry(new Vector2D(0, 0), new Vector2D(100, 100)));
			ring.SubGeometrys.Add(new DrawingRectangleGeometry(new Vector2D(25, 25), new Vector2D(50, 50)));
			// The box spans x 20 to 30, so it reaches the band from 20 to 25 between the outer
			// edge and the hole.
			Assert.True(global::HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(20, 40, 10, 10), ring));
			// This box lies wholly inside the hole, 25 to 75, which even-odd leaves unfilled.
			Assert.False(global::HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(45, 45, 10, 10), ring));
		}

		[Fact]
		public void GroupBoundsTakeInAChildAddedAfterTheyWereRead()
		{
			var group = new DrawingGeometryGroup();
			group.Add(new DrawingRectangleGeometry(new Vector2D(0, 0), new Vector2D(100, 100)));
			// Bounds are read before the second child is added.
			Assert.Equal(new Rectangle2D(0, 0, 100, 100), group.BoundingBox);
			group.Add(new DrawingRectangleGeometry(new Vector2D(100, 100), new Vector2D(50, 50)));
			// The union of (0, 0)–(100, 100) and (100, 100)–(150, 150).
			Assert.Equal(new Rectangle2D(0, 0, 150, 150), group.BoundingBox);
		}

		[Fact]
		public void PdfIndirectObjectIsWrittenAsOneDictionary()
		{
			var pdf = new PdfFile(Processor, new SkiaImageRenderer(), "Test");
			// The object is not kept; the test expects the constructor to add it to the file.
			new PdfIndirectObject(pdf, "/Type /Test");
			var stream = new MemoryStream();
			pdf.WriteToStream(stream);
			string text = Encoding.Latin1.GetString(stream.ToArray());
			// Expects the dictionary body written once, between "obj" and "endobj".
			Assert.Contains("obj\n<</Type /Test\n>>\nendobj", text);
		}
	}
}
