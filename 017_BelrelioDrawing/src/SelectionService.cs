/*
 * Keeps an ordered list of selected objects in which the last entry is the primary selection.
 * Select and SelectMany change the list according to a SelectionMode, then raise Validate so
 * handlers can name items to drop, and then raise SelectionChanged. Callers read the list through
 * a read-only wrapper over the same list, so they see every change without a copy. ForceValidate
 * runs validation with no edit and notifies only if the handlers named any items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Belrelio.Drawing
{
    public class SelectionService {
        /// <summary>
        /// Built once over the live list, so later edits show through it without rebuilding.
        /// </summary>
        private ReadOnlyCollection<Object> roSelection;
        private List<Object> selection = new List<object>();
        public SelectionService() {
            roSelection = new ReadOnlyCollection<object>(selection);
        }
        public Object PrimarySelection {
            get {
                if (selection.Count > 0) {
                    // The last entry is primary: selecting A and then B with Add makes B primary.
                    return selection[selection.Count - 1];
                }
                else {
                    return null;
                }
            }
        }
        public ReadOnlyCollection<object> Selection {
            get {
                return roSelection;
            }
        }
        public event EventHandler<ValidateSelectionEventArgs> Validate;
        public event EventHandler SelectionChanged;
        public void Select(Object newSelection, SelectionMode mode) {
            switch (mode) {
                case SelectionMode.Add:
                    // Adding an item already present moves it to the end instead of duplicating
                    // it.
                    if (!selection.Contains(newSelection)) {
                        selection.Add(newSelection);
                    }
                    else {
                        //move to end of list so it becomes primary
                        selection.Remove(newSelection);
                        selection.Add(newSelection);
                    }
                    break;

                case SelectionMode.Replace:
                    selection.Clear();
                    selection.Add(newSelection);
                    break;
                case SelectionMode.Remove:
                    selection.Remove(newSelection);
                    break;
                case SelectionMode.Xor:
                    // Xor toggles membership, and a newly added item becomes primary.
                    if (selection.Contains(newSelection)) {
                        selection.Remove(newSelection);
                    }
                    else {
                        selection.Add(newSelection);
                    }
                    break;
            }
            // Validation runs after the edit so handlers judge the new list; SelectionChanged is
            // raised whether or not anything changed.
            RaiseValidate();
            RaiseSelectionChanged();
        }
        public void SelectMany(IEnumerable<object> newSelection, SelectionMode mode) {
            switch (mode) {
                case SelectionMode.Add:
                    // Tracks the last enumerated item so it ends up primary. For example, [A,B,C]
                    // with Add [C,A] leaves [B,C,A] and A primary.
                    Object newPrimary = null;
                    foreach (Object obj in newSelection) {
                        if (!selection.Contains(obj)) {
                            selection.Add(obj);
                        }
                        newPrimary = obj;
                    }
                    if (newPrimary != null && selection.Count > 0 && selection[selection.Count - 1] != newPrimary) {
                        //move to end of list so it becomes primary
                        selection.Remove(newPrimary);
                        selection.Add(newPrimary);
                    }
                    break;
                case SelectionMode.Remove:
                    // Items not in the selection are ignored.
                    foreach (Object obj in newSelection) {
                        selection.Remove(obj);
                    }
                    break;
                case SelectionMode.Replace:
                    selection.Clear();
                    // Input is copied as given, so duplicates in it are kept.
                    selection.AddRange(newSelection);
                    break;
                case SelectionMode.Xor:
                    // An item listed twice in the input is toggled twice, ending where it started.
                    foreach (Object obj in newSelection) {
                        if (selection.Contains(obj)) {
                            selection.Remove(obj);
                        }
                        else {
                            selection.Add(obj);
                        }
                    }
                    break;
            }
            RaiseValidate();
            RaiseSelectionChanged();
        }
        public void Clear() {
            // Clear skips Validate and goes straight to notification.
            selection.Clear();
            RaiseSelectionChanged();
        }
        public Boolean IsAssignable(Type type) {
            // An empty selection returns true.
            foreach (Object item in Selection) {
                if (!type.GetTypeInfo().IsAssignableFrom(item.GetType().GetTypeInfo())) {
                    return false;
                }
            }
            return true;
        }
        public Boolean IsEmpty {
            get {
                return Selection.Count == 0;
            }
        }
        #region validation support
        public void ForceValidate() {
            // Notifies only when the Validate handlers named at least one invalid item.
            if (RaiseValidate()) {
                RaiseSelectionChanged();
            }
        }
        private Boolean RaiseValidate() {
            if (Validate != null) {
                // Fresh arguments each time; handlers fill InvalidItems, and each listed item
                // loses one occurrence from the list.
                ValidateSelectionEventArgs ea = new ValidateSelectionEventArgs();
                Validate(this, ea);
                foreach (Object item in ea.InvalidItems) {
                    selection.Remove(item);
                }
                // This is true whenever any item was listed, even if it was not in the selection.
                return ea.InvalidItems.Count > 0;
            }
            return false;
        }
        #endregion
        private void RaiseSelectionChanged() {
            // Copying to a local means a handler that unsubscribes between the check and the call
            // cannot null the delegate.
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
