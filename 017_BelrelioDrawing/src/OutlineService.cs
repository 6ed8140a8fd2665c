/*
 * Keeps a flat observable list of outline rows that mirrors the drawing tree under a root, and
 * carries out drag-and-drop reordering in that outline. Rows appear in reverse child order, last
 * child first, and the rows of an expanded element's children follow it directly. Expanding,
 * collapsing and list changes insert or remove ranges of rows instead of rebuilding the list. The
 * service listens to every listed child list, every row, the root's CurrentLayer and the selection
 * service, and pushes selection and current-layer state into the rows. GetDropMode picks a drop
 * mode from the pointer position, and PerformDrop applies it inside one change tracker
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing
{
    public class OutlineService : Observable
    {
        public OutlineService(IContainer container)
        {
            this.Container = container;
            this.SelectionService = container.Resolve<SelectionService>();
            this.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
        }

        public IContainer Container { get; private set; }

        public SelectionService SelectionService { get; private set; }

        /// <summary>
        /// Re-reads the selection for every listed row; rows that are not listed are refreshed when
        /// AddElement inserts them.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            if (this.Outlines != null)
            {
                foreach (var item in Outlines)
                {
                    item.UpdateIsSelected();
                }
            }
        }

        /// <summary>
        /// Order matters: ClearCollection reads the old Root to unsubscribe its lists, so it runs
        /// before Root is replaced, and the new rows need Root set because AddElement reads
        /// Root.CurrentLayer.
        /// </summary>
        public void SetRoot(IRootDrawingElement root)
        {
            ClearCollection();
            if (Root != null)
                (Root as System.ComponentModel.INotifyPropertyChanged).PropertyChanged -= Root_PropertyChanged;
            Root = root;
            if (Root != null)
                (Root as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += Root_PropertyChanged;
            CreateCollection();

            UpdateCurrentLayer();
        }

        private void Root_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(Root.CurrentLayer))
            {
                UpdateCurrentLayer();
            }
        }

        private void UpdateCurrentLayer()
        {
            if (this.Outlines != null && this.Root != null)
            {
                foreach (var item in Outlines)
                {
                    item.UpdateIsCurrentLayer(this.Root.CurrentLayer);
                }
            }
        }

        public IRootDrawingElement Root { get; private set; }

        ObservableCollection<IElementOutline> outlines;
        public ObservableCollection<IElementOutline> Outlines
        {
            get
            {
                return outlines;
            }
            set
            {
                if(outlines!=value)
                {
                    outlines = value;
                    RaisePropertyChanged(nameof(Outlines));
                }
            }
        }

        /// <summary>
        /// Rows are looked up by element through the container; Remove, IndexOf and the expanded
        /// checks match the inserted rows only when the container returns the same outline instance
        /// for the same element.
        /// </summary>
        IElementOutline GetOutline(IDrawingElement element)
        {
            return Container.Resolve<IElementOutline>(element);
        }

        private void ClearCollection()
        {
            if (Root != null)
            {
                RemoveCollection(Root.Elements);
            }
        }

        private void CreateCollection()
        {
            Outlines = new ObservableCollection<IElementOutline>();
            if (Root != null)
            {
                AddCollection(Root.Elements, 0);
            }
        }

        /// <summary>
        /// Inserts rows for a child list starting at startIndex and returns how many rows were
        /// added, descendants included. Children are walked from last to first, so the last child
        /// gets the top row and each element's rows land after those already added. Also subscribes
        /// to changes in the list.
        /// </summary>
        int AddCollection(IDrawingElementList sourceCollection, int startIndex = 0)
        {
            int count = 0;
            sourceCollection.CollectionChanged += sourceCollection_CollectionChanged;
            for (int i = sourceCollection.Count - 1; i >= 0; i--)
            {
                var item = sourceCollection[i];
                count += AddElement(item, startIndex + count);
            }   
            return count;
        }

        private void sourceCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled; other actions leave the rows unchanged.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        var elem = item as IDrawingElement;
                        int index = 0;
                        // The new element is already in its list when Add fires, so its row index
                        // is found by walking the visible tree.
                        CalculateGlobalIndex(Root.Elements, elem, ref index);
                        AddElement(elem, index);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        RemoveElement(item as IDrawingElement);
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts the rows before cell in display order, which is reverse child order descending
        /// only into expanded rows, and returns true once cell is found. Example: root [X, Y] with
        /// Y expanded holding [Y1, Y2] shows Y, Y2, Y1, X; searching for X counts Y, Y2 and Y1, so
        /// index ends at 3.
        /// </summary>
        bool CalculateGlobalIndex(IList<IDrawingElement> collection, IDrawingElement cell, ref int index)
        {
            for (int i = collection.Count-1; i >= 0; i--)
            {
                var item = collection[i];
                if (cell == item)
                    return true;
                index++;
                // An expanded row is treated as a composite, and the recursion keeps adding to the
                // same index.
                if (GetOutline(item).IsOutlineExpanded && CalculateGlobalIndex((item as ICompositeDrawingElement).Elements, cell, ref index))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unsubscribes first, then removes each child's row and, for expanded children, the rows
        /// of their descendants.
        /// </summary>
        void RemoveCollection(IDrawingElementList sourceCollection)
        {
            sourceCollection.CollectionChanged -= sourceCollection_CollectionChanged;
            foreach (var item in sourceCollection)
            {
                RemoveElement(item);
            }
        }

        int AddElement(IDrawingElement item, int index)
        {
            // Starts at 1 for this element's own row.
            int count = 1;
            var outline = GetOutline(item);
            // Selection and current-layer state are refreshed before insertion, because rows
            // outside Outlines receive no updates.
            outline.UpdateIsSelected();
            outline.UpdateIsCurrentLayer(this.Root.CurrentLayer);
            Outlines.Insert(index, outline);

            outline.PropertyChanged += Outline_PropertyChanged;
            if (outline.IsOutlineExpanded)
                count += AddCollection((item as ICompositeDrawingElement).Elements, index + 1);
            return count;
        }

        private void Outline_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Expanding inserts the children right below the row; collapsing removes them together
            // with their visible descendants and drops their subscriptions.
            if(e.PropertyName == nameof(IElementOutline.IsOutlineExpanded))
            {
                var outline = sender as IElementOutline;
                if(outline.IsOutlineExpanded)
                {
                    AddCollection((outline.DesignedElement as ICompositeDrawingElement).Elements, Outlines.IndexOf(outline)+1);
                }
                else
                {
                    RemoveCollection((outline.DesignedElement as ICompositeDrawingElement).Elements);
                }
            }
        }

        void RemoveElement(IDrawingElement item)
        {
            var outline = GetOutline(item);
            Outlines.Remove(outline);
            outline.PropertyChanged -= Outline_PropertyChanged;
            if (outline.IsOutlineExpanded)
                RemoveCollection((item as ICompositeDrawingElement).Elements);
        }


        /// <summary>
        /// A drop parent must be composite, and a null parent fails the is test. It is rejected
        /// when it is one of the dragged elements or when IsAncestorOf reports true for one of
        /// them. Every dragged element's IDesignTimeBehaviour must also accept it as a parent.
        /// </summary>
        bool CanBeDropped(IDrawingElement parent, IEnumerable<IElementOutline> dragOutlines)
        {
            if(parent is ICompositeDrawingElement)
            {
                foreach (var item in dragOutlines)
                {
                    if (parent==item.DesignedElement || parent.IsAncestorOf(item.DesignedElement))
                        return false;
                }
                foreach (var item in dragOutlines)
                {
                    if (!Container.Resolve<IDesignTimeBehaviour>(item.DesignedElement).CanBeChildOf(parent))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// relativePosition is compared with 0.33, 0.5 and 0.66. With both modes allowed: below
        /// 0.33 gives Before, below 0.66 gives Into, and anything higher gives After, or
        /// AfterAsFirstChild on an expanded row with children. With only sibling drops: below 0.5
        /// gives Before, otherwise After, or None on an expanded row with children. With only Into
        /// allowed, any position gives Into. Example: at 0.4, both allowed gives Into, while
        /// sibling-only gives Before.
        /// </summary>
        public OutlineDropMode GetDropMode(IEnumerable<IElementOutline> dragOutlines, IElementOutline outline, double relativePosition)
        {
            if (outline == null)
            {
                return OutlineDropMode.None;
            }
            bool dropInto = CanBeDropped(outline.DesignedElement, dragOutlines);
            bool dropAfter = CanBeDropped(outline.DesignedElement.Parent, dragOutlines);
            if (dropAfter == false && dropInto == false)
            {
                return OutlineDropMode.None;
            }
            if (dropAfter == false)
            {
                return OutlineDropMode.Into;
            }
            if (relativePosition < 0.33)
            {
                return OutlineDropMode.Before;
            }
            if (relativePosition < 0.5 && !dropInto)
            {
                return OutlineDropMode.Before;
            }
            if (relativePosition < 0.66 & dropInto)
            {
                return OutlineDropMode.Into;
            }
            if (outline.IsOutlineHasChildren && outline.IsOutlineExpanded)
            {
                if (dropInto)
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
                // All removals and insertions below run inside one change tracker transaction.
                var tracker = Container.Resolve<ChangeTracker>();
                var viewModel = Container.Resolve<IViewService>().ViewModel;
                tracker.BeginTransaction();
                // Dragged elements are sorted by the root's GetGlobalIndex, so they are
                // re-inserted in that order whatever order they were dragged in.
                var arr = dragOutlines
                    .OrderBy(o=>viewModel.GetRootElement().GetGlobalIndex(o.DesignedElement))
                    .Select(o=>o.DesignedElement)
                    .ToList();
                var tgt = targetOutline.DesignedElement;

                ICompositeDrawingElement tgtParent = null;
                int tgtIndex = -1;

                // Indices refer to the parent's Elements, which the outline shows reversed.
                // Before, shown above the target row, means the slot after the target; After means
                // the target's own slot, shown below it. Into and AfterAsFirstChild append at the
                // end, which becomes the first row under the target.
                switch (mode)
                {
                    case OutlineDropMode.Before:
                        tgtParent = tgt.Parent;
                        tgtIndex = tgt.Parent.Elements.IndexOf(tgt) + 1;
                        break;
                    case OutlineDropMode.After:
                        tgtParent = tgt.Parent;
                        tgtIndex = (tgt.Parent).Elements.IndexOf(tgt);
                        break;
                    case OutlineDropMode.AfterAsFirstChild:
                    case OutlineDropMode.Into:
                        tgtParent = tgt as ICompositeDrawingElement;
                        tgtIndex = tgtParent.Elements.Count;
                        // Expanding the target makes the service list its children, so the
                        // inserted elements get rows.
                        targetOutline.IsOutlineExpanded = true;
                        break;
                }

                // Each dragged element in the same parent that sits below the insertion slot will
                // be removed, shifting the slot down by one. Example: in [A, B, C, D], dragging A
                // and B Before D gives slot 4 minus 2; after removal [C, D], they are inserted at
                // 2 and 3, giving [C, D, A, B].
                for (int i = tgtIndex - 1; i >= 0; i--)
                {
                    if (arr.Contains(tgtParent.Elements[i]))
                    {
                        tgtIndex--;
                    }
                }

                // All dragged elements are detached first, so the insert indices apply to the list
                // without them.
                foreach (var item in arr)
                {
                    item.Parent.Elements.Remove(item);
                }

                foreach (var item in arr)
                {
                    tgtParent.Elements.Insert(tgtIndex++, item);
                }

                tracker.CommitTransaction();
            }
        }
    }
}
