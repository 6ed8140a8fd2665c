/*
 * Editor model for bitmap fills. Choosing this type writes a bitmap fill made from an image
 * embedded in the assembly. LoadImage replaces the image with a file the user picks and keeps the
 * previous placement; ResetTransform restores identity placement. Every change is written through
 * Fill, and so reaches the fill editor service's current source.
 */
using System.IO;
using System.Reflection;

namespace Belrelio.Drawing
{
    public class BitmapFillEditorModel : FillTypeEditorModelOfT<BitmapFill>
    {
        public BitmapFillEditorModel(IContainer container, FillEditorService service) 
            : base(container, service)
        {
        }

        public override void SetFillType()
        {
            // When the source is disabled, choosing the bitmap type leaves the fill unchanged.
            if (Service.Source.IsEnabled)
            {
                using (var stream = new MemoryStream())
                {
                    // The resource stream is copied into memory only to obtain its bytes for the
                    // fill's Image.
                    GetType().GetTypeInfo().Assembly.GetManifestResourceStream("Belrelio.Drawing.Design.Fills.DefaultFill.png").CopyTo(stream);

                    Service.Fill = new BitmapFill
                    {
                        Image = stream.ToArray(),
                    };
                }
            }
        }

        public override Color Color
        {
            // Bitmap fills have no single color: the getter always returns Transparent and the
            // setter discards its value.
            get => Color.Transparent;
            set { }
        }

        [Command]
        public async void LoadImage()
        {
            // The method is async void, so no caller can observe failures; the catch swallows any
            // exception, whether from the dialog or from reading the file, and the fill stays as
            // it was.
            try
            {
                var result = await Container.Resolve<IFileSystemProvider>().ShowOpenDialog("png,jpg,jpeg");

                // A null result means no file was chosen, and nothing changes.
                if (result != null)
                {
                    var progress = Container.Resolve<IProgressDialog>();

                    // The progress dialog is hidden in the finally block, so it closes even when
                    // reading throws.
                    progress.Show("");
                    try
                    {
                        using (var stream = await result.OpenStreamForReadAsync())
                        {
                            // The buffer is sized from the stream's Length. With
                            // throwOnEndOfStream false, a stream that ends early leaves the rest
                            // of the buffer zero instead of throwing.
                            var byteArray = new byte[stream.Length];

                            stream.ReadAtLeast(byteArray, byteArray.Length, throwOnEndOfStream: false);

                            var oldFill = Fill;
                            var newFill = new BitmapFill
                            {
                                Image = byteArray,
                            };

                            // When the current fill is a bitmap fill, its transform carries over
                            // so the new image takes the old position; otherwise the new fill
                            // keeps its own default transform.
                            if (oldFill != null)
                            {
                                newFill.Transform = oldFill.Transform;
                            }

                            Fill = newFill;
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

        /// <summary>
        /// Removes the image: the fill becomes "no fill", as the empty fill type sets it.
        /// </summary>
        [Command]
        public void ClearImage()
        {
            Service.EmptyFillEditor.SetFillType();
        }

        [Command]
        public void ResetTransform()
        {
            if (Fill != null)
            {
                // A typed clone is changed and assigned back, so the change goes through the
                // service like every other fill write.
                var clone = Fill.GetTypedClone();

                clone.Transform = AffineTransform.CreateIdentity();
                Fill = clone;
            }
        }

        public override bool HasColor => false;

        public override string IconGlyph => "m";
    }
}
