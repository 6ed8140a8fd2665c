/*
 * Keeps an ordered list of selected objects in which the last item counts as the primary
 * selection. Select and SelectMany apply a SelectionMode, then raise Validate so handlers can
 * report items to drop, and only then raise SelectionChanged. Clear skips validation, and
 * ForceValidate raises SelectionChanged only when validation removed something. Callers read the
 * list through a read-only wrapper around the same list.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class SelectionService
    {
        private List<object> selection = new List<object>();
        /// <summary>
        /// Wraps the live list rather than a copy, so it always shows the current contents.
        /// </summary>
        private ReadOnlyCollection<object> roSelection;
        public SelectionService()
        {
            roSelection = new ReadOnlyCollection<object>(selection);
        }

        /// <summary>
        /// The most recently added item; null when nothing is selected.
        /// </summary>
        public object PrimarySelection
        {
            get
            {
                if (selection.Count > 0)
                {
                    return selection.Last();
                }

                return null;
            }
        }

        public ReadOnlyCollection<object> Selection
        {
            get 
            {
                return roSelection;
            }
        }

        public void Select(object newSelection, SelectionMode mode)
        {
            switch (mode)
            {
                case SelectionMode.Add:
                    // Adding an item that is already selected moves it to the end so it becomes
                    // primary: [A,B,C] with A added becomes [B,C,A].
                    if (!selection.Contains(newSelection))
                    {
                        selection.Add(newSelection);
                    }
                    else
                    {
                        selection.Remove(newSelection);
                        selection.Add(newSelection);
                    }

                    break;

                case SelectionMode.Replace:
                    // Replace leaves exactly the one new item, which is also primary.
                    selection.Clear();
                    selection.Add(newSelection);
                    break;
                
                case SelectionMode.Remove:
                    selection.Remove(newSelection);
                    break;

                // Xor toggles the item: removed if present, otherwise appended and made primary.
                case SelectionMode.Xor:
                    if (selection.Contains(newSelection))
                    {
                        selection.Remove(newSelection);
                    }
                    else
                    {
                        selection.Add(newSelection);
                    }
                    break;
            }

            RaiseValidate();
            RaiseSelectionChanged();
        }

        public void SelectMany(IEnumerable<object> newSelection, SelectionMode mode)
        {
            switch (mode)
            {
                case SelectionMode.Add:

                    // Tracks the last input item so it ends up primary even if it was already
                    // selected: [A,B,C] with SelectMany([A]) skips the add, then moves A to the
                    // end, giving [B,C,A].
                    object last = null;

                    foreach (object item in newSelection)
                    {
                        if (!selection.Contains(item))
                        {
                            selection.Add(item);
                        }

                        last = item;
                    }

                    if (last != null && selection.Count > 0 && !object.ReferenceEquals(selection.Last(), last))
                    {
                        selection.Remove(last);
                        selection.Add(last);
                    }
                    break;

                case SelectionMode.Remove:

                    foreach (object item in newSelection)
                    {
                        selection.Remove(item);
                    }

                    break;

                case SelectionMode.Replace:
                    selection.Clear();
                    // The input is taken in its own order, so its final item becomes primary.
                    selection.AddRange(newSelection);
                    break;

                case SelectionMode.Xor:
                    // Items are toggled one at a time in input order, so an item listed twice in
                    // the input is toggled twice and ends where it started.
                    foreach (object item in newSelection)
                    {
                        if (selection.Contains(item))
                        {
                            selection.Remove(item);
                        }
                        else
                        {
                            selection.Add(item);
                        }
                    }
                    break;
            }

            RaiseValidate();
            RaiseSelectionChanged();
        }

        public void Clear()
        {
            // Unlike the other changes, clearing does not raise Validate.
            selection.Clear();
            RaiseSelectionChanged();
        }

        /// <summary>
        /// True for an empty selection; otherwise false as soon as one item's runtime type cannot
        /// be assigned to the given type.
        /// </summary>
        public bool IsAssignable(Type type)
        {
            foreach (object item in Selection)
            {
                if (!type.IsAssignableFrom(item.GetType()))
                {
                    return false;
                }
            }

            return true;
        }


        public bool IsEmpty
        {
            get
            {
                return Selection.Count == 0 ;
            }
        }

        public event EventHandler<ValidateSelectionEventArgs> Validate;

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Lets callers re-run validation on demand; SelectionChanged is raised only when handlers
        /// reported invalid items.
        /// </summary>
        public void ForceValidate()
        {
            if (RaiseValidate())
            {
                RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Raises the <see cref="Validate" /> event.
        /// </summary>
        private bool RaiseValidate()
        {
            // With no handlers attached nothing is removed and the result is false.
            if (Validate != null)
            {
                var e = new ValidateSelectionEventArgs();
                Validate(this, e);

                // Reported items are removed from the list; the result is true whenever any item
                // was reported, even one that was not selected.
                foreach (object item in e.InvalidItems)
                {
                    selection.Remove(item);
                }

                return e.InvalidItems.Count > 0;
            }

            return false;
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged" /> event.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // The delegate is copied into a local before the null check, so a handler removed
            // between the check and the call cannot cause a null call.
            EventHandler handler = SelectionChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
