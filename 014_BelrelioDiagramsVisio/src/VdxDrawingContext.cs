/*
 * Turns a page's drawing elements into Visio XML (VDX) shapes and connects through a VdxWriter.
 * DrawAllShapes sends each top-level element either to DrawConnection, which writes a
 * one-dimensional dynamic connector, or to DrawRectangleShape, which writes a group shape and then
 * walks the element tree so that leaf visuals draw back into this context. The Own* overrides then
 * write child shapes using state set by the enclosing group: currentGroupId for Sheet formulas,
 * currentBoundingBox for coordinates, and the one-shot writeConnections callback. shapeSheet
 * records the ID of each top-level shape, so MakeAllConnects must run after DrawAllShapes to
 * resolve connector ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using ConnectableShape = Belrelio.Drawing.Connections.IConnectable;

namespace Belrelio.Diagrams.Visio {
	public class VdxDrawingContext : LightDrawingContextBase, IVdxExportGeometryConverter {
		private readonly VdxWriter writer;
		private readonly IImageAnalyzerProvider imageAnalyzerProvider;
		private readonly ITextMeasure vdxTextMeasure;
		private int currentGroupId;
		private Rectangle2D currentBoundingBox;
		/// <summary>
		/// Maps each top-level element to its Shape ID. MakeAllConnects only writes a Connect when
		/// both ends of a connector are found here.
		/// </summary>
		private readonly Dictionary<IDrawingElement, int> shapeSheet = new Dictionary<IDrawingElement, int>();
		/// <summary>
		/// Set per group shape and cleared by itself after one call, so Connection rows are written
		/// at most once per group.
		/// </summary>
		private Action<VdxSegmentWriter> writeConnections;
		/// <summary>
		/// True until the first geometry inside the current group is written, which is the one that
		/// receives the group's Connection rows.
		/// </summary>
		private bool isFirstShape;
		private readonly IVdxExportGeometryConverter converter;
		/// <summary>
		/// Running geometry section index, reset to 0 for each child Shape and advanced by
		/// VdxGeometryBuilder.BuildGeometry.
		/// </summary>
		private int geomIx;

		public VdxDrawingContext(XmlWriter writer, IImageAnalyzerProvider imageAnalyzerProvider, ITextMeasure textMeasure, IVdxExportGeometryConverter converter)
			: base(textMeasure) {
			this.writer = new VdxWriter(writer);
			this.imageAnalyzerProvider = imageAnalyzerProvider;
			this.converter = converter;
			this.vdxTextMeasure = textMeasure;
		}

		/// <summary>
		/// A non-composite root is drawn as one shape; a composite root is not drawn itself, and
		/// only its direct children become top-level shapes (deeper levels are flattened by
		/// DrawTree).
		/// </summary>
		public void DrawAllShapes(IDrawingElement root) {
			if (!(root is ICompositeDrawingElement)) {
				DrawShape(root);
			}

			var compositeRoot = root as ICompositeDrawingElement;
			if (compositeRoot != null) {
				foreach (IDrawingElement element in compositeRoot.Elements) {
					DrawShape(element);
				}
			}
		}


		/// <summary>
		/// Connection elements become connectors; every other element, composite or not, becomes a
		/// group shape.
		/// </summary>
		public void DrawShape(IDrawingElement shape) {
			if (IsConnection(shape)) {
				DrawConnection(shape as Connection);
			} else {
				DrawRectangleShape(shape);
			}
		}

		private static bool IsConnection(IDrawingElement shape) {
			return shape is Connection;
		}


		/// <summary>
		/// Writes a Group shape on layer 0, then nests the element's drawn visuals inside its
		/// Shapes container. The group's ID and bounding box are stored in fields before drawing,
		/// because the Own* overrides called during DrawTree read them to write formulas relative
		/// to this group.
		/// </summary>
		private void DrawRectangleShape(IDrawingElement shape) {
			using (writer.ContainerId("Shape")) {
				currentGroupId = writer.GetLastId("Shape");
				shapeSheet[shape] = writer.GetLastId("Shape");

				writer.WriteAttribute("Type", "Group");
				// A missing or blank name falls back to the element's runtime type name.
				if (shape is INamed && !string.IsNullOrWhiteSpace((shape as INamed).Name)) {
					writer.WriteAttribute("NameU", (shape as INamed).Name);
				} else {
					writer.WriteAttribute("NameU", shape.GetType().Name);
				}

				currentBoundingBox = shape.GetBoundingBox();
				WriteXForm(currentBoundingBox);

				using (writer.Container("LayerMem")) {
					writer.WriteElement("LayerMember", 0);
				}

				// Deferred so the port positions are written inside the first child geometry's
				// segment writer, which maps points relative to this group's bounding box. Only
				// PointPort ports get a row, numbered 0, 1, 2… in enumeration order.
				writeConnections = (VdxSegmentWriter segmentWriter) => {
					ConnectableShape connectableShape = shape as ConnectableShape;
					if (connectableShape != null) {
						int secIx = 0;
						foreach (var port in connectableShape.GetKnownPorts().OfType<PointPort>()) {
							using (segmentWriter.ContainerIx("Connection", secIx++)) {
								segmentWriter.WriteExternalVector("X", "Y", port.Point);
							}
						}
					}
					writeConnections = null;
				};

				isFirstShape = true;


				using (writer.Container("Shapes")) {
					DrawTree(shape);
				}
			}
		}

		/// <summary>
		/// Recurses through composites and draws only leaves; each leaf's visual draws through this
		/// context, so its geometry, images and text end up as nested child shapes.
		/// </summary>
		private void DrawTree(IDrawingElement shape) {
			var compositeRoot = shape as ICompositeDrawingElement;
			if (compositeRoot == null) {
				shape.GetVisual(this).Draw(this);
				return;
			}
			foreach (IDrawingElement element in compositeRoot.Elements) {
				DrawTree(element);
			}
		}

		/// <summary>
		/// Writes a dynamic connector on layer 1, whose position comes from its start and end
		/// points rather than a group box. currentBoundingBox is updated here too, so later child
		/// drawing would use the connector's box.
		/// </summary>
		private void DrawConnection(Connection connection) {
			using (writer.ContainerId("Shape")) {
                shapeSheet[connection] = writer.GetLastId("Shape");
				writer.WriteAttribute("Type", "Shape");
                writer.WriteAttribute("NameU", "Dynamic connector");
				
				currentBoundingBox = connection.GetBoundingBox();
				WriteConnectionXForm(connection.StartPoint, connection.EndPoint);

				using (writer.Container("LayerMem")) {
					writer.WriteElement("LayerMember", 1);
				}
                using (writer.Container("Layout")) {
                    writer.WriteElement("ShapePermeableX", 0);
                    writer.WriteElement("ShapePermeableY", 0);
                    writer.WriteElement("ShapePermeablePlace", 0);
                    writer.WriteElement("ShapeFixedCode", 0);
                    writer.WriteElement("ShapePlowCode", 0);
                    writer.WriteElement("ShapeRouteStyle", 1);
					writer.WriteElement("ConFixedCode", 0);
                    writer.WriteElement("ConLineJumpCode", 0);
                    writer.WriteElement("ConLineJumpStyle", 0);
                    writer.WriteElement("ConLineJumpDirX", 0);
                    writer.WriteElement("ConLineJumpDirY", 0);
                    writer.WriteElement("ShapePlaceFlip", 0);
                    writer.WriteElement("ConLineRouteExt", 0);
					writer.WriteElement("ShapeSplit", 0);
                    writer.WriteElement("ShapeSplittable", 1);
                }
				using (writer.Container("Misc")) {
                    writer.WriteElement("NoObjHandles", 0);
                    writer.WriteElement("NonPrinting", 0);
                    writer.WriteElement("NoCtlHandles", 0);
                    writer.WriteElement("NoAlignBox", 1);
                    writer.WriteElement("UpdateAlignBox", 0);
                    writer.WriteElement("HideText", 0);
                    writer.WriteElement("DynFeedback", 2);
                    writer.WriteElement("GlueType", 2);
                    writer.WriteElement("WalkPreference", 0);
                    writer.WriteElement("BegTrigger", 0);
                    writer.WriteElement("EndTrigger", 0);
                    writer.WriteElement("ObjType", 2);
                    writer.WriteElement("IsDropSource", 0);
                    writer.WriteElement("NoLiveDynamics", 0);
                    writer.WriteElement("LocalizeMerge", 0);
				}
				WriteFillSection(connection.Stroke, GetCurrentState().Opacity);
                WritePenSection(connection.GetPen(), GetCurrentState().Opacity);
            }
		}

		/// <summary>
		/// Collects connectors from the whole element tree, removes duplicates through the HashSet
		/// (using Connector equality), and writes one Connect per connector, gluing the slave's
		/// cell and part to the master's PinX.
		/// </summary>
		public void MakeAllConnects(IDrawingElement root) {
			var connectors = new HashSet<Connector>(CollectConnectors(root));
			foreach (var connector in connectors) {
				if (shapeSheet.ContainsKey(connector.Master) && shapeSheet.ContainsKey(connector.Slave)) {
					using (writer.Container("Connect")) {
						writer.WriteAttribute("FromCell", GetConnectFromCell(connector.Slave, connector.SlavePortId));
						writer.WriteAttribute("FromPart", GetConnectFromPart(connector.Slave, connector.SlavePortId));
						WriteShapeSheet("FromSheet", connector.Slave);
						writer.WriteAttribute("ToPart", 3);
						writer.WriteAttribute("ToCell", "PinX");
						WriteShapeSheet("ToSheet", connector.Master);
					}
				}
			}
		}

		private void WriteShapeSheet(string name, IDrawingElement shape) {
			if (shapeSheet.ContainsKey(shape)) {
				writer.WriteAttribute(name, shapeSheet[shape]);
			}
		}

		/// <summary>
		/// Connector ends glue from BeginX or EndX when the slave is a connection and the port is
		/// its start or end port; any other case glues from PinX.
		/// </summary>
		private static string GetConnectFromCell(ConnectableShape shape, string portId) {
			if (IsConnection(shape)) {
				var connection = (Connection)shape;
				if (portId == connection.StartPort.Id) {
					return "BeginX";
				} else if (portId == connection.EndPort.Id) {
					return "EndX";
				}
			}
			return "PinX";
		}

		/// <summary>
		/// Values follow the port: connection start 9, end 12, any other connection port 9;
		/// rectangle left 1, right 3, bottom 4, top 6; anything else 5.
		/// </summary>
		private static int GetConnectFromPart(ConnectableShape shape, string portId) {
			if (IsConnection(shape)) {
				var connection = (Connection)shape;
				if (portId == connection.StartPort.Id) {
					return 9;
				} else if (portId == connection.EndPort.Id) {
					return 12;
				}
				return 9;
			} else if (shape is RectangleBase) {
                var rectShape = shape as RectangleBase;
                if (portId == rectShape.LeftPort.Id) return 1;
                if (portId == rectShape.RightPort.Id) return 3;
                if (portId == rectShape.BottomPort.Id) return 4;
                if (portId == rectShape.TopPort.Id) return 6;
            }
			return 5;
		}

		/// <summary>
		/// Depth-first, parent's connectors before its children's, so the same connector can appear
		/// more than once if reachable from several elements.
		/// </summary>
		private static List<Connector> CollectConnectors(IDrawingElement root) {
			List<Connector> result = new List<Connector>();
			var connectableRoot = root as Connectable;
			if (connectableRoot != null) {
				result.AddRange(connectableRoot.Connectors);
			}

			var compositeRoot = root as ICompositeDrawingElement;
			if (compositeRoot != null) {
				foreach (IDrawingElement element in compositeRoot.Elements) {
					result.AddRange(CollectConnectors(element));
				}
			}
			return result;
		}

		/// <summary>
		/// Each drawn geometry becomes its own child Shape sized to the whole group, with geometry
		/// sections numbered from 0.
		/// </summary>
		protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen) {
			using (writer.ContainerId("Shape")) {
				writer.WriteAttribute("Type", "Shape");
				WriteChildXForm();
				geomIx = 0;
				DrawGeom(geometry, fill, pen);
			}
		}

		private void DrawGeom(DrawingGeometry geometry, FillPattern fill, Pen pen) {
			// The segment writer maps drawing coordinates through the current state transform
			// relative to the group's bounding box, using this object as the converter.
			VdxSegmentWriter segmentWriter = writer.CreateSegmentWriter(currentBoundingBox, GetCurrentState().Transform, this);
			geomIx = VdxGeometryBuilder.BuildGeometry(segmentWriter, geometry, geomIx);

			WriteFillSection(fill, GetCurrentState().Opacity);
			WritePenSection(pen, GetCurrentState().Opacity);

			if (isFirstShape && writeConnections != null) {
				writeConnections(segmentWriter);
			}
			isFirstShape = false;
		}

		/// <summary>
		/// Writes the image as a Foreign shape whose bytes are Base64-encoded into ForeignData,
		/// placed and angled the same way as text.
		/// </summary>
		protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode) {
			VdxSegmentWriter segmentWriter = writer.CreateSegmentWriter(currentBoundingBox, GetCurrentState().Transform, this);

			using (writer.ContainerId("Shape")) {
				writer.WriteAttribute("Type", "Foreign");
				WriteTextXForm(segmentWriter, new Rectangle2D(location, size));
				using (writer.Container("Foreign")) {
					writer.WriteFElement("ImgOffsetX", "ImgWidth*0", 0);
					writer.WriteFElement("ImgOffsetY", "ImgHeight*0", 0);
					writer.WriteFElement("ImgWidth", "Width*1", ConvertWidth(size.X));
					writer.WriteFElement("ImgHeight", "Height*1", ConvertHeight(size.Y));
				}
				using (writer.Container("ForeignData")) {
					writer.WriteAttribute("ForeignType", "Bitmap");
					writer.WriteAttribute("CompressionType", "PNG");
					writer.Xml.WriteString(Convert.ToBase64String(image.ImageStream));
				}
			}
		}

		protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat) {
			// Null or empty text writes no shape at all.
			if (string.IsNullOrEmpty(text)) return;

			VdxSegmentWriter segmentWriter = writer.CreateSegmentWriter(currentBoundingBox, GetCurrentState().Transform, this);

			using (writer.ContainerId("Shape")) {
				writer.WriteAttribute("Type", "Shape");
				writer.WriteAttribute("NameU", "Text");
				WriteTextXForm(segmentWriter, bounds);
				using (writer.Container("TextBlock")) {
					writer.WriteElement("VerticalAlign", ConvertVAlign(vAlign));
					VdxFillPatternWriter.Write(writer, "TextBkgnd", null, "TextBkgndTrans", textBackground, GetCurrentState().Opacity);
				}
				using (writer.ContainerIx("Char", 0)) {
					writer.WriteElement("Font", VisioFaceName.ResolveFont(font));
					VdxFillPatternWriter.Write(writer, "Color", null, null, textFill, GetCurrentState().Opacity);
					writer.WriteElement("Style", 0);
					writer.WriteElement("Case", 0);
					writer.WriteElement("Pos", 0);
					writer.WriteElement("FontScale", 1);
					writer.WriteElement("Size", ConvertHeight(font.FontSize), "PT");
					writer.WriteElement("DblUnderline", 0);
					writer.WriteElement("Overline", 0);
					writer.WriteElement("Strikethru", 0);
					writer.WriteElement("Highlight", 0);
					writer.WriteElement("DoubleStrikethrough", 0);
					writer.WriteElement("RTLText", 0);
					writer.WriteElement("UseVertical", 0);
					writer.WriteElement("Letterspace", 0);
					VdxFillPatternWriter.Write(writer, null, null, "ColorTrans", textFill, GetCurrentState().Opacity);
					writer.WriteElement("AsianFont", 0);
					writer.WriteElement("ComplexScriptFont", 0);
					writer.WriteElement("LocalizeFont", 0);
					writer.WriteElement("ComplexScriptSize", -1);
				}
				using (writer.ContainerIx("Para", 0)) {
					writer.WriteElement("HorzAlign", ConvertTextAlign(textAlign));
				}
				using (writer.Container("Text")) {
					// Raw write is used because the cp and pp markers must stay as elements; & is
					// escaped first so the &lt; and &gt; added afterwards are not escaped again.
					writer.Xml.WriteRaw("<cp IX=\"0\"/><pp IX=\"0\"/>" + text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
				}
			}
		}

		/// <summary>
		/// Top 0, Center 1, Bottom 2; any other value falls back to 1.
		/// </summary>
		private static int ConvertVAlign(VAlign vAlign) {
			switch (vAlign) {
				case VAlign.Top:
					return 0;
				case VAlign.Center:
					return 1;
				case VAlign.Bottom:
					return 2;
				default:
					return 1;
			}
		}

		/// <summary>
		/// Left 0, Center 1, Right 2; any other value falls back to 1.
		/// </summary>
		private static int ConvertTextAlign(TextAlign textAlign) {
			switch (textAlign) {
				case TextAlign.Left:
					return 0;
				case TextAlign.Center:
					return 1;
				case TextAlign.Right:
					return 2;
				default:
					return 1;
			}
		}

		/// <summary>
		/// Builds a box from an anchor point: the measured block size is enlarged by 15 percent and
		/// offset by the pivot. For a measured size (100, 20) and pivot (0.5, 0.5), size becomes
		/// (115, 23) and topLeft is position minus (57.5, 11.5), so the text is centred on
		/// position.
		/// </summary>
		protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat) {
			if (string.IsNullOrEmpty(text)) return;

			var size = vdxTextMeasure.GetMultilineBlockSize(text, font) * 1.15;
			var topLeft = position - size.MultiplyComponents(textPivot);
			OwnDrawText(text, new Rectangle2D(topLeft, size), VAlign.Center, textAlign, font, textFill, textBackground, textFormat);
		}

		private void WriteXForm(Rectangle2D xForm) {
			using (writer.Container("XForm")) {
				writer.WriteElement("PinX", ConvertX(xForm.CenterX));
				writer.WriteElement("PinY", ConvertY(xForm.CenterY));
				writer.WriteElement("Width", ConvertWidth(xForm.Width));
				writer.WriteElement("Height", ConvertHeight(xForm.Height));
				writer.WriteFElement("LocPinX", "Width*0.5", ConvertWidth(xForm.Width / 2));
				writer.WriteFElement("LocPinY", "Height*0.5", ConvertHeight(xForm.Height / 2));
				writer.WriteElement("Angle", 0);
				writer.WriteElement("FlipX", 0);
				writer.WriteElement("FlipY", 0);
				writer.WriteElement("ResizeMode", 0);
			}
		}

		/// <summary>
		/// Begin and end points drive the shape; the GUARD formulas keep pin and size derived from
		/// them. For start (10, 20) and end (30, 5), centre is (20, 12.5) and size is (20, -15)
		/// before conversion, so the size can be negative.
		/// </summary>
		private void WriteConnectionXForm(Vector2D start, Vector2D end) {
            using (writer.Container("XForm")) {
                var centre = (start + end) / 2.0;
                var size = end - start;
				writer.WriteFElement("PinX", @"GUARD((BeginX+EndX)/2)", ConvertX(centre.X));
                writer.WriteFElement("PinY", @"GUARD((BeginY+EndY)/2)", ConvertY(centre.Y));
                writer.WriteFElement("Width", @"GUARD(EndX-BeginX)", ConvertWidth(size.X));
                writer.WriteFElement("Height", @"GUARD(EndY-BeginY)", ConvertHeight(size.Y));
                writer.WriteFElement("LocPinX", "Width*0.5", ConvertWidth(size.X * 0.5));
                writer.WriteFElement("LocPinY", "Height*0.5", ConvertHeight(size.Y * 0.5));
                writer.WriteFElement("Angle", "GUARD(0DA)", 0);
                writer.WriteFElement("FlipX", "GUARD(FALSE)", 0);
                writer.WriteFElement("FlipY", "GUARD(FALSE)", 0);
                writer.WriteElement("ResizeMode", 0);
            }

			using (writer.Container("XForm1D")) {
				writer.WriteFElement("BeginX", @"_WALKGLUE(BegTrigger,EndTrigger,WalkPreference)", ConvertX(start.X));
				writer.WriteFElement("BeginY", @"_WALKGLUE(BegTrigger,EndTrigger,WalkPreference)", ConvertY(start.Y));
				writer.WriteFElement("EndX", @"_WALKGLUE(EndTrigger,BegTrigger,WalkPreference)", ConvertX(end.X));
				writer.WriteFElement("EndY", @"_WALKGLUE(EndTrigger,BegTrigger,WalkPreference)", ConvertY(end.Y)); ;
			}
		}

		/// <summary>
		/// Pins the child at half the group's size and makes it as large as the group, with
		/// formulas on Sheet.groupId so the child follows when the group is resized.
		/// </summary>
		private void WriteChildXForm() {
			using (writer.Container("XForm")) {
				var width = currentBoundingBox.Width;
				var height = currentBoundingBox.Height;
				int groupId = currentGroupId;
				writer.WriteFElement("PinX", $"Sheet.{groupId}!Width*0.5", ConvertWidth(width / 2));
				writer.WriteFElement("PinY", $"Sheet.{groupId}!Height*0.5", ConvertHeight(height / 2));
				writer.WriteFElement("Width", $"Sheet.{groupId}!Width*1.0", ConvertWidth(width));
				writer.WriteFElement("Height", $"Sheet.{groupId}!Height*1.0", ConvertHeight(height));
				writer.WriteFElement("LocPinX", $"Sheet.{groupId}!Width*0.5", ConvertWidth(width / 2));
				writer.WriteFElement("LocPinY", $"Sheet.{groupId}!Height*0.5", ConvertHeight(height / 2));
				writer.WriteElement("Angle", 0);
				writer.WriteElement("FlipX", 0);
				writer.WriteElement("FlipY", 0);
				writer.WriteElement("ResizeMode", 0);
			}
		}

		/// <summary>
		/// Position goes through the segment writer relative to the group, but width and height are
		/// only scaled, not transformed.
		/// </summary>
		private void WriteTextXForm(VdxSegmentWriter segmentWriter, Rectangle2D bounds) {
			using (writer.Container("XForm")) {
				var width = bounds.Width;
				var height = bounds.Height;
				int groupId = currentGroupId;

				segmentWriter.WriteVector("PinX", "PinY", bounds.Center, $"Sheet.{groupId}!");
				writer.WriteElement("Width", ConvertWidth(width));
				writer.WriteElement("Height", ConvertHeight(height));
				writer.WriteFElement("LocPinX", "Width*0.5", ConvertWidth(width / 2));
				writer.WriteFElement("LocPinY", "Height*0.5", ConvertHeight(height / 2));

				// Calculate angle
				var c = segmentWriter.TransformVector(bounds.Center);
				var p = segmentWriter.TransformVector(bounds.RightCenter);
				writer.WriteElement("Angle", (p - c).Angle);

				writer.WriteElement("FlipX", 0);
				writer.WriteElement("FlipY", 0);
				writer.WriteElement("ResizeMode", 0);
			}
		}

		private void WriteFillSection(FillPattern fill, double opacity) {
			using (writer.Container("Fill")) {
				VdxFillPatternWriter.Write(writer, "FillForegnd", "FillPattern", "FillForegndTrans", fill, opacity);
			}
		}

        private void WritePenSection(Pen pen, double opacity) {
			using (writer.Container("Line")) {
				writer.WriteElement("LineWeight", ConvertWidth(pen.StrokeWidth));
				VdxFillPatternWriter.Write(writer, "LineColor", null, "LineColorTrans", pen.Stroke, opacity);
			}
		}

		#region IVdxExportGeometryConverter Members

		/// <summary>
		/// These delegate to the injected converter, which lets this context pass itself to
		/// CreateSegmentWriter as the converter.
		/// </summary>
		public double ConvertX(double x) {
			return converter.ConvertX(x);
		}

		public double ConvertY(double y) {
			return converter.ConvertY(y);
		}

		public double ConvertWidth(double width) {
			return converter.ConvertWidth(width);
		}

		public double ConvertHeight(double height) {
			return converter.ConvertHeight(height);
		}

		public Vector2D ConvertVector(Vector2D vector) {
			return converter.ConvertVector(vector);
		}

		public Vector2D ConvertSize(Vector2D size) {
			return converter.ConvertSize(size);
		}

		#endregion
	}
}
