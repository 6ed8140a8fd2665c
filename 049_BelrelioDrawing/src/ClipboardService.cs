/*
 * Runs clipboard commands on the current selection. Selected elements are serialized into a
 * ClipboardData string through SerializationService and handed to IClipboardProvider; such a
 * string is read back to add, offset and select copies. The helper services are resolved from the
 * IContainer on first use, and edits run inside ChangeTracker transactions. Duplicate reuses the
 * same serialize-then-paste path without touching the clipboard. Delete clears the selection
 * before removing elements, then tells each remaining element's design-time behaviour about every
 * deleted one; CanCopy and CanDelete ask the same behaviours for permission.
 */
using System.Linq;
namespace Belrelio.Drawing
{
    public class ClipboardService
    {
        /// <summary>
        /// Each field is filled on first access by its matching property below and stays null until
        /// then, so read these only through the properties.
        /// </summary>
        private SerializationService serializationService;
        private ChangeTracker changeTracker;
        private IClipboardProvider clipboardProvider;
        private SelectionService selectionService;
        public ClipboardService(IContainer container)
        {
            Container = container;
        }
        public IContainer Container { get; private set; }
        public SelectionService SelectionService
        {
            get { return selectionService ?? (selectionService = Container.Resolve<SelectionService>()); }
        }
        public SerializationService SerializationService
        {
            get { return serializationService ?? (serializationService = Container.Resolve<SerializationService>()); }
        }
        public ChangeTracker ChangeTracker
        {
            get { return changeTracker ?? (changeTracker = Container.Resolve<ChangeTracker>()); }
        }
        public IClipboardProvider ClipboardProvider
        {
            get { return clipboardProvider ?? (clipboardProvider = Container.Resolve<IClipboardProvider>()); }
        }
        /// <summary>
        /// Not cached: the view service is resolved on each read, so each read returns whatever
        /// View the service holds at that moment.
        /// </summary>
        public View View
        {
            get { return Container.Resolve<IViewService>().View; }
        }

        public void Delete()
        {
            // With an empty selection, Delete does nothing and opens no transaction. The selection
            // is copied into a list first, because SelectionService.Clear empties it before the
            // elements are removed.
            if (SelectionService.Selection.Count > 0)
            {
                // запомним, что собрались удалить
                var toBeDeleted = SelectionService.Selection.Cast<IDrawingElement>().ToList();
                // добавим выделенные группы
                AddGroupsToDelete(View.GetRootElement(), toBeDeleted);
                // очищаем выделение
                SelectionService.Clear();
                // начинаем трансакцию
                ChangeTracker.BeginTransaction();
                // удаляем выделенные объекты
                foreach (IDrawingElement element in toBeDeleted)
                    element.Parent.Elements.Remove(element);
                // загружаем поведение для элементов в дереве
                foreach (IDrawingElement element in View.GetRootElement().Elements.GetItemsInTree())
                {
                    // Every element still in the tree is told about every deleted element, so the
                    // call count is the product of the two counts: 50 remaining and 3 deleted give
                    // 150 OnElementDeleted calls.
                    IDesignTimeBehaviour behaviour = Container.Resolve<IDesignTimeBehaviour>(element);
                    // рассказываем, что элементы удалены
                    foreach (var toBeDeletedElement in toBeDeleted)
                        behaviour.OnElementDeleted(toBeDeletedElement);
                }
                // заканчиваем трансакцию
                ChangeTracker.CommitTransaction();
            }
        }
        private void AddGroupsToDelete(ICompositeDrawingElement root, System.Collections.Generic.IList<IDrawingElement> elementsToDelete)
        {
        }
        public void Cut()
        {
            // Copy must run first, because Delete clears the selection that CopyToString reads.
            Copy();
            Delete();
        }

        public void Copy()
        {
            ClipboardProvider.SetClipboardString(CopyToString());
        }

        /// <summary>
        /// Serializes the selected elements, in selection order, into one ClipboardData string. It
        /// returns an empty string when nothing is selected, which PasteFromString treats as
        /// nothing to paste.
        /// </summary>
        private string CopyToString()
        {
            if (SelectionService.Selection.Count > 0)
            {
                ClipboardData data = new ClipboardData();
                foreach (IDrawingElement element in SelectionService.Selection)
                    data.Elements.Add(element);
                return SerializationService.WriteToString(data);
            }
            return string.Empty;
        }

        public void Paste()
        {
            PasteFromString(ClipboardProvider.GetClipboardString());
        }

        public void PasteInPlace()
        {
            PasteFromString(ClipboardProvider.GetClipboardString(), 0);
        }

        /// <summary>
        /// Deserializes the string and inserts the copies at the root, shifted by delta on both
        /// axes. With the default 20, an element at (100,100) lands at (120,120); PasteInPlace
        /// passes 0. Empty input, or text that does not read back as ClipboardData, is ignored.
        /// </summary>
        private void PasteFromString(string data, double delta = 20)
        {
            if (!string.IsNullOrEmpty(data))
            {
                ClipboardData clipboardData = SerializationService.ReadFromString(data) as ClipboardData;
                if (clipboardData != null)
                {
                    // Adding and moving share one transaction, so the paste is recorded together.
                    using (ChangeTracker.BeginTransaction())
                    {
                        foreach (IDrawingElement element in clipboardData.Elements)
                            View.GetRootElement().Elements.Add(element);
                        // Moves run only after all elements are attached to the root, each through
                        // the ITransformer resolved for that element.
                        foreach (IDrawingElement element in clipboardData.Elements)
                            Container.Resolve<ITransformer>(element).Move(new Vector2D(delta, delta));
                    }
                    // The selection is replaced after the transaction is disposed, so the pasted
                    // elements become the whole selection.
                    SelectionService.SelectMany(clipboardData.Elements, SelectionMode.Replace);
                }
            }
        }

        /// <summary>
        /// Copies the style of the first clipboard element onto each selected element; elements
        /// after the first are ignored. It does nothing unless that first element is a
        /// StyledAutomated and SelectionService.IsAssignable accepts StyledAutomated for the
        /// selection.
        /// </summary>
        public void PasteFormat()
        {
            string data = ClipboardProvider.GetClipboardString();
            if (!string.IsNullOrEmpty(data))
            {
                ClipboardData clipboardData = SerializationService.ReadFromString(data) as ClipboardData;
                if (clipboardData != null && clipboardData.Elements.Count > 0)
                {
                    StyledAutomated styledClone = clipboardData.Elements[0] as StyledAutomated;
                    if (styledClone != null && SelectionService.IsAssignable(typeof(StyledAutomated)))
                    {
                        using (ChangeTracker.BeginTransaction())
                        {
                            foreach (StyledAutomated element in SelectionService.Selection)
                                StyleHelper.CopyStyle(styledClone, element);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pastes a copy of the current selection without writing to the clipboard, so the
        /// clipboard keeps its earlier content.
        /// </summary>
        public void Duplicate(double delta = 20)
        {
            PasteFromString(CopyToString(), delta);
        }

        /// <summary>
        /// Returns true for an empty selection. A single element that refuses, or a parent whose
        /// behaviour refuses child copying, makes the whole answer false. Elements without a Parent
        /// skip the parent check.
        /// </summary>
        public bool CanCopy()
        {
            foreach (IDrawingElement element in SelectionService.Selection)
            {
                if (!Container.Resolve<IDesignTimeBehaviour>(element).CanBeCopied()) return false;
                if (element.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(element.Parent).CanChildBeCopied()) return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same rule as CanCopy, using the deletion checks of each element and of its
        /// parent.
        /// </summary>
        public bool CanDelete()
        {
            foreach (IDrawingElement element in SelectionService.Selection)
            {
                if (!Container.Resolve<IDesignTimeBehaviour>(element).CanBeDeleted()) return false;
                if (element.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(element.Parent).CanChildBeDeleted()) return false;
            }
            return true;
        }
    }
}
