/*
 * Keeps a flat ObservableCollection of outline rows for the drawing tree under Root. Each element
 * list is shown from its last element to its first, and an expanded composite's children follow
 * right after its row. The service listens to CollectionChanged on every list it shows and to each
 * row's IsOutlineExpanded, inserting or removing rows as these change, and it unsubscribes when
 * rows leave. It also pushes selection and current-layer changes to every row, and it works out
 * and performs drag-and-drop moves inside one ChangeTracker transaction.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belrelio.Drawing;
public class OutlineService : Observable
{
    private ObservableCollection<IElementOutline>? outlines;

    public OutlineService(IContainer container)
    {
        Container = container;
        SelectionService = Container.Resolve<SelectionService>();
        SelectionService.SelectionChanged += SelectionService_SelectionChanged;
    }

    public IContainer Container { get; private set; }

    public SelectionService SelectionService { get; private set; }

    public IRootDrawingElement? Root { get; private set; }

    private void SelectionService_SelectionChanged(object? sender, EventArgs e)
    {
        if (Outlines != null)
        {
            foreach (var item in Outlines)
            {
                item.UpdateIsSelected();
            }
        }
    }

    public void SetRoot(IRootDrawingElement root)
    {
        // This must run before Root is replaced: it walks the old root's lists to drop their
        // handlers and rows.
        ClearCollection();

        if (Root != null)
        {
            (Root as INotifyPropertyChanged)!.PropertyChanged -= Root_PropertyChanged;
        }

        Root = root;

        if (Root != null)
        {
            (Root as INotifyPropertyChanged)!.PropertyChanged += Root_PropertyChanged;
        }

        CreateCollection();
        UpdateCurrentLayer();
    }

    private void Root_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IRootDrawingElement.CurrentLayer))
        {
            UpdateCurrentLayer();
        }
    }
    
    private void UpdateCurrentLayer()
    {
        if (Outlines != null)
        {
            foreach (var item in Outlines)
            {
                item.UpdateIsCurrentLayer(Root!.CurrentLayer);
            }
        }
    }

    public ObservableCollection<IElementOutline>? Outlines
    {
        get => outlines;
        set
        {
            if (outlines != value)
            {
                outlines = value;
                RaisePropertyChanged(nameof(Outlines));
            }
        }
    }

    
    /// <summary>
    /// The same outline for a given element each time (the container makes a new one for each
    /// resolve, so the service keeps them); the Remove and unsubscribe calls rely on this to find
    /// the row that was added.
    /// </summary>
    private IElementOutline GetOutline(IDrawingElement element)
    {
        return outlinesByElement.GetValue(element, e => Container.Resolve<IElementOutline>(e));
    }

    /// <summary>
    /// Entries are held weakly by element, so an element referenced nowhere else is not kept alive
    /// by its outline.
    /// </summary>
    private readonly ConditionalWeakTable<IDrawingElement, IElementOutline> outlinesByElement = new();

    private void ClearCollection()
    {
        if (Root != null)
        {
            RemoveCollection(Root.Elements);
        }
    }

    private void CreateCollection()
    {
        Outlines = [];

        if (Root != null)
        {
            AddCollection(Root.Elements);
        }
    }

    /// <summary>
    /// Inserts rows for the list from its last element to its first, starting at startIndex. It
    /// returns how many rows were added, including those of expanded descendants. For elements [A,
    /// B] with B expanded over a child C, the rows become B, C, A and the result is 3.
    /// </summary>
    private int AddCollection(IDrawingElementList sourceCollection, int startIndex = 0)
    {
        int count = 0;
        sourceCollection.CollectionChanged += sourceCollection_CollectionChanged;


        for (int i = sourceCollection.Count - 1; i >= 0; i--)
        {
            IDrawingElement element = sourceCollection[i];
            count += AddElement(element, startIndex + count);
        }

        return count;
    }

    /// <summary>
    /// Only Add and Remove are handled; other actions leave the rows as they are.
    /// </summary>
    private void sourceCollection_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                foreach (var item in e.NewItems!)
                {
                    var element = item as IDrawingElement;
                    int index = 0;
                    // The element is already in its list when this runs, so CalculateGlobalIndex
                    // finds it and yields the row it should take.
                    CalculateGlobalIndex(Root!.Elements, element!, ref index);
                    AddElement(element!, index);
                }
                break;
            case NotifyCollectionChangedAction.Remove:
                foreach (var item in e.OldItems!)
                {
                    RemoveElement((item as IDrawingElement)!);

                }
                break;
        }
    }

    /// <summary>
    /// Counts the visible rows that come before cell, walking each list from last to first and
    /// going into expanded composites, and returns whether cell was found. If it is not found,
    /// index ends past every row walked.
    /// </summary>
    private bool CalculateGlobalIndex(IList<IDrawingElement> collection, IDrawingElement cell, ref int index)
    {
        for (int i = collection.Count - 1; i >= 0; i--)
        {
            IDrawingElement current = collection[i];
            if (cell == current)
            {
                return true;
            }
            else
            {
                index++;
                if (GetOutline(current).IsOutlineExpanded)
                {
                    if (CalculateGlobalIndex((current as ICompositeDrawingElement)!.Elements, cell, ref index))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unsubscribes before removing, and recurses through RemoveElement into expanded children, so
    /// no handler stays on a list whose rows are gone.
    /// </summary>
    private void RemoveCollection(IDrawingElementList sourceCollection)
    {
        sourceCollection.CollectionChanged -= sourceCollection_CollectionChanged;

        foreach (var item in sourceCollection)
        {
            RemoveElement(item);
        }
    }

    private int AddElement(IDrawingElement item, int index)
    {
        int delta = 1;
        IElementOutline outline = GetOutline(item);
        // The row's flags are refreshed before it is shown, because an outline reused from the
        // table misses selection and layer updates while it is out of Outlines.
        outline.UpdateIsSelected();
        outline.UpdateIsCurrentLayer(Root!.CurrentLayer);

        Outlines!.Insert(index, outline);

        outline.PropertyChanged += Outline_PropertyChanged;

        if (outline.IsOutlineExpanded)
        {
            // Children go right after this row; the returned count lets the caller place the next
            // sibling below them.
            delta += AddCollection((item as ICompositeDrawingElement)!.Elements, index + 1);
        }


        return delta;
    }

    /// <summary>
    /// Expanding inserts the children just below the row. Collapsing removes them, and each child
    /// keeps its own expanded state for the next expand.
    /// </summary>
    private void Outline_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IElementOutline.IsOutlineExpanded))
        {
            var outline = sender as IElementOutline;
            if (outline!.IsOutlineExpanded)
            {
                AddCollection((outline.DesignedElement as ICompositeDrawingElement)!.Elements, Outlines!.IndexOf(outline) + 1);
            }
            else
            {
                RemoveCollection((outline.DesignedElement as ICompositeDrawingElement)!.Elements);
            }
        }
    }

    private void RemoveElement(IDrawingElement item)
    {
        IElementOutline outline = GetOutline(item);
        Outlines!.Remove(outline);
        outline.PropertyChanged -= Outline_PropertyChanged;

        if (outline.IsOutlineExpanded)
        {
            RemoveCollection((item as ICompositeDrawingElement)!.Elements);
        }
    }

    /// <summary>
    /// A drop target must be a composite element that is neither one of the dragged elements nor
    /// their descendant, and every dragged element must accept it as a parent.
    /// </summary>
    private bool CanBeDropped(IDrawingElement? parent, IEnumerable<IElementOutline> dragOutlines)
    {
        if (parent is ICompositeDrawingElement)
        {
            foreach (var outline in dragOutlines)
            {
                if (parent == outline.DesignedElement || parent.IsAncestorOf(outline.DesignedElement!))
                {
                    return false;
                }
            }

            foreach (var outline in dragOutlines)
            {
                if (!Container.Resolve<IDesignTimeBehaviour>(outline.DesignedElement).CanBeChildOf(parent))
                {
                    return false;
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public OutlineDropMode GetDropMode(IEnumerable<IElementOutline> dragOutlines, IElementOutline? outline, double relativePosition)
    {
        if (outline == null)
        {
            return OutlineDropMode.None;
        }

        bool branchEnabled = CanBeDropped(outline.DesignedElement, dragOutlines);
        // A parent that is null or not composite gives false here.
        bool nextEnabled = CanBeDropped(outline.DesignedElement!.Parent, dragOutlines);

        if (!nextEnabled && !branchEnabled)
        {
            return OutlineDropMode.None;
        }

        if (!nextEnabled) // Dropping to leaf element
        {
            return OutlineDropMode.Into;
        }

        // With both targets allowed, a relativePosition of 0.2 gives Before, 0.5 gives Into and
        // 0.8 gives After, or AfterAsFirstChild when the row has children and is expanded. With
        // only the sibling target allowed, 0.4 still gives Before.
        if (relativePosition < 0.33)
        {
            return OutlineDropMode.Before;
        }

        if (relativePosition < 0.5 && !branchEnabled)
        {
            return OutlineDropMode.Before;
        }

        if (relativePosition < 0.66 && branchEnabled)
        {
            return OutlineDropMode.Into;
        }

        if (outline.IsOutlineHasChildren && outline.IsOutlineExpanded)
        {
            if (branchEnabled)
            {
                return OutlineDropMode.AfterAsFirstChild;
            }
            else
            {
                return OutlineDropMode.None;
            }
        }

        return OutlineDropMode.After;
    }

    public void PerformDrop(IEnumerable<IElementOutline> dragOutlines, IElementOutline targetOutline, OutlineDropMode mode)
    {
        if (mode != OutlineDropMode.None)
        {
            var changeTracker = Container.Resolve<ChangeTracker>();
            DrawingViewModel vm = Container.Resolve<IViewService>().ViewModel!;
            // One transaction covers every remove and insert, so the move commits as a single
            // change.
            changeTracker.BeginTransaction();

            // Dragged elements are sorted by their global index under the root and are inserted in
            // that order below.
            List<IDrawingElement?> toMoveItems = dragOutlines.OrderBy(o => vm.GetRootElement()!.GetGlobalIndex(o.DesignedElement)).Select(o => o.DesignedElement).ToList();
            IDrawingElement? targetElement = targetOutline.DesignedElement;
            ICompositeDrawingElement? parent = null;

            int index = -1;
            switch (mode)
            {
                // Rows show each list reversed, so Before on screen means one place higher in the
                // parent's list, and After means the target's own index.
                case OutlineDropMode.Before:
                    parent = targetElement!.Parent;
                    index = targetElement.Parent!.Elements.IndexOf(targetElement) + 1;
                    break;
                case OutlineDropMode.After:
                    parent = targetElement!.Parent;
                    index = targetElement.Parent!.Elements.IndexOf(targetElement);
                    break;
                case OutlineDropMode.AfterAsFirstChild:
                // Both modes append at the end of the target's list, which is shown as its first
                // child row; expanding the target first makes those rows appear.
                case OutlineDropMode.Into:
                    parent = targetElement as ICompositeDrawingElement;
                    index = parent!.Elements.Count;
                    targetOutline.IsOutlineExpanded = true;
                    break;
            }

            // Dragged items that sit below index in the new parent shift the index down once they
            // are removed. For example, with parent [X, M, Y, T] and M dropped Before T, index 4
            // drops to 3, removal leaves [X, Y, T], and M lands at 3, shown just above T.
            for (int i = index - 1; i >= 0; i--)
            {
                if (toMoveItems.Contains(parent!.Elements[i]))
                {
                    index--;
                }
            }

            // All items are removed before any insert, so the index computed above still holds.
            foreach (var item in toMoveItems)
            {
                item!.Parent!.Elements.Remove(item);
            }

            foreach (var item in toMoveItems)
            {
                parent!.Elements.Insert(index++, item);
            }

            changeTracker.CommitTransaction();

        }
    }
}
