namespace Belrelio.Drawing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Helps with the change tracking.
    /// </summary>
    public class ChangeTracker : IChangesReceiver
    {
        /// <summary>
        /// Turns property and collection notifications into undo units. Property changes made while
        /// an operation is open are merged per target and property name.
        /// </summary>
        private UndoService UndoService { get; set; }

        private int supressCount;

        private int operationCount;

        private Dictionary<Tuple<object, string>, PropertyOperation> ops = new Dictionary<Tuple<object, string>, PropertyOperation>();

        /// <summary>Initializes a new instance of the <see cref="ChangeTracker"/> class.</summary>
        public ChangeTracker()
        {
            this.UndoService = new UndoService();
        }

        /// <summary>Notifies the change tracker that property was changed.</summary>
        /// <param name="target">Target object.</param>
        /// <param name="property">Property.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="oldValue">Old value.</param>
        public void NotifyPropertyChanged(Automated target, AutomatedPropertyKey property, object newValue, object oldValue)
        {
            // supressCount works as a counter, so every SupressTracking call needs a matching
            // ResumeTracking before changes are recorded again.
            if (this.supressCount == 0)
            {
                if (this.operationCount == 0)
                {
                    this.UndoService.Add(new AutomatedPropertyUndoUnit(target, property, newValue, oldValue));
                    this.RaiseStateChanged();
                }
                else
                {
                    // The first change keeps the original StartValue, and later changes update
                    // only EndValue. A drag therefore undoes straight back to where it started.
                    PropertyOperation op = null;
                    if (!this.ops.TryGetValue(Tuple.Create<object, string>(target, property.Name), out op))
                    {
                        op = new PropertyOperation { Target = target, AutomatedProperty = property, StartValue = oldValue, EndValue = newValue };
                        this.ops.Add(Tuple.Create<object, string>(target, property.Name), op);
                    }

                    op.EndValue = newValue;
                }
            }
        }

        /// <summary>Notifies the change tracker that a plain property was changed.</summary>
        /// <param name="target">Target object.</param>
        /// <param name="propertyName">Property name.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="oldValue">Old value.</param>
        public virtual void NotifyPropertyChanged(object target, string propertyName, object newValue, object oldValue)
        {
            if (this.IsTrackingActive)
            {
                if (this.operationCount == 0)
                {
                    this.UndoService.Add(new PropertySetUndoUnit(target, propertyName, newValue, oldValue));
                    this.RaiseStateChanged();
                }
                else
                {
                    // Merged like the automated properties: the first change keeps StartValue.
                    PropertyOperation op = null;
                    if (!this.ops.TryGetValue(Tuple.Create<object, string>(target, propertyName), out op))
                    {
                        op = new PropertyOperation { Target = target, PropertyName = propertyName, StartValue = oldValue, EndValue = newValue };
                        this.ops.Add(Tuple.Create<object, string>(target, propertyName), op);
                    }

                    op.EndValue = newValue;
                }
            }
        }

        /// <summary>Gets a value indicating whether changes are recorded now.</summary>
        public bool IsTrackingActive
        {
            get { return this.supressCount == 0; }
        }

        /// <summary>Notifies the change tracker that element was added to collection.</summary>
        /// <param name="collection">Collection.</param>
        /// <param name="element">Element.</param>
        /// <param name="index">Index.</param>
        public void NotifyElementAdded(IList collection, object element, int index)
        {
            if (this.supressCount == 0)
            {
                this.UndoService.Add(new AddToListUndoUnit(element, collection, index));
                this.RaiseStateChanged();
            }
        }

        /// <summary>Notifies the change tracker that element was removed from collection.</summary>
        /// <param name="collection">Collection.</param>
        /// <param name="element">Element.</param>
        /// <param name="index">Index.</param>
        public void NotifyElementRemoved(IList collection, object element, int index)
        {
            if (this.supressCount == 0)
            {
                this.UndoService.Add(new RemoveFromListUndoUnit(element, collection, index));
                this.RaiseStateChanged();
            }
        }

        /// <summary>Undoes last committed operation.</summary>
        public void Undo()
        {
            // Tracking is suppressed while undoing, so the changes the undo makes are not recorded
            // as new undo units.
            this.SupressTracking();
            this.UndoService.Undo();
            this.ResumeTracking();
            this.RaiseStateChanged();
        }

        /// <summary>Redoes last uncommitted operation.</summary>
        public void Redo()
        {
            this.SupressTracking();
            this.UndoService.Redo();
            this.ResumeTracking();
            this.RaiseStateChanged();
        }

        /// <summary>Gets a value indicating whether undo is possible.</summary>
        public bool CanUndo
        {
            get { return this.UndoService.CanUndo(); }
        }

        /// <summary>Gets a value indicating whether redo is possible.</summary>
        public bool CanRedo
        {
            get { return this.UndoService.CanRedo(); }
        }

        /// <summary>Supresses any change tracking.</summary>
        public void SupressTracking()
        {
            this.supressCount++;
        }

        /// <summary>Resumes change tracking.</summary>
        public void ResumeTracking()
        {
            this.supressCount--;
        }

        /// <summary>Begins a new transaction.</summary>
        /// <returns>Transaction scope.</returns>
        public IDisposable BeginTransaction()
        {
            this.UndoService.BeginTransaction();
            return new Transaction(this);
        }

        /// <summary>Commits the current transaction.</summary>
        public void CommitTransaction()
        {
            this.UndoService.Commit();
            this.RaiseStateChanged();
        }

        /// <summary>Rolls back the current transaction.</summary>
        public void RollbackTransaction()
        {
            this.SupressTracking();
            this.UndoService.Rollback();
            this.ResumeTracking();
            this.RaiseStateChanged();
        }

        /// <summary>
        /// Operations can be nested. The merged changes are flushed only when the outermost one
        /// ends.
        /// </summary>
        public IDisposable BeginOperation()
        {
            this.operationCount++;
            return new Operation(this);
        }

        public void EndOperation()
        {
            this.operationCount--;
            if (this.operationCount == 0 && this.ops.Count > 0)
            {
                // Each flush becomes its own transaction inside any enclosing one, so the whole
                // operation undoes as one step.
                this.UndoService.BeginTransaction();
                foreach (var item in this.ops.Values)
                {
                    if (item.AutomatedProperty != null)
                    {
                        this.UndoService.Add(new AutomatedPropertyUndoUnit(item.Target as Automated, item.AutomatedProperty, item.EndValue, item.StartValue));
                    }
                    else
                    {
                        this.UndoService.Add(new PropertySetUndoUnit(item.Target, item.PropertyName, item.EndValue, item.StartValue));
                    }
                }

                this.UndoService.Commit();
                this.ops.Clear();
                this.RaiseStateChanged();
            }
        }

        /// <summary>Gets a value indicating whether document is modified since last mark saved.</summary>
        public bool IsModified
        {
            get { return this.UndoService.IsModified; }
        }

        /// <summary>Makes the current state as a saved one.</summary>
        public void MarkSaved()
        {
            this.UndoService.MarkSaved();
            this.RaiseStateChanged();
        }

        /// <summary>Fires when undo/redo state is changed.</summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// The event is held back while a transaction or operation is open. Commit and EndOperation
        /// raise it once the outer scope closes.
        /// </summary>
        protected void RaiseStateChanged()
        {
            if (!this.UndoService.InTransaction && this.operationCount == 0 && this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disposing the scope commits the transaction. It never rolls back, and a second Dispose
        /// does nothing.
        /// </summary>
        private class Transaction : IDisposable
        {
            private ChangeTracker ChangeTracker;

            private bool disposed;

            public Transaction(ChangeTracker changeTracker)
            {
                this.ChangeTracker = changeTracker;
            }

            public void Dispose()
            {
                if (!this.disposed)
                {
                    this.ChangeTracker.CommitTransaction();
                    this.disposed = true;
                }
            }
        }

        /// <summary>
        /// Disposing the scope ends the operation, and only once.
        /// </summary>
        private class Operation : IDisposable
        {
            private ChangeTracker ChangeTracker;

            private bool disposed;

            public Operation(ChangeTracker changeTracker)
            {
                this.ChangeTracker = changeTracker;
            }

            public void Dispose()
            {
                if (!this.disposed)
                {
                    this.ChangeTracker.EndOperation();
                    this.disposed = true;
                }
            }
        }
    }
}
