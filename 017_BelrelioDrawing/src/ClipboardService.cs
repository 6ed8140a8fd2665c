using Belrelio.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Service for working with clipboard.
    /// </summary>
    public abstract class ClipboardService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClipboardService"/> class.
        /// </summary>
        /// <param name="container">Container to resolve services.</param>
        public ClipboardService(IContainer container)
        {
            Container = container;
        }

        /// <summary>
        /// Gets container for resolving services.
        /// </summary>
        public IContainer Container
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets selection service.
        /// </summary>
        public SelectionService SelectionService
        {
            // Resolved on first use and cached, so the container must be able to supply the
            // service by then. The same lazy pattern applies to the properties below.
            get
            {
                if (selectionService == null)
                    selectionService = Container.Resolve<SelectionService>();
                return selectionService;
            }
        }

        /// <summary>
        /// Gets serialization service.
        /// </summary>
        public SerializationService SerializationService
        {
            get
            {
                if (serializationService == null)
                    serializationService = Container.Resolve<SerializationService>();
                return serializationService;
            }
        }

        /// <summary>
        /// Gets change tracker.
        /// </summary>
        public ChangeTracker ChangeTracker
        {
            get
            {
                if (changeTracker == null)
                    changeTracker = Container.Resolve<ChangeTracker>();
                return changeTracker;
            }
        }

        /// <summary>
        /// Gets clipboard provider.
        /// </summary>
        public IClipboardProvider ClipboardProvider
        {
            get
            {
                return clipboardProvider ?? (clipboardProvider = Container.Resolve<IClipboardProvider>());
            }            
        }

        /// <summary>
        /// Gets current view.
        /// </summary>
        public DrawingViewModel ViewModel
        {
            get
            {
                // Not cached, so it always reflects the view model the view service holds at the
                // moment of the call.
                return Container.Resolve<IViewService>().ViewModel;
            }
        }

        SelectionService selectionService;
        SerializationService serializationService;
        ChangeTracker changeTracker;
        IClipboardProvider clipboardProvider;

        /// <summary>
        /// Delete selected elements.
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Cut selected elements.
        /// </summary>
        public abstract void Cut();

        /// <summary>
        /// Copy selected elements to clipboard.
        /// </summary>
        public abstract void Copy();

        /// <summary>
        /// Paste elements from clipboard.
        /// </summary>
        public abstract void Paste();

        /// <summary>
        /// Paste elements and move it to the same place from where it was copied.
        /// </summary>
        public abstract void PasteInPlace();

        /// <summary>
        /// Paste format from clipboard.
        /// </summary>
        public abstract void PasteFormat();

        /// <summary>
        /// Duplicate selected elements and move it a little bit.
        /// </summary>
        /// <param name="delta">Delta to move duplicated elements.</param>
        public abstract void Duplicate(double delta = 20);

        /// <summary>
        /// Checks if elements can be copied.
        /// </summary>
        /// <returns>True if can copy.</returns>
        public abstract bool CanCopy();

        /// <summary>
        /// Checks if elements can be deleted.
        /// </summary>
        /// <returns>True if can delete.</returns>
        public abstract bool CanDelete();

        /// <summary>
        /// Clipboard data contains an image. Implementation of the IClipboardImageSource
        /// interface to use it with IClipboardProvider.
        /// </summary>
        protected class ClipboardImageSource : IClipboardImageSource
        {
            private byte[] image;

            /// <summary>
            /// Initializes a new instance of the <see cref="ClipboardImageSource"/> class.
            /// </summary>
            /// <param name="image">Image data.</param>
            public ClipboardImageSource(byte[] image)
            {
                this.image = image;
            }

            /// <summary>
            /// Render the content of image to a stream.
            /// </summary>
            /// <param name="stream">Stream to render.</param>
            /// <returns>Result task.</returns>
            public Task RenderToStream(Stream stream)
            {
                // The writer is not disposed here, because disposing it would also close the
                // caller's stream. The write runs synchronously, so an already completed task is
                // returned.
                new BinaryWriter(stream).Write(image);
                return Task.FromResult(0);
            }
        }
    }
}
