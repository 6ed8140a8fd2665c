using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using Belrelio;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Diagrams.Icons;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Skia;
using Xunit;

namespace Belrelio.Diagrams.Tests
{
	/// <summary>The in-place editor stand-in: it records what the shape asked for and answers with a text.</summary>
	class TestTextEditor : IRichTextEditorExecutor
	{
		public string Answer { get; set; }
		public BoundedRichTextEditorParameters Asked { get; private set; }

		public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
		{
			Asked = (BoundedRichTextEditorParameters)parameters;
			return Task.FromResult(new RichTextEditorResult { Text = Answer, TextFormat = parameters.TextFormat });
		}
	}

	public class DiagramTests
	{
		static readonly SkiaDrawingContext Processor = new SkiaDrawingContext(StringMeasureMode.SkiaText);
		readonly Container container;
		readonly SerializationService serializer;
		readonly ToolboxService toolbox;
		readonly ChangeTracker tracker = new ChangeTracker();
		readonly TestTextEditor editor = new TestTextEditor();

		/// <summary>The designer's way (AppWorkspace): the assemblies go into the container, the serializer and the toolbox.</summary>
		public DiagramTests()
		{
			LocalizationService.Current = new LocalizationService();
			container = new Container();
			container.RegisterInstance<LocalizationService>(typeof(LocalizationService), LocalizationService.Current);
			serializer = container.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService());
			toolbox = container.RegisterInstance<ToolboxService>(typeof(ToolboxService), new ToolboxService { DefaultTheme = ThemeBuilder.BuildDefaultTheme() });
			container.RegisterInstance<ImageLoaderService>(typeof(IImageLoaderService), new ImageLoaderService());
			container.RegisterInstance<ChangeTracker>(typeof(ChangeTracker), tracker);
			container.RegisterInstance<TestTextEditor>(typeof(IRichTextEditorExecutor), editor);
			foreach (Assembly asm in new[] { typeof(Automated).Assembly, typeof(IDrawingElement).Assembly, typeof(Element).Assembly,
				typeof(IconsToolboxBuilderBase).Assembly, typeof(VisioBlock).Assembly })
			{
				container.Register(asm);
				serializer.Register(asm);
				toolbox.Register(asm);
			}
		}

		/// <summary>A document as the document model opens it: the default theme, a flow chart type, one page.</summary>
		Document NewDocument(out Page page)
		{
			var document = new Document { DocumentType = new FlowChartDocumentType(), Theme = ThemeBuilder.BuildDefaultTheme() };
			document.Pages.Add(page = new Page { Name = "Page 1", PaperSize = PaperSize.A4, CanGrow = true });
			document.ReceiveNotification += (sender, e) => e.Receive(tracker);
			return document;
		}

		/// <summary>Start -> OK? : a process and a decision joined right port to left port.</summary>
		static Connection AddFlow(Page page, out FlowChartProcess process, out FlowChartDecision decision)
		{
			page.Elements.Add(process = new FlowChartProcess { Location = new Vector2D(100, 100), Size = new Vector2D(120, 60), Text = "Start", StyleName = "Node" });
			page.Elements.Add(decision = new FlowChartDecision { Location = new Vector2D(320, 90), Size = new Vector2D(100, 80), Text = "OK?", StyleName = "Node" });
			var connection = new Connection { Text = "go" };
			page.Elements.Add(connection);
			ConnectionHelper.Connect(process.RightPort, connection.StartPort);
			ConnectionHelper.Connect(decision.LeftPort, connection.EndPort);
			return connection;
		}

		Document SaveAndRead(Document document)
		{
			return (Document)serializer.ReadFromPackage(serializer.WriteToPackage(document));
		}

		static IConnectable MasterAt(Connection connection, ConnectionPort end) =>
			connection.Connectors.Single(c => c.SlavePort.Id == end.Id).Master;

		[Fact]
		public void FlowChartSavedToPackageReadsBackWithItsConnectorJoined()
		{
			var document = NewDocument(out Page page);
			var connection = AddFlow(page, out var process, out var decision);
			Assert.Equal(process.Location + new Vector2D(120, 30), connection.StartPoint);

			var read = SaveAndRead(document);

			var readPage = Assert.Single(read.Pages);
			Assert.IsType<FlowChartDocumentType>(read.DocumentType);
			Assert.Equal(new[] { typeof(FlowChartProcess), typeof(FlowChartDecision), typeof(Connection) }, readPage.Elements.Cast<Element>().Select(e => e.GetType()));
			var shapes = readPage.Elements.OfType<TextBlockBase>().ToList();
			Assert.Equal(new[] { "Start", "OK?" }, shapes.Select(s => s.Text));
			Assert.Equal(new[] { process.Location, decision.Location }, shapes.Select(s => s.Location));
			Assert.Equal(new[] { process.Size, decision.Size }, shapes.Select(s => s.Size));

			var readConnection = readPage.Elements.OfType<Connection>().Single();
			Assert.Equal("go", readConnection.Text);
			Assert.Same(shapes[0], MasterAt(readConnection, readConnection.StartPort));
			Assert.Same(shapes[1], MasterAt(readConnection, readConnection.EndPort));
			Assert.Equal("right", readConnection.Connectors.Single(c => c.Master == shapes[0]).MasterPort.Id);
			Assert.Equal("left", readConnection.Connectors.Single(c => c.Master == shapes[1]).MasterPort.Id);
			Assert.Single(shapes[0].Connectors);
			// The read connector still pulls its end: moving the decision moves the connection's end point.
			container.Resolve<ITransformer>(shapes[1]).Move(new Vector2D(0, 50));
			readPage.Update();
			Assert.Equal(shapes[1].Location + new Vector2D(0, 40), readConnection.EndPoint);
			// The styles come from the theme that was saved with the document.
			Assert.Equal(connection.EndCap, readConnection.EndCap);
			Assert.Equal(shapes[1].GetFont().FontFamily, decision.GetFont().FontFamily);
		}

		public static IEnumerable<object[]> ToolboxGroups => new[]
		{
			new object[] { "FlowCharts", typeof(FlowChartDecision) },
			new object[] { "FloorPlans", typeof(FloorPlanWall) },
			new object[] { "Circuits", typeof(Resistor) },
			new object[] { "Uml", typeof(UmlClass) },
			new object[] { "Bpmn20", typeof(Bpmn2Gateway) },
			new object[] { "Common", typeof(CubePseudo3DElement) },
			new object[] { "Images", typeof(CustomPictureBlock) },
		};

		[Theory]
		[MemberData(nameof(ToolboxGroups))]
		public void ToolboxGroupItemsCreateTheirShapes(string groupName, Type expected)
		{
			ToolboxGroup group = toolbox.Create(container).Items.Single(g => g.Name == groupName);
			var items = group.Items.SelectMany(category => category.Items).OfType<PrototypeToolboxItem>().ToList();
			Assert.NotEmpty(items);

			var created = new List<object>();
			foreach (var item in items)
			{
				object element = Assert.Single(item.Create(container));
				// A fresh copy of the prototype each time, so shapes put on a page never share state.
				Assert.IsType(item.Prototype.GetType(), element);
				Assert.NotSame(item.Prototype, element);
				Assert.IsAssignableFrom<IDrawingElement>(element);
				created.Add(element);
			}
			Assert.Contains(created, e => e.GetType() == expected);
			if (expected == typeof(CustomPictureBlock))
				Assert.All(created.Cast<CustomPictureBlock>(), p => Assert.NotEmpty(p.ImageStream));
		}

		[Fact]
		public void FlowChartExportedToVdxImportsBackWithShapesTextsAndConnector()
		{
			NewDocument(out Page page);
			AddFlow(page, out var process, out var decision);

			var stream = new MemoryStream();
			using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
			{
				// As the VDX export filter sets it up: an A4 wide page, the y axis turned over.
				var converter = new VdxExportGeometryConverter(page.Size.Y, 21 / 2.54 / page.Size.X);
				VdxExporter.ExportDocument(writer, new VdxDrawingContext(writer, new ImageAnalyzerProvider(), Processor, converter), page);
			}
			stream.Position = 0;
			Document imported = new VisioImporter(Processor).ImportVdx(stream);

			var importedPage = Assert.Single(imported.Pages);
			// Each shape goes out as a group of its figure and its text, and comes back as one.
			var groups = importedPage.Elements.OfType<Group>().ToList();
			Assert.Equal(new[] { "Start", "OK?" }, groups.Select(g => g.Elements.OfType<VisioBlock>().Single(b => b.Text != "").Text));
			for (int i = 0; i < 2; i++)
			{
				Rectangle2D original = (i == 0 ? (Element)process : decision).GetBoundingBox(), bounds = groups[i].GetBoundingBox();
				Assert.Equal(original.Left, bounds.Left, 1);
				Assert.Equal(original.Top, bounds.Top, 1);
				Assert.Equal(original.Width, bounds.Width, 1);
				Assert.Equal(original.Height, bounds.Height, 1);
			}
			// The exporter writes the connector's line and glue, not its label.
			var connection = importedPage.Elements.OfType<Connection>().Single();
			// The connector glues to the figure of each group.
			Assert.Same(groups[0].Elements[0], MasterAt(connection, connection.StartPort));
			Assert.Same(groups[1].Elements[0], MasterAt(connection, connection.EndPort));
		}

		[Fact]
		public void VdxArcWithoutBulgeImportsAsAStraightLine()
		{
			// A 1 x 0.5 inch shape whose bottom edge is an ArcTo with bulge 0, as Visio writes a straight arc.
			string vdx = "<VisioDocument xmlns=\"http://schemas.microsoft.com/visio/2003/core\"><Pages><Page ID=\"0\" NameU=\"P\">"
				+ "<PageSheet><PageProps><PageWidth>2</PageWidth><PageHeight>1</PageHeight></PageProps></PageSheet><Shapes><Shape ID=\"1\" Type=\"Shape\">"
				+ "<XForm><PinX>1</PinX><PinY>0.5</PinY><Width>1</Width><Height>0.5</Height><LocPinX>0.5</LocPinX><LocPinY>0.25</LocPinY><Angle>0</Angle></XForm>"
				+ "<Geom IX=\"0\"><NoFill>1</NoFill><MoveTo IX=\"1\"><X>0</X><Y>0</Y></MoveTo><ArcTo IX=\"2\"><X>1</X><Y>0</Y><A>0</A></ArcTo></Geom>"
				+ "</Shape></Shapes></Page></Pages></VisioDocument>";
			Document imported = new VisioImporter(Processor).ImportVdx(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(vdx)));

			VisioBlock block = imported.Pages[0].Elements.OfType<VisioBlock>().Single();
			Assert.DoesNotContain("Infinity", block.SvgContent);
			Assert.DoesNotContain("NaN", block.SvgContent);
			Assert.Matches("d=\"M [0-9.,]+ L [0-9.,]+\"", block.SvgContent);
		}

		[Fact]
		public void VdxGeometryKeepsEveryFigureAndPutsAnEllipseWhereItsCentreIs()
		{
			// Two 1 x 0.5 inch shapes: one geometry section holding two separate lines, each begun by its own MoveTo,
			// and an ellipse centred 0.1 inch above the bottom edge, 0.2 x 0.1 inch in size.
			string xform = "<XForm><PinX>1</PinX><PinY>0.5</PinY><Width>1</Width><Height>0.5</Height><LocPinX>0.5</LocPinX><LocPinY>0.25</LocPinY><Angle>0</Angle></XForm>";
			string vdx = "<VisioDocument xmlns=\"http://schemas.microsoft.com/visio/2003/core\"><Pages><Page ID=\"0\" NameU=\"P\">"
				+ "<PageSheet><PageProps><PageWidth>2</PageWidth><PageHeight>1</PageHeight></PageProps></PageSheet><Shapes><Shape ID=\"1\" Type=\"Shape\">" + xform
				+ "<Geom IX=\"0\"><NoFill>1</NoFill><MoveTo IX=\"1\"><X>0</X><Y>0</Y></MoveTo><LineTo IX=\"2\"><X>1</X><Y>0</Y></LineTo>"
				+ "<MoveTo IX=\"3\"><X>0</X><Y>0.5</Y></MoveTo><LineTo IX=\"4\"><X>1</X><Y>0.5</Y></LineTo></Geom></Shape><Shape ID=\"2\" Type=\"Shape\">" + xform
				+ "<Geom IX=\"0\"><Ellipse IX=\"1\"><X>0.5</X><Y>0.1</Y><A>0.6</A><B>0.1</B><C>0.5</C><D>0.15</D></Ellipse></Geom>"
				+ "</Shape></Shapes></Page></Pages></VisioDocument>";
			Document imported = new VisioImporter(Processor).ImportVdx(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(vdx)));

			var blocks = imported.Pages[0].Elements.OfType<VisioBlock>().ToList();
			Assert.Matches("d=\"M [0-9.,]+ L [0-9.,]+ M [0-9.,]+ L [0-9.,]+\"", blocks[0].SvgContent);
			// The shape is 1122.52 units wide; the ellipse starts at its leftmost point, 0.4 inch from the top.
			Assert.Contains("d=\"M 449.0079,449.0079 A ", blocks[1].SvgContent);
		}

		[Fact]
		public void EditedTextSitsInsideTheShapesMarginsAndFollowsItsSize()
		{
			NewDocument(out Page page);
			// A delay keeps its text out of its round end: the right margin is a quarter of the width.
			var delay = new FlowChartDelay { Location = new Vector2D(50, 50), Size = new Vector2D(200, 80) };
			page.Elements.Add(delay);
			var behaviour = container.Resolve<IDesignTimeBehaviour>(delay);

			editor.Answer = "Wait 5 minutes";
			behaviour.ShowEditor(null);
			Assert.Equal("Wait 5 minutes", delay.Text);
			Assert.Equal(new Rectangle2D(4, 4, 200 - 4 - 50, 80 - 8), editor.Asked.Bounds);
			Assert.Equal(delay.Location, editor.Asked.Translate);

			// Resized as the resize adorner does it: the text box follows the new width.
			container.Resolve<ITransformer>(delay).SetLogicalBounds(new LogicalBounds(delay.Location, new Vector2D(400, 120), 0));
			editor.Answer = "Wait 10 minutes";
			behaviour.ShowEditor(null);
			Assert.Equal(new Rectangle2D(4, 4, 400 - 4 - 100, 120 - 8), editor.Asked.Bounds);
			Assert.Equal("Wait 5 minutes", editor.Asked.Text);
			// Each edit is one undo step.
			tracker.Undo();
			Assert.Equal("Wait 5 minutes", delay.Text);
			tracker.Redo();
			Assert.Equal("Wait 10 minutes", delay.Text);

			// Margins set by the user win over the figure's own.
			delay.CustomTextMargins = new Margins(10);
			behaviour.ShowEditor(null);
			Assert.Equal(new Rectangle2D(10, 10, 380, 100), editor.Asked.Bounds);
		}

		[Fact]
		public void RemovingAnEndShapeDisconnectsTheConnectorAndKeepsIt()
		{
			var document = NewDocument(out Page page);
			var connection = AddFlow(page, out var process, out var decision);
			Vector2D end = connection.EndPoint;

			// The clipboard service's Delete: the shape leaves its parent, then every element left is told.
			page.Elements.Remove(decision);
			foreach (var element in page.Elements.Cast<Element>().ToList())
				container.Resolve<IDesignTimeBehaviour>(element).OnElementDeleted(decision);

			Assert.Contains(connection, page.Elements.Cast<Element>());
			var left = Assert.Single(connection.Connectors);
			Assert.Same(process, left.Master);
			Assert.Null(connection.EndPort.GetConnector());
			Assert.Equal(end, connection.EndPoint);

			// The loose end is saved and read back loose.
			var readConnection = SaveAndRead(document).Pages[0].Elements.OfType<Connection>().Single();
			Assert.Single(readConnection.Connectors);
			Assert.Equal(end, readConnection.EndPoint);
		}

		[Fact]
		public void LifelineBoundsHoldItsBentLineAndResizeKeepsItsEnds()
		{
			NewDocument(out Page page);
			// The default control points bend the line 20 to the side: (30,20) and (60,20).
			var lifeline = new UmlLifeline { StartPoint = new Vector2D(0, 0), EndPoint = new Vector2D(90, 0) };
			page.Elements.Add(lifeline);

			Assert.Equal(new Rectangle2D(0, 0, 90, 20), lifeline.GetBoundingBox());
			// Set back as the resize adorner does it: the ends stay where they were.
			var transformer = container.Resolve<ITransformer>(lifeline);
			transformer.SetLogicalBounds(transformer.GetLogicalBounds());
			Assert.Equal(new Vector2D(0, 0), lifeline.StartPoint);
			Assert.Equal(new Vector2D(90, 0), lifeline.EndPoint);
		}

		[Fact]
		public void ChevronGroupPartsTakeTheSidesOfTheGroupsKind()
		{
			// Sheared: the two outer ends are round, the other sides are the kind's plain side.
			var group = ChevronGroup.BuildChevron(3, Direction.Right, new Vector2D(300, 50), new ChevronGroupKind(ChevronSideKind.Plain, true, false));
			var parts = group.Elements.Cast<ChevronGroupPart>().ToList();
			Assert.Equal(new[] { ChevronSideKind.Round, ChevronSideKind.Plain, ChevronSideKind.Plain }, parts.Select(p => p.LeftSideKind));
			Assert.Equal(new[] { ChevronSideKind.Plain, ChevronSideKind.Plain, ChevronSideKind.Round }, parts.Select(p => p.RightSideKind));
			// Another kind set on the built group shows on its parts.
			group.ChevronGroupKind = new ChevronGroupKind(ChevronSideKind.LeftArrow, false, false);
			Assert.All(parts, p => Assert.Equal(ChevronSideKind.LeftArrow, p.LeftSideKind));
		}

		[Fact]
		public void PetriBarTurnedUprightTurnsItsSidePorts()
		{
			var bar = new UmlPetriBar { Size = new Vector2D(48, 6) };
			var top = bar.GetPort("top1");
			Assert.Equal(270, top.GetDirection(null));
			bar.Direction = Direction.Vertical;
			// The port has moved to the left side and faces left.
			Assert.Equal(new Vector2D(0, 1), top.GetPoint(null));
			Assert.Equal(180, top.GetDirection(null));
		}

		[Fact]
		public void EmptyPageSavesAndReadsBackEmpty()
		{
			var document = NewDocument(out Page page);
			page.PageOrientation = PageOrientation.Landscape;

			var read = SaveAndRead(document);

			var readPage = Assert.Single(read.Pages);
			Assert.Empty(readPage.Elements);
			Assert.Equal("Page 1", readPage.Name);
			Assert.Equal(PageOrientation.Landscape, readPage.PageOrientation);
			Assert.Equal(page.Size, readPage.Size);
			// An empty growing page is just its paper.
			Assert.Equal(new Rectangle2D(Vector2D.Empty, page.Size), readPage.Bounds);
			Assert.NotNull(read.Theme);
		}

		[Fact]
		public void ArcOfAnInsertedSvgEllipseStaysOnTheEllipse()
		{
			// A quarter-turn arc of the ellipse centred at (110, 60) with radii 100 and 50, from
			// parameter 0.3 to 1.2, read as the designer's InsertSvg reads a file.
			const string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"300\" height=\"200\">" +
				"<path d=\"M 205.534 74.776 A 100 50 0 0 1 146.236 106.602\" fill=\"none\" stroke=\"black\"/></svg>";
			var context = new BeziergonDrawingContext(Processor);
			new SvgPresenter().Draw(context, svg);

			var points = Assert.IsType<Beziergon>(Assert.Single(context.ResultElements)).Points;
			// The middle of the curve is the point of the ellipse at parameter 0.75.
			var middle = (points[0].Position + points[0].GetNextControlPoint() * 3 + points[1].GetPreviousControlPoint() * 3 + points[1].Position) / 8;
			Assert.True((middle - new Vector2D(110 + 100 * Math.Cos(0.75), 60 + 50 * Math.Sin(0.75))).Length < 0.1, middle.ToString());
		}

		[Fact]
		public void FigureRemovedFromADrawnPathShapeLeavesItsGeometry()
		{
			var shape = new PathShapeBlock();
			foreach (double x in new[] { 0d, 200d })
			{
				var figure = new PathShapeFigure();
				figure.Points.Add(new PathShapePoint { Position = new Vector2D(x, 0), Mode = PathPointMode.Linear });
				figure.Points.Add(new PathShapePoint { Position = new Vector2D(x + 100, 100), Mode = PathPointMode.Linear });
				shape.Figures.Add(figure);
			}
			Assert.IsType<DrawingGeometryGroup>(shape.CreateGeometry());

			// As deleting the last points of a figure removes it.
			shape.Figures.RemoveAt(1);

			Assert.IsType<DrawingPathGeometry>(shape.CreateGeometry());
		}

		[Fact]
		public void ConnectorOnTheFigureOfARotatedPathShapeStaysAtItsCentre()
		{
			NewDocument(out Page page);
			var shape = new PathShapeBlock { IsClosed = true, StyleName = "Node" };
			var figure = new PathShapeFigure();
			foreach (var corner in new[] { new Vector2D(150, 150), new Vector2D(250, 150), new Vector2D(250, 250), new Vector2D(150, 250) })
				figure.Points.Add(new PathShapePoint { Position = corner, Mode = PathPointMode.Linear });
			shape.Figures.Add(figure);
			page.Elements.Add(shape);
			var process = new FlowChartProcess { Location = new Vector2D(500, 170), Size = new Vector2D(100, 60), StyleName = "Node" };
			page.Elements.Add(process);
			var connection = new Connection();
			page.Elements.Add(connection);
			ConnectionHelper.Connect(shape.FigurePort, connection.StartPort);
			ConnectionHelper.Connect(process.LeftPort, connection.EndPort);

			// Turned by 45 degrees about its centre, as the rotate adorner does it.
			container.Resolve<ITransformer>(shape).Rotate(new Vector2D(200, 200), Math.PI / 4);
			page.LayoutManager.Update();

			Assert.True((connection.StartPoint - new Vector2D(200, 200)).Length < 1e-6, connection.StartPoint.ToString());
		}

		[Fact]
		public void PointAddedOnACurveKeepsTheCurvesShape()
		{
			container.RegisterInstance<SelectionService>(typeof(SelectionService), new SelectionService());
			var service = new PathShapeService(container, () => new PathShapeBlock());
			var shape = new PathShapeBlock();
			var figure = shape.CreateFigure();
			shape.Figures.Add((PathShapeFigure)figure);
			figure.Points.Add(new PathShapePoint { Mode = PathPointMode.Independent, Position = new Vector2D(0, 0), NextControlOffset = new Vector2D(0, 100) });
			figure.Points.Add(new PathShapePoint { Mode = PathPointMode.Independent, Position = new Vector2D(100, 0), PreviousControlOffset = new Vector2D(0, 100) });
			Vector2D At(double t) => GeometryUtilities.GetCubicBezierPoint(new Vector2D(0, 0), new Vector2D(0, 100), new Vector2D(100, 100), new Vector2D(100, 0), t);

			// A click a quarter of the way along the curve, as MovePathCurveOperation adds a point.
			var added = service.AddPointAt(figure, At(0.25), 1);

			// The first part's middle is the original curve's point at an eighth, the second part's at five eighths.
			IPathShapePoint first = figure.Points[0], last = figure.Points[2];
			Vector2D firstMiddle = GeometryUtilities.GetCubicBezierPoint(first.Position, first.GetNextControlPoint(), added.GetPreviousControlPoint(), added.Position, 0.5);
			Vector2D lastMiddle = GeometryUtilities.GetCubicBezierPoint(added.Position, added.GetNextControlPoint(), last.GetPreviousControlPoint(), last.Position, 0.5);
			Assert.True((firstMiddle - At(0.125)).Length < 1e-6, $"first part's middle {firstMiddle}, curve {At(0.125)}");
			Assert.True((lastMiddle - At(0.625)).Length < 1e-6, $"second part's middle {lastMiddle}, curve {At(0.625)}");
		}

		[Fact]
		public void OrgChartGrowingUpwardKeepsItsRowsApart()
		{
			// A boss with five children, laid out as the org chart engine does; the boxes, the boss first.
			List<Rectangle2D> LayOut(OrgChartLayoutKind kind, OrgChartLayoutDirection direction)
			{
				NewDocument(out Page page);
				var boss = new FlowChartProcess { Location = new Vector2D(500, 800), Size = new Vector2D(120, 60) };
				page.Elements.Add(boss);
				var properties = container.Resolve<IOrgChartProperties>(boss);
				properties.Kind = kind;
				properties.LayoutDirection = direction;
				var shapes = new List<Element> { boss };
				for (int i = 0; i < 5; i++)
				{
					var child = new FlowChartProcess { Location = new Vector2D(150 * i, 0), Size = new Vector2D(120, 60) };
					var connection = new Connection();
					page.Elements.Add(child);
					page.Elements.Add(connection);
					ConnectionHelper.Connect(boss.LeftPort, connection.StartPort);
					ConnectionHelper.Connect(child.RightPort, connection.EndPort);
					shapes.Add(child);
				}
				OrgChartLayoutEngine.Instance.Layout(container, boss);
				return shapes.Select(s => s.GetBoundingBox()).ToList();
			}

			foreach (var kind in new[] { OrgChartLayoutKind.Ladder, OrgChartLayoutKind.SideBySide2Column, OrgChartLayoutKind.SideBySide4Column })
			{
				var up = LayOut(kind, OrgChartLayoutDirection.Top);
				for (int i = 0; i < up.Count; i++)
					for (int j = i + 1; j < up.Count; j++)
						Assert.False(up[i].IntersectsWith(up[j]), $"{kind}: {up[i]} and {up[j]}");
				// The rows go as far up as they go down under a boss that opens downward.
				var down = LayOut(kind, OrgChartLayoutDirection.Bottom);
				Assert.Equal(Rectangle2D.UnionAll(down.Skip(1)).Height, Rectangle2D.UnionAll(up.Skip(1)).Height, 6);
			}
		}
	}
}
