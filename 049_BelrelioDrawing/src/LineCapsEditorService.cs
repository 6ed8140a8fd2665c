/*
 * View model that edits the line cap held in the selection property of the current LineCapEditor.
 * Every getter reads that property's value, and every setter writes a new cap object back to it,
 * cloned or freshly built, instead of changing the stored one. A PropertyChanged subscription,
 * moved whenever Editor changes, makes Update re-raise notifications for all derived properties.
 * Symbol members work on SymbolLineCap values, Size and Ratio work on any DrawingLineCap, and
 * InsertImageCap swaps in an ImageLineCap loaded from a PNG file.
 */
using Belrelio.Serialization;
using System;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Pairs a caption with the selection property whose LineCap value the service edits.
    /// </summary>
    public sealed class LineCapEditor
    {
        public LineCapEditor(string caption, SelectionProperty<LineCap> property)
        {
            this.Property = property;
            this.Caption = caption;
        }

        public SelectionProperty<LineCap> Property { get; }

        public string Caption { get; }
    }


    public class LineCapsEditorService : ViewModel
    {
        /// <summary>
        /// Glyph size for the preview caps returned by Symbol, SecondarySymbol and SymbolCaps, and
        /// the Size reported when no DrawingLineCap is present.
        /// </summary>
        private const int CapGlyphSize = 15;

        private LineCapEditor editor;
        /// <summary>
        /// Static cache shared by all instances, built on first access to SymbolCaps.
        /// </summary>
        private static ReadOnlyCollection<SymbolLineCap> symbolCaps;

        public LineCapsEditorService(IContainer container) : base(container) { }

        public LineCapEditor Editor
        {
            get => editor;
            // Detaches from the old property before attaching to the new one, so only the current
            // property's changes reach Update. Assigning the same editor again does nothing.
            set
            {
                if (editor != value)
                {
                    if (editor != null)
                    {
                        editor.Property.PropertyChanged -= Property_PropertyChanged;
                    }

                    editor = value;

                    if (editor != null)
                    {
                        editor.Property.PropertyChanged += Property_PropertyChanged;
                    }

                    Update();
                    RaisePropertyChanged(nameof(Editor));
                }
            }
        }

        /// <summary>
        /// Each listed property is computed from Editor.Property.Value, so all of them are
        /// re-raised whenever that value or the editor changes.
        /// </summary>
        private void Update()
        {
            RaisePropertyChanged(nameof(Symbol));
            RaisePropertyChanged(nameof(SecondarySymbol));
            RaisePropertyChanged(nameof(Size));
            RaisePropertyChanged(nameof(Ratio));
            RaisePropertyChanged(nameof(ContrastFill));
        }

        private void Property_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Update();
        }

        public SymbolLineCap Symbol
        {
            // Returns a new sealed preview cap at glyph size that carries only the current symbol,
            // not the stored cap itself. It falls back to LineCapSymbol.None when there is no
            // editor or the value is not a SymbolLineCap.
            get
            {
                if (Editor != null)
                {
                    SymbolLineCap cap = Editor.Property.Value as SymbolLineCap;

                    if (cap != null)
                    {
                        return new SymbolLineCap(cap.Symbol, false, CapGlyphSize).Seal();
                    }
                }

                return new SymbolLineCap(LineCapSymbol.None, false, CapGlyphSize).Seal();
            }
            set
            {
                // Starts from a copy of the current cap, or a default Arrow1 cap, and assigns a
                // new object so the property sees a new value. With no editor the assignment is
                // dropped.
                if (Editor != null)
                {
                    SymbolLineCap cap = CopyCap();
                    cap.Symbol = value.Symbol;
                    Editor.Property.Value = cap;
                }
            }
        }

        public SymbolLineCap SecondarySymbol
        {
            get
            {
                if (Editor != null)
                {
                    // Same pattern as Symbol, but reads the secondary symbol into the preview
                    // cap's primary Symbol slot.
                    SymbolLineCap cap = Editor.Property.Value as SymbolLineCap;

                    if (cap != null)
                    {
                        return new SymbolLineCap(cap.SecondarySymbol, false, CapGlyphSize).Seal();
                    }
                }

                return new SymbolLineCap(LineCapSymbol.None, false, CapGlyphSize).Seal();
            }
            set
            {
                if (Editor != null)
                {
                    SymbolLineCap cap = CopyCap();
                    // The value's primary Symbol is stored as the cap's SecondarySymbol, matching
                    // the shape the getter returns.
                    cap.SecondarySymbol = value.Symbol;
                    Editor.Property.Value = cap;
                }
            }
        }

        public double Size
        {
            get
            {
                // Any DrawingLineCap carries a size. Without one the getter reports the glyph
                // size, 15.
                if (Editor != null)
                {
                    DrawingLineCap cap = Editor.Property.Value as DrawingLineCap;

                    if (cap != null)
                    {
                        return cap.Size;
                    }
                }

                return CapGlyphSize;
            }
            set
            {
                if (Editor != null)
                {
                    DrawingLineCap cap = Editor.Property.Value as DrawingLineCap;

                    // If the current value is not a DrawingLineCap, the new size is ignored;
                    // otherwise a typed clone gets the size and replaces the value.
                    if (cap != null)
                    {
                        DrawingLineCap newCap = cap.GetTypedClone();
                        newCap.Size = value;
                        Editor.Property.Value = newCap;
                    }
                }
            }
        }

        public double Ratio
        {
            get
            {
                if (Editor != null)
                {
                    DrawingLineCap cap = Editor.Property.Value as DrawingLineCap;

                    if (cap != null)
                    {
                        return cap.Ratio;
                    }
                }

                // Ratio defaults to 1 when there is no editor or no DrawingLineCap.
                return 1;
            }
            set
            {
                if (Editor != null)
                {
                    DrawingLineCap cap = Editor.Property.Value as DrawingLineCap;

                    if (cap != null)
                    {
                        DrawingLineCap newCap = cap.GetTypedClone();
                        newCap.Ratio = value;
                        Editor.Property.Value = newCap;
                    }
                }
            }
        }

        public bool ContrastFill
        {
            get
            {
                if (Editor != null)
                {
                    SymbolLineCap cap = Editor.Property.Value as SymbolLineCap;

                    if (cap != null)
                    {
                        // Only SymbolLineCap values carry ContrastFill; any other value reads as
                        // false.
                        return cap.ContrastFill;
                    }
                }

                return false;
            }
            set
            {
                if (Editor != null)
                {
                    // Setting this on a non-symbol cap replaces it with a new Arrow1 symbol cap
                    // from CopyCap.
                    SymbolLineCap cap = CopyCap();
                    cap.ContrastFill = value;
                    Editor.Property.Value = cap;
                }
            }
        }

        public static ReadOnlyCollection<SymbolLineCap> SymbolCaps
        {
            get
            {
                // Built once: 18 sealed caps at glyph size, None first and then each symbol.
                if (symbolCaps == null)
                {
                    int size = CapGlyphSize;

                    symbolCaps = new ReadOnlyCollection<SymbolLineCap>(new System.Collections.Generic.List<SymbolLineCap>
                    {
                        new SymbolLineCap(LineCapSymbol.None, false, CapGlyphSize).Seal(),
                        new SymbolLineCap(LineCapSymbol.Arrow1, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Arrow2, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Arrow3, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Arrow4, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Arrow5, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.DoubleArrow, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Diamond, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Circle, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Triangle, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Square, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Fork, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Dash, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.DoubleDash, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.TripleDash, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Strikethrough, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.DoubleStrikethrough, false, size).Seal(),
                        new SymbolLineCap(LineCapSymbol.Cross, false, size).Seal(),
                    });
                }

                return symbolCaps;
            }
        }

        /// <summary>
        /// Returns a mutable clone of the current symbol cap, or a new unsealed Arrow1 cap at glyph
        /// size. Callers check Editor for null first, because this reads the field directly.
        /// </summary>
        private SymbolLineCap CopyCap()
        {
            SymbolLineCap cap = editor.Property.Value as SymbolLineCap;

            if (cap != null)
                return cap.GetTypedClone();

            return new SymbolLineCap(LineCapSymbol.Arrow1, false, CapGlyphSize);
        }

        /// <summary>
        /// Async void command: it prompts for a PNG file and replaces the cap with an ImageLineCap
        /// holding the file bytes. Any exception, from the dialog, the read or the assignment, is
        /// swallowed, leaving the value as it was.
        /// </summary>
        [Command]
        public async void InsertImageCap()
        {
            try
            {
                if (Editor != null)
                {
                    IFileSystemProvider fileSystemProvider = Container.Resolve<IFileSystemProvider>();
                    IFile file = await fileSystemProvider.ShowOpenDialog("png");

                    if (file != null)
                    {
                        using (var stream = await file.OpenStreamForReadAsync())
                        {
                            // The buffer is sized from the stream length. ReadExactly throws if
                            // the stream ends before the buffer is filled, and that exception is
                            // caught below.
                            byte[] data = new byte[stream.Length];
                            stream.ReadExactly(data);

                            // Size and Ratio are read through the getters before the value is
                            // replaced, so a non-DrawingLineCap value carries over as 15 and 1.
                            Editor.Property.Value = new ImageLineCap
                            {
                                Size = Size,
                                Ratio = Ratio,
                                Image = data,
                            };
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
