using System;
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Base of the animation export filters: the source document and scene, the watermark choice,
    /// and the export to a file, a stream or, for frame sequences, a folder.
    /// </summary>
    public abstract class ExportFilterBase : Observable
    {
        private bool insertWatermark;

        public abstract string FileExtension { get; }

        public abstract string DisplayName { get; }

        /// <summary>
        /// File unless the filter writes a folder of files.
        /// </summary>
        public virtual ExportDestinationType DestinationType
        {
            get { return ExportDestinationType.File; }
        }

        public IContainer Container { get; private set; }

        public Document Document { get; private set; }

        public Scene Scene { get; private set; }

        public bool InsertWatermark
        {
            get { return insertWatermark; }
            set { SetProperty(ref insertWatermark, value); }
        }

        public virtual void SetSource(IContainer container, Document document, Scene scene)
        {
            Container = container;
            Document = document;
            Scene = scene;
        }

        /// <summary>
        /// Carries the settings the user made on another filter over to this one.
        /// </summary>
        public virtual void CopyParametersFrom(ExportFilterBase filter)
        {
            InsertWatermark = filter.InsertWatermark;
        }

        public abstract Task Export(IFile file);

        public abstract Task Export(Stream stream);

        public virtual Task Export(IFolder folder)
        {
            throw new NotSupportedException();
        }
    }
}
