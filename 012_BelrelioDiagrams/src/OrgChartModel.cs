/*
 * Exposes org-chart commands and spacing properties for whatever is currently selected in the
 * parent document model. It reads the selection, page and property services through ParentModel.
 * Every command opens a change-tracker transaction and passes each selected INode to the layout
 * engine, the expand manager or a scheme. The matching *IsEnabled methods depend only on selection
 * or page element counts, which is why selection changes trigger UpdateCommands. A private walk
 * also builds a structure table of [id, text, parent id] rows, starting from parentless nodes and
 * recursing through their children.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Linq;
using System.Collections.Generic;
using CommandAttribute = Belrelio.CommandAttribute;

namespace Belrelio.Diagrams
{
    public class OrgChartModel : ChildViewModel<DocumentModel>
    {
        public OrgChartModel(IContainer container, DocumentModel parentModel) : base(container, parentModel)
        {
            // The handler is attached for the model's lifetime, so command availability follows
            // every later selection change.
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // Availability of most commands depends on how many items are selected, so it has to
            // be recomputed here.
            UpdateCommands();
        }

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

        private IEnumerable<INode> GetElements()
        {
            // This is a lazy query, so it reads the live selection again each time it is
            // enumerated.
            return SelectionService.Selection.OfType<INode>();
        }

        public List<OrgChartScheme> Schemes
        {
            get { return OrgChartScheme.Schemes; }
        }

        public SelectionProperty<double> FromParentProperty
        {
            get
            {
                // The getter converts the stored object-unit distance to page drawing units for
                // display. The setter converts back and immediately re-lays out the node so the
                // new gap is applied.
                return SelectionProperties.GetCalculatedProperty<double, INode>("FromParentM"
                    , o => Page.ToDrawingUnits(Container.Resolve<IOrgChartProperties>(o).VerticalFromParent)
                    , (o, value) =>
                    {
                        Container.Resolve<IOrgChartProperties>(o).VerticalFromParent = Page.ToObjectUnits(value);
                        OrgChartLayoutEngine.Instance.Layout(Container, o, null);
                    }, "OrgChart.VerticalFromParent");
            }
        }

        public SelectionProperty<double> BetweenChildrenProperty
        {
            get
            {
                // One edited value is written to both the horizontal and the vertical spacing, so
                // the two always end up equal after a set.
                return SelectionProperties.GetCalculatedProperty<double, INode>("BetweenChildrenM"
                    , o => Page.ToDrawingUnits(Container.Resolve<IOrgChartProperties>(o).HorizontalBetweenChildren)
                    , (o, value) =>
                    {
                        Container.Resolve<IOrgChartProperties>(o).HorizontalBetweenChildren = Page.ToObjectUnits(value);
                        Container.Resolve<IOrgChartProperties>(o).VerticalBetweenChildren = Page.ToObjectUnits(value);
                        OrgChartLayoutEngine.Instance.Layout(Container, o, null);
                    }, "OrgChart.HorizontalBetweenChildren,OrgChart.VerticalBetweenChildren");
            }
        }

        public bool IsFigureAutoConnectMode
        {
            get { return OrgChartHelper.IsFigureAutoConnectMode; }
            set { OrgChartHelper.IsFigureAutoConnectMode = value; }
        }

        public bool IsOrgChart
        {
            get { return ParentModel.Document.DocumentType is HierarchicalDocumentTypeBase; }
        }

        private bool IsEnabled()
        {
            // Counts every selected item, not only nodes, so a selection made only of non-node
            // items still enables these commands.
            return SelectionService.Selection.Count >= 1;
        }

        private bool IsSingleEnabled()
        {
            return SelectionService.Selection.Count == 1;
        }

        [Command]
        public void Autolayout()
        {
            // Each command's changes are grouped into one transaction, so all of them form a
            // single change.
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach (var item in GetElements())
                {
                    OrgChartLayoutEngine.Instance.Layout(Container, item, null);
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
                // Walks the whole element tree, including nested items, rather than only the
                // page's top-level elements.
                foreach (var item in DrawingTreeUtilities.GetItemsInTree(Page.Elements).OfType<INode>())
                {
                    OrgChartLayoutEngine.Instance.Layout(Container, item, null);
                }
            }
        }

        public bool AutolayoutAllIsEnabled()
        {
            // Checks only top-level page elements, so it is enabled even when none of them is a
            // node.
            return Page.Elements.Count > 0;
        }

        [Command]
        public void LayoutReset()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach (var item in GetElements())
                {
                    OrgChartLayoutEngine.Instance.LayoutReset(Container, item);
                }
            }
        }

        public bool LayoutResetIsEnabled()
        {
            return IsEnabled();
        }

        [Command]
        public void SetScheme(OrgChartScheme scheme)
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                // This query is enumerated twice below and reads the selection again each time.
                var items = GetElements();

                // Every scheme is applied before any layout runs, so each layout pass sees the new
                // styling of all selected nodes. ApplyWithoutSpacing leaves the spacing values
                // untouched.
                foreach (var item in items)
                {
                    scheme.ApplyWithoutSpacing(Container.Resolve<IOrgChartProperties>(item));
                }

                foreach (var item in items)
                {
                    OrgChartLayoutEngine.Instance.Layout(Container, item, null);
                }
            }
        }

        [Command]
        public void MoveLeft()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                // The loop handles any selection, although MoveLeftIsEnabled allows the command
                // only when exactly one item is selected.
                foreach (var item in GetElements())
                {
                    OrgChartLayoutEngine.Instance.MoveLeft(Container, item);
                }
            }
        }

        public bool MoveLeftIsEnabled()
        {
            return IsSingleEnabled();
        }

        [Command]
        public void MoveRight()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach (var item in GetElements())
                {
                    OrgChartLayoutEngine.Instance.MoveRight(Container, item);
                }
            }
        }

        public bool MoveRightIsEnabled()
        {
            return IsSingleEnabled();
        }

        [Command]
        public void ShowHideChildren()
        {
            using (ParentModel.ChangeTracker.BeginTransaction())
            {
                foreach (var item in GetElements())
                {
                    // Applied once per selected node. It runs inside the transaction, so it
                    // becomes part of one change.
                    OrgChartExpandManager.ChangeExpand(Container, item);
                }
            }
        }

        public bool ShowHideChildrenIsEnabled()
        {
            return IsSingleEnabled();
        }

        /// <summary>
        /// Структурная таблица блок-схемы
        /// </summary>
        private List<List<string>> GetStructureTable()
        {
            // Each row holds [id, text, parent id]. For example, if root A has children B and C,
            // the rows are ID1 A Empty, ID2 B ID1 and ID3 C ID1. Only the page's top-level
            // elements are scanned for roots and leftovers.
            var result = new List<List<string>>();

            var rootElements = new List<INode>();
            foreach (var item in ParentModel.Page.Elements)
            {
                if (item is INode && OrgChartHelper.GetParents(item as INode).Count == 0)
                {
                    rootElements.Add(item as INode);
                }
            }


            // Maps each node to its 1-based number and also serves as the visited set. A node
            // reachable from several parents, or through a cycle, therefore gets exactly one row.
            var hash = new Dictionary<IConnectable, int>();
            foreach (var item in rootElements)
            {
                StructureTableAdd(result, hash, item);
            }

            // Picks up nodes that no root reaches, such as members of a cycle that has no
            // parentless node.
            foreach (var item in ParentModel.Page.Elements)
            {
                if (item is INode && !hash.ContainsKey(item as INode))
                {
                    StructureTableAdd(result, hash, item as INode);
                }
            }

            return result;
        }

        private void StructureTableAdd(List<List<string>> table, Dictionary<IConnectable, int> hash, INode element)
        {
            // A revisited node returns here, which stops recursion on shared children and cycles.
            if (element == null || hash.ContainsKey(element)) return;

            string self = "";
            string parent = "";
            string text = "";

            // Numbering by the current count keeps ids consecutive from ID1 in visiting order.
            int index = hash.Count + 1;
            hash[element] = index;
            self = "ID" + index;

            parent = "Empty";
            // Only one parent is recorded: the most recently numbered one, which is the parent the
            // walk came from; it is "Empty" when no parent has been numbered yet.
            var p = OrgChartHelper.GetParents(element).Where(q => hash.ContainsKey(q)).OrderByDescending(q => hash[q]).FirstOrDefault();
            if (p != null) parent = "ID" + hash[p];

            text = ElementToString(element);

            table.Add(new List<string> { self, text, parent });

            // Children are visited depth-first, right after their parent's row, so a child's rows
            // follow its parent's.
            foreach (var item in OrgChartHelper.GetChildren(element))
            {
                StructureTableAdd(table, hash, item);
            }
        }

        private string ElementToString(IConnectable element)
        {
            string t = "";
            // Elements that are not text blocks produce an empty text cell.
            if (element is TextBlockBase)
            {
                t = (element as TextBlockBase).Text;
            }

            // Carriage returns become spaces so the text stays in one cell.
            return t.Replace("\r", " ");
        }
    }
}
