/*
 * Drives org chart layout for a container. Layout walks a node's subtree recursively, picks a
 * layout algorithm from the node's resolved properties, and lets that algorithm place the node's
 * children. LayoutTree first climbs to the topmost visible ancestor and lays out from there. Move
 * reorders a child among its siblings by swapping positions, then lays out its tree again. A
 * single shared instance is exposed through Instance.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.Connections;

public class OrgChartLayoutEngine {
    static OrgChartLayoutEngine? instance;
    public static OrgChartLayoutEngine Instance {
        get {
            if (instance == null) {
                instance = new OrgChartLayoutEngine();
            }
            return instance;
        }
    }

    /// <summary>
    /// visited holds the nodes on the current recursion path: a node is added before its children
    /// are visited and removed on return, so a node reached again through a cycle is skipped.
    /// </summary>
    public void Layout(IContainer container, INode element, HashSet<object>? visited = null) {
        if (visited == null) {
            visited = new HashSet<object>();
        }
        if (visited.Contains(element)) {
            return;
        }
        var children = OrgChartHelper.GetChildren(element);

        // If any child is already on the path or is the node itself, the whole subtree is left as
        // it is.
        foreach (INode n in children) {
            if (visited.Contains(n) || n == element) {
                return;
            }
        }

        if (children.Count == 0) {
            return;
        }

        RefreshLayout(container, children[0]);      

        visited.Add(element);
        // Children are laid out before this node's algorithm places them, and once more after it
        // has.
        foreach (INode n in children) {
            Layout(container, n, visited);
        }
        // Each call builds a fresh algorithm for the node's Kind and prepares it for this node
        // before calling Layout.
        var instance = GetAlgo(container.Resolve<IOrgChartProperties>(element).Kind);
        instance.Prepare(element, container, visited);
        instance.Layout();
        foreach (INode n in children) {
            Layout(container, n, visited);
        }
        visited.Remove(element);
    }

    /// <summary>
    /// Climbs the first-parent chain until it reaches a node with no parents, an invisible parent,
    /// or a node already on the path, then lays out from the last node reached.
    /// </summary>
    public void LayoutTree(IContainer container, INode element) {
        var path = new HashSet<INode>();
        var prev = element;
        while (true) {
            path.Add(prev);
            var parents = OrgChartHelper.GetParents(prev);
            if (parents.Count == 0) {
                break;
            }
            var p = parents.First();
            if (p == element) {
                prev = element;
            }
            if(path.Contains(p) || !p.IsVisible) {
                break;
            }
            prev = p;
        }

        Layout(container, prev, null);
    }

    public void LayoutReset(IContainer container, INode element) {
        var props = container.Resolve<IOrgChartProperties>(element);
        OrgChartScheme.GetDefaultScheme().Apply(props);
        // Refresh
        RefreshLayout(container, element);
    }

    /// <summary>
    /// Sorts the siblings with the parent's algorithm so that delta counts in layout order. For
    /// example, index 0 with delta -1 gives -1, so nothing is swapped. Once the parent checks pass,
    /// the tree is laid out again in every case.
    /// </summary>
    public void Move(IContainer container, INode element, int delta) {
        var parents = OrgChartHelper.GetParents(element);
        if (parents.Count == 0) {
            return;
        }
        var parent = parents.First();
        if (parent is not Automated) {
            return;
        }

        var egdes = OrgChartHelper.GetChildren(parent);
        
        var instance = GetAlgo(container.Resolve<IOrgChartProperties>(parent).Kind);
        instance.Prepare(parent, container, null);
        instance.Sort(egdes);

        var index0 = egdes.IndexOf(element);
        var index1 = index0 + delta;
        if (index0 != -1 && index1 >= 0 && index1 < egdes.Count) {
            Swap(container, element, egdes[index1]);
        }

        LayoutTree(container, element);
    }

    public void MoveLeft(IContainer container, INode element) => Move(container, element, -1);

    public void MoveRight(IContainer container, INode element) => Move(container, element, 1);

    OrgChartLayoutAlgo? GetAlgo(OrgChartLayoutKind kind) {
        switch (kind) {
            case OrgChartLayoutKind.Parallel: {
                return new ParallelOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.Perpendicular: {
                return new PerpendicularOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.SideBySide2Column: {
                return new SideBySide2ColumnOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.SideBySide4Column: {
                return new SideBySide4ColumnOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.Ladder: {
                return new LadderOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.Map: {
                return new MapOrgChartLayoutAlgo();
            }
            case OrgChartLayoutKind.Custom: {
                return new CustomOrgChartLayoutAlgo();
            }
        }
        return null;
    }

    /// <summary>
    /// The two moves cancel, leaving the element where it was while still sending two Move calls
    /// through its transformer.
    /// </summary>
    void RefreshLayout(IContainer container, INode element) {
            var transformer = container.Resolve<ITransformer>(element);
            transformer.Move(new Vector2D(1, 0));
            transformer.Move(new Vector2D(-1, 0));

    }

    /// <summary>
    /// Each element is moved by the difference between the two bounding-box centres, so the two
    /// elements exchange centres.
    /// </summary>
    static void Swap(IContainer container, INode element1, INode element2) {
        var transformer1 = OrgChartHelper.GetTransformer(container, element1);
        var transformer2 = OrgChartHelper.GetTransformer(container, element2);

        var p1 = element1.GetBoundingBox().Center;
        var p2 = element2.GetBoundingBox().Center;

        transformer1.Move(p2 - p1);
        transformer2.Move(p1 - p2);
    }


}
