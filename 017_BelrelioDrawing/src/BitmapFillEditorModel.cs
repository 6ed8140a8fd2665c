/*
 * Provides the editor model for image fills. Choosing the type installs an embedded default
 * picture, the LoadImage command replaces the image with a file the user picks, and ResetTransform
 * clears the placement transform. Each change builds or clones a BitmapFill and assigns it, so the
 * current fill object is not edited in place. Image fills have no single color, so the color
 * members report none and ignore writes.
 */
namespace Belrelio.Drawing
{
    using System.IO;
    using System.Reflection;
    using Belrelio;

    public class BitmapFillEditorModel : FillTypeEditorModelOfT<BitmapFill>
    {
        public BitmapFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
        }

        public override void SetFillType()
        {
            if (this.Service.Source.IsEnabled)
            {
                using (var stream = new MemoryStream())
                {
                    // Copies the embedded default picture into memory and assigns it straight to
                    // the service's fill. This happens only while the source is enabled.
                    this.GetType().GetTypeInfo().Assembly.GetManifestResourceStream("Belrelio.Drawing.Design.Fills.DefaultFill.png").CopyTo(stream);
                    this.Service.Fill = new BitmapFill { Image = stream.ToArray() };
                }
            }
        }

        /// <summary>
        /// Always returns Transparent, and assigned values are discarded.
        /// </summary>
        public override Color Color
        {
            get
            {
                return Color.Transparent;
            }

            set
            {
            }
        }

        [CommandAttribute]
        public async void LoadImage()
        {
            // Any exception from resolving services, showing the dialog or reading the file is
            // caught and dropped, and the command just ends.
            try
            {
                var fileService = this.Container.Resolve<IFileSystemProvider>();
                var file = await fileService.ShowOpenDialog("png,jpg,jpeg");

                if (file != null)
                {
                    var progress = this.Container.Resolve<IProgressDialog>();
                    progress.Show(string.Empty);
                    try
                    {
                        using (var stream = await file.OpenStreamForReadAsync())
                        {
                            // Read may return fewer bytes than asked. The loop therefore advances
                            // offset until the buffer, sized from the stream length, is full or
                            // Read returns 0.
                            var data = new byte[stream.Length];
                            var offset = 0;
                            int read;
                            while (offset < data.Length && (read = stream.Read(data, offset, data.Length - offset)) > 0)
                            {
                                offset += read;
                            }

                            var oldFill = this.Fill;
                            var newFill = new BitmapFill
                                              {
                                                  Image = data
                                              };
                            // Copies the old fill's transform so the new picture keeps its
                            // placement.
                            if (oldFill != null)
                            {
                                newFill.Transform = oldFill.Transform;
                            }

                            this.Fill = newFill;
                        }
                    }
                    finally
                    {
                        progress.Hide();
                    }
                }
            }
            catch
            {
            }
        }

        [CommandAttribute]
        public void ResetTransform()
        {
            // Sets an identity transform on a clone. With no fill, the command does nothing.
            if (this.Fill != null)
            {
                var fill = this.Fill.GetTypedClone();
                fill.Transform = AffineTransform.CreateIdentity();
                this.Fill = fill;
            }
        }

        public override bool HasColor
        {
            get
            {
                return false;
            }
        }

        public override string IconGlyph
        {
            get
            {
                return "m";
            }
        }
    }
}
