/*
 * Clipboard operations for drawing elements. Copies serialise the selection to a string, and when
 * a renderer and view exist they also render a bitmap of the selected elements. Pastes dispatch on
 * the clipboard data type: serialised objects are re-inserted, while text and pictures become new
 * elements centred in the view. Tree edits run inside ChangeTracker transactions, and the async
 * entry points are fire-and-forget, swallowing exceptions in the string-based paste paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    public class StandardClipboardService : ClipboardService
    {
        public StandardClipboardService(IContainer container) : base(container) {}

        /// <summary>
        /// Empty selection does nothing. Otherwise the selection is copied to a list before Clear,
        /// the elements are removed from their parents, and then every remaining element's
        /// design-time behaviour is told about each deleted element. All of this happens within one
        /// transaction.
        /// </summary>
        public override void Delete()
        {
            if (SelectionService.Selection.Count > 0)
            {
                var elementsToDelete = SelectionService.Selection.Cast<IDrawingElement>().ToList();

                AddGroupsToDelete(ViewModel.GetRootElement(), elementsToDelete);
                SelectionService.Clear();

                this.ChangeTracker.BeginTransaction();

                foreach (IDrawingElement element in elementsToDelete)
                {
                    element.Parent.Elements.Remove(element);
                }

                // Collected after the removals, so the walk covers the tree as it now stands.
                IEnumerable<IDrawingElement> allElements = DrawingTreeUtilities.GetItemsInTree(ViewModel.GetRootElement().Elements);

                foreach (IDrawingElement element in allElements)
                {
                    IDesignTimeBehaviour behaviour = Container.Resolve<IDesignTimeBehaviour>(element);

                    foreach (IDrawingElement elementToDelete in elementsToDelete)
                    {
                        behaviour.OnElementDeleted(elementToDelete);
                    }
                }

                this.ChangeTracker.CommitTransaction();
            }
        }

        private void AddGroupsToDelete(ICompositeDrawingElement root, IList<IDrawingElement> elementsToDelete)
        {
        }

        /// <summary>
        /// Serialises before deleting. Delete clears the selection that CopyToString reads, so the
        /// reverse order would put an empty string on the clipboard. Cut puts no image on the
        /// clipboard.
        /// </summary>
        public override void Cut()
        {
            ClipboardProvider.SetClipboardString(CopyToString());
            Delete();
        }

        public override void Copy()
        {
            CopyAsync();
        }

        /// <summary>
        /// Renders an image alongside the string only when a renderer is registered, the selection
        /// is non-empty and all drawing elements, and a view exists. Otherwise only the serialised
        /// string is placed on the clipboard.
        /// </summary>
        private async void CopyAsync()
        {
            IImageRenderer renderer = Container.ResolveOptional<IImageRenderer>();
            IProjector projector = Container.Resolve<IProjector>();

            if (renderer != null && SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement)) && ViewModel.DrawingView != null)
            {
                IEnumerable<Rectangle2D> bounds = SelectionService.Selection.OfType<IDrawingElement>().Select(e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext));
                // Adds a 10-unit margin around the union of the selected elements' visual bounds.
                Rectangle2D fullBounds = Rectangle2D.UnionAll(bounds).Inflate(10);

                double scaleFactor = 1.0;
                // Upscales so the smaller side reaches 100. For example, 50 x 200 gives factor 2,
                // a 100 x 400 bitmap at 192 DPI.
                if (fullBounds.Width < 100 || fullBounds.Height < 100)
                    scaleFactor = 100 / Math.Min(fullBounds.Width, fullBounds.Height);

                var memoryStream = new System.IO.MemoryStream();
                await renderer.RenderImage(context =>
                {
                    // Shifts the drawing so the bounds' top-left corner sits at the image origin.
                    context.StartTransform(AffineTransform.CreateTranslateTransform(-fullBounds.Location));
                    // Draws the whole tree but passes a filter so only selected elements are
                    // included.
                    projector.Draw(ViewModel.GetRootElement(), context, e => SelectionService.Selection.Contains(e), false);
                    context.EndTransform();
                }, memoryStream, BitmapFormat.Bmp, 96 * scaleFactor, (int)(fullBounds.Width * scaleFactor), (int)(fullBounds.Height * scaleFactor), false);

                ClipboardProvider.SetClipboardString(CopyToString(), new ClipboardImageSource(memoryStream.ToArray()));
            }
            else
            {
                ClipboardProvider.SetClipboardString(CopyToString());
            }
        }

        /// <summary>
        /// Casts every selected item to IDrawingElement while collecting. An empty selection yields
        /// an empty string, which PasteFromString ignores.
        /// </summary>
        private string CopyToString()
        {
            if (SelectionService.Selection.Count > 0)
            {
                ClipboardData data = new ClipboardData();

                foreach (IDrawingElement element in SelectionService.Selection)
                {
                    data.Elements.Add(element);
                }

                return SerializationService.WriteToString(data, null);
            }

            return string.Empty;
        }

        public override void Paste()
        {
            PasteAsync(false);
        }

        /// <summary>
        /// Unlisted clipboard data types are ignored.
        /// </summary>
        private async void PasteAsync(bool insertInplace)
        {
            switch (ClipboardProvider.GetDataType())
            {
                case ClipboardDataType.Objects:
                    PasteFromString(await ClipboardProvider.GetClipboardString(), insertInplace, Vector2D.Empty);
                    break;
                case ClipboardDataType.Text:
                    PasteText(await ClipboardProvider.GetText());
                    break;
                case ClipboardDataType.Picture:
                    PastePicture(await ClipboardProvider.GetPicture());
                    break;
            }
        }

        private void PasteText(string text)
        {
            // The view's client-area centre is converted to model coordinates, and a 200 x 100 box
            // is centred on it.
            Vector2D viewCenter = ViewModel.ToModel(ViewModel.ClientSize / 2);

            Rectangle2D bounds = new Rectangle2D(viewCenter - new Vector2D(100, 50), new Vector2D(200, 100));

            IInsertService service = Container.Resolve<IInsertService>();

            IDrawingElement element = service.CreateText(text, bounds);
            service.InsertElement(element);
        }

        private void PastePicture(byte[] data)
        {
            Vector2D viewCenter = ViewModel.ToModel(ViewModel.ClientSize / 2);

            Rectangle2D bounds = new Rectangle2D(viewCenter - new Vector2D(100, 50), new Vector2D(200, 100));

            IInsertService service = Container.Resolve<IInsertService>();

            // Same placement as PasteText: a 200 x 100 box centred in the view.
            IDrawingElement element = service.CreatePicture(data, bounds);
            service.InsertElement(element);
        }

        public override void PasteInPlace()
        {
            PasteAsync(true);
        }

        /// <summary>
        /// Deserialises ClipboardData and inserts its elements under the root inside a transaction.
        /// Unless inserting in place, it moves them so their combined visual bounds centre on the
        /// view centre, adding the offset in either case. Afterwards the pasted elements replace
        /// the selection. Any exception is swallowed.
        /// </summary>
        private void PasteFromString(string data, bool insertInPlace, Vector2D offset)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    ClipboardData clipboardData = SerializationService.ReadFromString(data, null) as ClipboardData;

                    if (clipboardData != null)
                    {
                        using (this.ChangeTracker.BeginTransaction())
                        {
                            foreach (IDrawingElement element in clipboardData.Elements)
                            {
                                DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), element);
                            }

                            Vector2D delta = offset;
                            if (!insertInPlace)
                            {
                                IProjector projector = Container.Resolve<IProjector>();
                                Vector2D viewCenter = ViewModel.ToModel(ViewModel.ClientSize / 2);

                                Rectangle2D bb = Rectangle2D.UnionAll(clipboardData.Elements.Select(e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext)));
                                delta += viewCenter - bb.Center;
                            }

                            // Elements are moved only when the total delta is non-zero, so an
                            // in-place paste with an empty offset leaves positions as they were.
                            if (delta != Vector2D.Empty)
                            {
                                foreach (IDrawingElement element in clipboardData.Elements)
                                {
                                    ITransformer transformer = Container.Resolve<ITransformer>(element);
                                    transformer.Move(delta);
                                }
                            }
                        }

                        SelectionService.SelectMany(clipboardData.Elements, SelectionMode.Replace);
                    }
                }
            }
            catch
            { }
        }

        public override void PasteFormat()
        {
            PasteFormatAsync();
        }

        /// <summary>
        /// Copies the style of the first element on the clipboard onto every selected element, in
        /// one transaction. This only happens when that element is StyledAutomated and the
        /// selection can be treated as StyledAutomated. Errors are swallowed.
        /// </summary>
        private async void PasteFormatAsync()
        {
            try
            {
                string clipboard = await ClipboardProvider.GetClipboardString();

                if (!string.IsNullOrEmpty(clipboard))
                {
                    ClipboardData data = SerializationService.ReadFromString(clipboard, null) as ClipboardData;
                    if (data != null && data.Elements.Count > 0)
                    {
                        StyledAutomated style = data.Elements[0] as StyledAutomated;

                        if (style != null && SelectionService.IsAssignable(typeof(StyledAutomated)))
                        {
                            using (ChangeTracker.BeginTransaction())
                            {
                                foreach (StyledAutomated element in SelectionService.Selection)
                                {
                                    StyleHelper.CopyStyle(style, element);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Re-inserts a serialised copy of the selection in place and selects the copies.
        /// </summary>
        public override void Duplicate(double delta = 20)
        {
            PasteFromString(CopyToString(), true, Vector2D.Empty);
        }

        /// <summary>
        /// Returns false as soon as an element's behaviour refuses copying or its parent's
        /// behaviour refuses copying children. An empty selection returns true.
        /// </summary>
        public override bool CanCopy()
        {
            foreach (IDrawingElement element in SelectionService.Selection)
            {
                if (!Container.Resolve<IDesignTimeBehaviour>(element).CanBeCopied())
                    return false;

                if (element.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(element.Parent).CanChildBeCopied())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as CanCopy, applied to deletion of the element and of children of its parent.
        /// </summary>
        public override bool CanDelete()
        {
            foreach (IDrawingElement element in SelectionService.Selection)
            {
                if (!Container.Resolve<IDesignTimeBehaviour>(element).CanBeDeleted())
                    return false;

                if (element.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(element.Parent).CanChildBeDeleted())
                    return false;
            }

            return true;
        }
    }
}
