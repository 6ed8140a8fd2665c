/*
 * Backs the org-chart ribbon with bindable spacing properties and commands for the current page.
 * The commands cover auto-layout, scheme application, sibling moves, expand/collapse, image
 * attach, show/hide and removal, import from indented text, and export to CSV, text and HTML. Most
 * commands act on the selected nodes, which GetElements takes from the parent model's selection
 * filtered to INode, and wrap their edits in one ChangeTracker transaction. For export,
 * GetStructureTable walks the node graph depth-first into rows of id, text and parent id. Each
 * exporter formats those rows into the stream that DoExport opens from a save dialog. ImporterText
 * rebuilds the page from indentation under a temporary root that is detached and removed after
 * layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System;
using System.IO;
using System.Windows.Browser;
using System.Windows.Controls;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams
{
    public class OrgChartElementUIModel : SubModel<DocumentModel>
    {
        public OrgChartElementUIModel(IContainer container, DocumentModel parentModel, String name)
            : base(container, parentModel, name)
        {
        }

        #region Implementartion
        protected SelectionService SelectionService
        {
            get { return ParentModel.SelectionService; }
        }

        protected SelectionPropertyService SelectionProperties
        {
            get { return ParentModel.SelectionProperties; }
        }

        protected Page Page
        {
            get { return ParentModel.Page; }
        }

        /// <summary>
        /// Selected items that are not INode are dropped, and because the query is lazy, every
        /// enumeration reads the current selection again.
        /// </summary>
        private IEnumerable<INode> GetElements()
        {
            return SelectionService.Selection.OfType<INode>();
        }
        #endregion

        #region Schemes

        public List<OrgChartScheme> Schemes
        {
            get { return OrgChartScheme.Schemes; }
        }
        #endregion

        #region Autolayout
        
        #region FromParent

        /// <summary>
        /// The vertical gap to the parent is shown in drawing units and stored in object units
        /// through the Page conversions. Setting it lays the chart out again from that node, so the
        /// new gap shows at once.
        /// </summary>
        public SelectionProperty<double> FromParentProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, INode>(
                    "FromParentM",
                    o => { return Page.ToDrawingUnits(Container.Resolve<IOrgChartProperties>(o).VerticalFromParent); },
                    (o, value) =>
                        {
                             Container.Resolve<IOrgChartProperties>(o).VerticalFromParent = Page.ToObjectUnits(value);
                             OrgChartLayoutEngine.Instance.Layout(Container, o);
                        },
                    "OrgChart.VerticalFromParent");
            }
        }
        #endregion

        #region BetweenChildren

        /// <summary>
        /// One value drives both horizontal and vertical spacing between children, but the getter
        /// reads only the horizontal one, so the two stay equal only when they are set through this
        /// property.
        /// </summary>
        public SelectionProperty<Double> BetweenChildrenProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, INode>(
                    "BetweenChildrenM",
                    o => { return Page.ToDrawingUnits(Container.Resolve<IOrgChartProperties>(o).HorizontalBetweenChildren); },
                    (o, value) =>
                    {
                        Container.Resolve<IOrgChartProperties>(o).HorizontalBetweenChildren = Page.ToObjectUnits(value);
                        Container.Resolve<IOrgChartProperties>(o).VerticalBetweenChildren = Page.ToObjectUnits(value);
                        OrgChartLayoutEngine.Instance.Layout(Container, o);
                    },
                    "OrgChart.HorizontalBetweenChildren,OrgChart.VerticalBetweenChildren");
            }
        }
        #endregion

        #region FigureAutoconnect
        /// <summary>
        /// Forwards to a static member of OrgChartHelper, so the mode is shared by every instance
        /// of this model rather than held per document.
        /// </summary>
        public bool IsFigureAutoConnectMode
        {
            get { return OrgChartHelper.IsFigureAutoConnectMode; }
            set { OrgChartHelper.IsFigureAutoConnectMode = value; }
        }
        #endregion

        /// <summary>
        /// Counts every selected item, node or not, so the check can pass even when GetElements
        /// yields nothing.
        /// </summary>
        private bool IsEnabled()
        {
            return SelectionService.Selection.Count >= 1;
        }

        private bool IsSingleEnabled()
        {
            return SelectionService.Selection.Count == 1;
        }

        /// <summary>
        /// Lays out each selected node in turn inside one transaction.
        /// </summary>
        [Command]
        public void Autolayout()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach( var element in GetElements() )
                {
                    OrgChartLayoutEngine.Instance.Layout( Container, element );
                }
            }
        }

        public bool AutolayoutIsEnabled()
        {
            return IsEnabled();
        }

        [Command]
        public void AutolayoutAll()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                // GetItemsInTree walks the page's element tree rather than only the top-level
                // list, so nested nodes are laid out too.
                foreach (var element in Page.Elements.GetItemsInTree().OfType<INode>())
                {
                    OrgChartLayoutEngine.Instance.Layout(Container, element);
                }
            }
        }

        public bool AutolayoutAllIsEnabled()
        {
            // Enablement looks only at the top-level element count.
            return Page.Elements.Count > 0;
        }

        [Command]
        public void LayoutReset()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach (var element in GetElements())
                {
                    OrgChartLayoutEngine.Instance.LayoutReset(Container, element);
                }
            }
        }

        public bool LayoutResetIsEnabled()
        {
            return IsEnabled();
        }

        /// <summary>
        /// Two passes: every selected node gets the new scheme before any layout runs, so no layout
        /// starts while some selected nodes still have the old scheme. Each loop re-evaluates the
        /// lazy GetElements query.
        /// </summary>
        [Command]
        public void SetScheme( OrgChartScheme scheme )
        {
            using( ParentModel.ChangeTracker.BeginTransaction() )
            {
                var elements = GetElements();
                foreach( var element in elements )
                {
                    scheme.ApplyWithoutSpacing(Container.Resolve<IOrgChartProperties>(element));
                }
                foreach( var element in elements )
                {
                    OrgChartLayoutEngine.Instance.Layout( Container, element );
                }
            }
        }

        [Command]
        public void MoveLeft()
        {
            using( ParentModel.ChangeTracker.BeginTransaction() )
            {
                foreach (var element in GetElements())
                {
                    OrgChartLayoutEngine.Instance.MoveLeft(Container, element);
                }
            }
        }

        /// <summary>
        /// Enabled only for exactly one selected item, even though MoveLeft itself loops over every
        /// selected node.
        /// </summary>
        public bool MoveLeftIsEnabled()
        {
            return IsSingleEnabled();
        }

        [Command]
        public void MoveRight()
        {
            using( ParentModel.ChangeTracker.BeginTransaction() )
            {
                foreach (var element in GetElements())
                {
                    OrgChartLayoutEngine.Instance.MoveRight(Container, element);
                }
            }
        }

        public bool MoveRightIsEnabled()
        {
            return IsSingleEnabled();
        }

        /// <summary>
        /// Toggles the expanded state of each selected node's children.
        /// </summary>
        [Command]
        public void ShowHideChildren()
        {
            using( ParentModel.ChangeTracker.BeginTransaction() )
            {
                foreach (var element in GetElements())
                {
                    OrgChartExpandManager.ChangeExpand(Container, element);
                }
            }
        }

        public bool ShowHideChildrenIsEnabled()
        {
            return IsSingleEnabled();
        }
        #endregion

        #region Export
        /// <summary>
        /// Builds the rows [id, text, parent id] in depth-first pre-order. Parentless nodes start
        /// walks first, in page order. A second pass starts from any node still unvisited, for
        /// example nodes whose parents all lie in a cycle. Example: root A with children B and C
        /// gives A=ID1/Empty, B=ID2/ID1, C=ID3/ID1.
        /// </summary>
        private List<List<String>> GetStructureTable()
        {
            var result = new List<List<String>>();
            var parents = new List<INode>();
            foreach( var element in ParentModel.Page.Elements )
            {
                if( element is INode && OrgChartHelper.GetParents( element as INode ).Count == 0 )
                {
                    parents.Add( element as INode );
                }
            }

            // Maps each visited node to its 1-based visit number. The same map assigns ids and
            // blocks revisits, which stops endless recursion on cycles and duplicate rows for
            // shared children.
            var hash = new Dictionary<IConnectable, Int32>();
            foreach( var element in parents )
            {
                StructureTableAdd( result, hash, element );
            }

            foreach( var element in ParentModel.Page.Elements )
            {
                if( element is INode && !hash.ContainsKey( element as INode ) )
                {
                    StructureTableAdd( result, hash, element as INode );
                }
            }
            return result;
        }

        private void StructureTableAdd(List<List<String>> table, Dictionary<IConnectable, Int32> hash, INode element)
        {
            // A null child or an already visited node adds nothing, which ends the recursion along
            // that branch.
            if (element == null || hash.ContainsKey(element))
            {
                return;
            }

            var id = "";
            var pid = "";
            var text = "";

            // Numbering follows visit order: the first node visited gets ID1, the next ID2, and so
            // on. "Empty" marks a row with no recorded parent.
            var index = hash.Count + 1;
            hash[element] = index;
            id = "ID" + index;
            pid = "Empty";

            // Only one parent is recorded; a node with several parents appears once, under
            // whichever parent reached it first, which is its most recently visited parent.
            var parent = OrgChartHelper.GetParents(element).Where(p => hash.ContainsKey(p)).OrderByDescending(p => hash[p]).FirstOrDefault();
            if (parent != null)
            {
                pid = "ID" + hash[parent];
            }

            text = ElementToString(element);

            table.Add(new List<String> { id, text, pid });

            // Recursing before moving on to later siblings keeps each subtree contiguous right
            // after its root, and the HTML and second CSV exporters rely on that order.
            foreach( var node in OrgChartHelper.GetChildren( element ) )
            {
                StructureTableAdd( table, hash, node );
            }
        }

        /// <summary>
        /// Only TextBlockBase elements yield text; others export an empty string. Carriage returns
        /// become spaces so the label stays on one line of output.
        /// </summary>
        private String ElementToString(IConnectable element)
        {
            var result = "";
            if (element is TextBlockBase)
            {
                result = (element as TextBlockBase).Text;
            }
            return result.Replace("\r", " ");
        }


        /// <summary>
        /// The extension serves as both the default extension and the filter: "csv" yields the
        /// filter "CSV|*.csv". Nothing is written when the dialog returns false. The stream is
        /// closed here after the exporter has run.
        /// </summary>
        private void DoExport(String defaultExtensions, Action<Stream> exporter)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = defaultExtensions;
            saveFileDialog.Filter = string.Format("{0}|*.{1}", defaultExtensions.ToUpper(), defaultExtensions);
            if( saveFileDialog.ShowDialog().Value )
            {
                UI.ShowProgress("Exporting. Please wait...");
                var stream = saveFileDialog.OpenFile();
                exporter(stream);
                stream.Close();
                UI.HideProgress();
            }
        }

        /// <summary>
        /// Writes a header row, then one row per node in visit order.
        /// </summary>
        private void ExporterCsv(Stream stream)
        {
            var table = GetStructureTable();
            var writer = new CsvWriter(stream);
            writer.WriteCellLine(new[] { "Id", "Text", "Parent" });
            foreach (var row in table)
            {
                writer.WriteCellLine(row);
            }
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Writes fixed-width columns: each width is the longest entry in that column, header
        /// included, plus one space. For example, texts "CEO" and "Head of Sales" give the Text
        /// column a width of 14. An empty table writes nothing, not even the header.
        /// </summary>
        private void ExporterTxt(Stream stream)
        {
            var table = GetStructureTable();
            if (table.Count == 0)
            {
                return;
            }
            // At least three slots, so the three header widths always fit.
            var sizes = new Int32[Math.Max(table[0].Count, 3)];
            sizes[0] = "Id".Length;
            sizes[1] = "Text".Length;
            sizes[2] = "Parent".Length;
            foreach (var row in table)
            {
                for (var i = 0; i < Math.Min(sizes.Length, row.Count); i++)
                {
                    sizes[i] = Math.Max(sizes[i], row[i].Length);
                }
            }
            for (var i = 0; i < sizes.Length; i++)
            {
                sizes[i] ++;
            }

            var writer = new StreamWriter(stream);
            writer.WriteLine("Id".PadRight(sizes[0]) + "Text".PadRight(sizes[1]) + "Parent".PadRight(sizes[2]));
            foreach (var row in table)
            {
                var str = new StringBuilder();
                for (var i = 0; i < row.Count; i++)
                {
                    // Columns past the computed widths are padded to width 0, which leaves them
                    // unchanged.
                    str.Append(row[i].PadRight(i < sizes.Length ? sizes[i] : 0));
                }
                writer.WriteLine(str.ToString());
            }
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Turns the pre-order rows into nested ul/li lists. The path holds the ids from the
        /// "Empty" sentinel down to the last written row. Example: rows ID1/Empty, ID2/ID1,
        /// ID3/ID1, ID4/Empty. ID1 and ID2 each open a new list (path Empty,ID1,ID2). ID3's parent
        /// is second-to-last, so it closes ID2's item and opens a sibling. ID4 pops back to Empty,
        /// then opens a sibling of ID1.
        /// </summary>
        private void ExporterHtml(Stream stream)
        {
            var table = GetStructureTable();
            var writer = new StreamWriter(stream, Encoding.UTF8);
            writer.Write("<html><head><title>{0}</title><meta http-equiv=\"Content-Type\" content=\"text/html;charset=UTF-8\" /></head><body>", Page.Name);
            var path = new List<String>();
            path.Add("Empty");
            foreach (var row in table)
            {
                var Id = row[0];
                var Text = row[1];
                var Parent = row[2];

                // The parent is the deepest open item, so this row is a first child and starts a
                // new nested list.
                if (Parent == path.Last())
                {
                    writer.Write("<ul>");
                    writer.Write("<li>");
                    writer.Write(HttpUtility.HtmlEncode(Text));
                    path.Add(Id);
                }
                else
                {
                    // Closes nested lists until the row's parent is second-to-last, which makes
                    // the row a sibling of the current last entry.
                    while (path.Count > 1 && Parent != path[path.Count - 2])
                    {
                        writer.Write("</li>");
                        writer.Write("</ul>");
                        path.RemoveAt(path.Count - 1);
                    }
                    if (path.Count > 1 && Parent == path[path.Count - 2])
                    {
                        writer.Write("</li>");
                        writer.Write("<li>");
                        writer.Write(HttpUtility.HtmlEncode(Text));
                        path[path.Count - 1] = Id;
                    }
                }
            }
            // Closes every list still open once the rows run out.
            while (path.Count > 1)
            {
                writer.Write("</li>");
                writer.Write("</ul>");
                path.RemoveAt(path.Count - 1);
            }
            writer.Write("</body>");
            writer.Write("</html>");
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Writes one CSV line per leaf, listing the texts from its top-level ancestor down to the
        /// leaf. The path is tracked as in ExporterHtml. Example rows A=ID1/Empty, B=ID2/ID1,
        /// C=ID3/ID1, D=ID4/Empty give the lines "A,B", "A,C" and "D".
        /// </summary>
        private void ExporterCsv2(Stream stream)
        {
            var table = GetStructureTable();
            var writer = new CsvWriter(stream);

            var path = new List<String>();
            path.Add("Empty");
            var dict = new Dictionary<String, String>();
            for (var i = 0; i < table.Count; i++)
            {
                var row = table[i];
                var Id = row[0];
                var Text = row[1];
                var Parent = row[2];

                dict[Id] = Text;
                if (Parent == path.Last())
                {
                    path.Add(Id);
                }
                else
                {
                    while (path.Count > 1 && Parent != path[path.Count - 2])
                    {
                        path.RemoveAt(path.Count - 1);
                    }
                    if (path.Count > 1 && Parent == path[path.Count - 2])
                    {
                        path[path.Count - 1] = Id;
                    }
                }
                // Pre-order puts a node's first child directly after it, so a row is a leaf when
                // it is the last row or the next row names a different parent.
                if( i + 1 == table.Count || table[i + 1][2] != Id )
                {
                    for( var j = 1; j < path.Count; j++ )
                    {
                        writer.WriteCell( dict[ path[j] ] );
                    }
                    writer.WriteNewLine();
                }
            }
            writer.Flush();
            writer.Close();
        }      

        #endregion
        
        #region Import

        /// <summary>
        /// Each non-empty line becomes a 120x70 rectangle, and its count of leading spaces sets its
        /// depth. The chain is a stack of (indent, node) that starts at a hidden root with indent
        /// -1.
        /// </summary>
        void ImporterText(String text)
        {
            // Splitting on both characters with RemoveEmptyEntries handles "\r\n" line ends and
            // drops blank lines. Only spaces count as indentation.
            var lines = text.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            var chain = new List<Tuple<int, INode>>();

            var commonScheme = new OrgChartScheme(OrgChartLayoutKind.TreeHorizontalLR, OrgChartPositioning.UpDownLeftToRight, Vector2D.Empty, OrgChartLayoutDirection.Top, false, OrgChartLayoutDirection.Bottom, OrgChartPortConnectionStyle.Straight, false);
            var directScheme = new OrgChartScheme(OrgChartLayoutKind.TreeVerticalTB, OrgChartPositioning.UpDownLeftToRight, Vector2D.Empty, OrgChartLayoutDirection.Left, false, OrgChartLayoutDirection.Bottom, OrgChartPortConnectionStyle.Straight, false);


            // A zero-size root at the top centre of the page gives several top-level lines one
            // tree to lay out; it is removed again at the end.
            var root = new RectangleBlock
            {
                Size = new Vector2D(0, 0),
                Location = new Vector2D(this.Page.Size.X / 2, 0)
            };
            commonScheme.Apply(Container.Resolve<IOrgChartProperties>(root));

            // Clears the page, so the import replaces its whole content.
            Page.Elements.Clear();
            Page.Elements.Add(root);
            chain.Add(new Tuple<int, INode>(-1, root));
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                var trimmedLine = line.TrimStart(' ');
                var node = new RectangleBlock
                {
                    Text = trimmedLine.Trim(),
                    Size = new Vector2D(120, 70),
                    Location = new Vector2D(i, i)
                };

                // Each new node starts with directScheme (TreeVerticalTB).
                directScheme.Apply(Container.Resolve<IOrgChartProperties>(node));

                Page.Elements.Add(node);
                var count = line.Length - trimmedLine.Length;
                // Pops entries whose indent is at least this line's, so the parent is the nearest
                // earlier line with smaller indent. With the sample text, "    Node 1.2" (4) pops
                // Node 1.1 and attaches to Node 1, and "  Node 2" (2) pops both and attaches to
                // Root Node.
                while (chain.Last().Item1 >= count)
                {
                    chain.RemoveAt(chain.Count - 1);
                }

                var parent = chain.Last().Item2;
                // The connection comes from the parent's IAutoConnectable and is added to the page
                // before TryConnect links the two nodes.
                var conn = Container.Resolve<IAutoConnectable>(parent).CreateConnection();
                Page.Elements.Add(conn as Element);
                parent.TryConnect(node, conn);
                chain.Add(new Tuple<int, INode>(count, node));
                // chain[Count - 3] is the new node's grandparent. A node switches to commonScheme
                // (TreeHorizontalLR) once it gains a grandchild, while nodes whose children are
                // all leaves keep directScheme.
                if (chain.Count >= 3)
                {
                    commonScheme.Apply(Container.Resolve<IOrgChartProperties>(chain[chain.Count - 3].Item2));
                }
            }

            // One layout from the hidden root positions the whole imported tree. The root's links
            // are then cut and the root removed, which leaves each top-level line as a parentless
            // node.
            OrgChartLayoutEngine.Instance.Layout(Container, root);

            var children = OrgChartHelper.GetChildren(root);
            foreach (var child in children)
            {
                OrgChartHelper.Disconnect(root, child);
            }
            Page.Elements.Remove(root);
        }

        #endregion

        #region Exporters

        [Command]
        public void ExportCsv()
        {
            DoExport("csv", ExporterCsv);
        }

        [Command]
        public void ExportCsv2()
        {
            DoExport("csv", ExporterCsv2);
        }

        [Command]
        public void ExportTxt()
        {
            DoExport("txt", ExporterTxt);
        }

        [Command]
        public void ExportHtml()
        {
            DoExport("html", ExporterHtml);
        }

        #endregion

        #region Importers

        [Command]
        public void ImportFromText()
        {
            // Prefills the dialog with a sample outline that shows two-space indentation per
            // level. ImporterText runs only if the dialog is confirmed.
            var text = "Root Node\n  Node 1\n    Node 1.1\n    Node 1.2\n  Node 2";
            UI.ShowModal<InputTextModel>(new InputTextModel.Link
            {
                Title = "Create chart from text...",
                Input = text,
            }).
            Do(result =>
            {
                if (!result.Canceled)
                {
                    ImporterText(result.Input);
                }
            });
        }
        #endregion

        #region Images
        /// <summary>
        /// Reads the chosen file into a byte array, wraps it in a "Normal"-styled PictureBlock, and
        /// combines it with the first selected node through OrgChartImageGroup.Composite.
        /// </summary>
        [Command]
        public void AddImage()
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "Images|*.jpg;*.jpeg;*.png";
            if( dialog.ShowDialog().Value )
            {
                using( ParentModel.ChangeTracker.BeginTransaction() )
                {
                    using( var stream = dialog.File.OpenRead() )
                    {
                        Byte[] data = new Byte[stream.Length];
                        stream.Read( data, 0, (Int32)stream.Length );
                        var image = new PictureBlock
                        {
                            ImageStream = data,
                            StyleName = "Normal"
                        };
                        var element = GetElements().First() as Element;
                        OrgChartImageGroup.Composite(element, image);
                    }
                }
            }
        }

        /// <summary>
        /// Requires exactly one selected item, and that item must be a node that is also an
        /// Element.
        /// </summary>
        public bool AddImageIsEnabled()
        {
            return IsSingleEnabled() && GetElements().FirstOrDefault() is Element;
        }

        /// <summary>
        /// Splits the selected OrgChartImageGroup back into its parts.
        /// </summary>
        [Command]
        public void RemoveImage()
        {
            using( ParentModel.ChangeTracker.BeginTransaction() )
            {
                OrgChartImageGroup.Decomposite(SelectionService.Selection.First() as OrgChartImageGroup);
            }
        }

        public bool RemoveImageIsEnabled()
        {
            return IsSingleEnabled() && SelectionService.Selection.First() as OrgChartImageGroup != null;
        }

        /// <summary>
        /// Flips the group's picture visibility instead of removing the picture, so the image can
        /// be shown again later.
        /// </summary>
        [Command]
        public void ShowHideImage()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                var image = SelectionService.Selection.First() as OrgChartImageGroup;
                image.Picture.IsVisible = !image.Picture.IsVisible;
            }
        }

        public bool ShowHideImageIsEnabled()
        {
            return IsSingleEnabled() && SelectionService.Selection.First() as OrgChartImageGroup != null;
        }


        #endregion
    }

    /// <summary>
    /// Declares no members; it only closes SubModelSource over OrgChartElementUIModel.
    /// </summary>
    public class OrgChartElementUIModelSource: SubModelSource<OrgChartElementUIModel>
    {
    }
}
