/*
 * Exposes the line cap in an editor's property as bindable Symbol, SecondarySymbol, Size, Ratio
 * and ContrastFill values, plus a shared list of preset symbol caps. Each getter reads the current
 * value and falls back to defaults when there is no editor or the value is another cap type. Each
 * setter writes a new cap object into Editor.Property.Value instead of changing the existing one.
 * A PropertyChanged subscription on the editor's property re-raises change notifications for all
 * five values. InsertImageCap swaps the cap for an ImageLineCap built from a chosen PNG file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using Belrelio;

namespace Belrelio.Drawing
{
    public class LineCapsEditorService : ViewModel
    {
        private LineCapEditor editor;

        public LineCapsEditorService(IContainer container)
            : base(container)
        {

        }
        
        /// <summary>
        /// Moves the PropertyChanged handler from the old editor's property to the new one, so only
        /// the current editor is observed. Assigning the same instance does nothing, and assigning
        /// null just detaches.
        /// </summary>
        public LineCapEditor Editor
        {
            get => this.editor;
            set
            {
                if (!ReferenceEquals(this.editor, value))
                {
                    if (this.editor != null)
                        this.editor.Property.PropertyChanged -= this.Property_PropertyChanged;

                    this.editor = value;

                    if (this.editor != null)
                        this.editor.Property.PropertyChanged += this.Property_PropertyChanged;

                    this.Update();
                    this.RaisePropertyChanged(nameof(this.Editor));
                }
            }
        }

        /// <summary>
        /// Raises change notifications for all five values at once, since any change to the
        /// underlying cap can affect each of them.
        /// </summary>
        private void Update()
        {
            this.RaisePropertyChanged(nameof(this.Symbol));
            this.RaisePropertyChanged(nameof(this.SecondarySymbol));
            this.RaisePropertyChanged(nameof(this.Size));
            this.RaisePropertyChanged(nameof(this.Ratio));
            this.RaisePropertyChanged(nameof(this.ContrastFill));
        }

        private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Update();
        }

        /// <summary>
        /// The getter returns a new sealed cap of size 15 that carries only the symbol, not the
        /// current size or fill. Tee is returned when there is no editor or the value is not a
        /// SymbolLineCap.
        /// </summary>
        public SymbolLineCap Symbol
        {
            get
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is SymbolLineCap cap)
                        return new SymbolLineCap(cap.Symbol, false, 15).Seal();
                }
                return new SymbolLineCap(LineCapSymbol.Tee, false, 15).Seal();
            }
            // CopyCap keeps the other settings of a symbol cap. Any other value, such as an image
            // cap, is replaced by a ClosedArrow cap of size 15 before the symbol is set. Without
            // an editor the assignment is ignored.
            set
            {
                if (this.Editor != null)
                {
                     var cap = this.CopyCap();
                    cap.Symbol = value.Symbol;
                    this.Editor.Property.Value = cap;
                }
            }
        }

        /// <summary>
        /// Works like Symbol, but the getter puts the cap's SecondarySymbol into the Symbol slot of
        /// the returned cap, in the same shape as the SymbolCaps entries.
        /// </summary>
        public SymbolLineCap SecondarySymbol
        {
            get
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is SymbolLineCap cap)
                        return new SymbolLineCap(cap.SecondarySymbol, false, 15).Seal();
                }
                return new SymbolLineCap(LineCapSymbol.Tee, false, 15).Seal();
            }
            set
            {
                if (this.Editor != null)
                {
                    var cap = this.CopyCap();
                    // Only the Symbol of the assigned cap is read, and it becomes the secondary
                    // symbol.
                    cap.SecondarySymbol = value.Symbol;
                    this.Editor.Property.Value = cap;
                }
            }
        }

        /// <summary>
        /// Size and Ratio work for any DrawingLineCap, image caps included, with defaults 15 and 1.
        /// Their setters do nothing when the value is not a DrawingLineCap.
        /// </summary>
        public double Size
        {
            get
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is DrawingLineCap cap)
                        return cap.Size;
                }
                return 15;
            }
            set
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is DrawingLineCap cap)
                    {
                        // The clone is changed and then assigned, so the property receives a new
                        // object rather than an edited one.
                        var newCap = cap.GetTypedClone();
                        newCap.Size = value;
                        this.Editor.Property.Value = newCap;
                    }
                }
            }
        }

        public double Ratio
        {
            get
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is DrawingLineCap cap)
                        return cap.Ratio;
                }
                return 1;
            }
            set
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is DrawingLineCap cap)
                    {
                        var newCap = cap.GetTypedClone();
                        newCap.Ratio = value;
                        this.Editor.Property.Value = newCap;
                    }
                }
            }
        }

        /// <summary>
        /// Reads false for non-symbol caps or when there is no editor. Setting it turns a
        /// non-symbol cap into a symbol cap through CopyCap, as Symbol does.
        /// </summary>
        public bool ContrastFill
        {
            get
            {
                if (this.Editor != null)
                {
                    if (this.Editor.Property.Value is SymbolLineCap cap)
                        return cap.ContrastFill;
                }
                return false;
            }
            set
            {
                if (this.Editor != null)
                {
                    var cap = this.CopyCap();
                    cap.ContrastFill = value;
                    this.Editor.Property.Value = cap;
                }
            }
        }

        /// <summary>
        /// Built on first read and then shared by every instance. It holds 18 sealed caps of size
        /// 15, one for each symbol listed.
        /// </summary>
        private static ReadOnlyCollection<SymbolLineCap> symbolCaps;
        public static ReadOnlyCollection<SymbolLineCap> SymbolCaps
        {
            get
            {
                if (symbolCaps == null)
                {
                    var size = 15;
                    var list = new List<SymbolLineCap>();
                    list.Add(new SymbolLineCap(LineCapSymbol.Tee, false, 15).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ClosedArrow, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.Arrow, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ClosedDot, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.Dot, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ProjectIn, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ProjectOut, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleClosedArrow, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleArrow, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleClosedDot, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleDot, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleProjectIn, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleProjectOut, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ClosedPentagon, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.Pentagon, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.ClosedStar, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.Star, false, size).Seal());
                    list.Add(new SymbolLineCap(LineCapSymbol.DoubleTee, false, size).Seal());
                    symbolCaps = new ReadOnlyCollection<SymbolLineCap>(list);
                }
                return symbolCaps;
            }
        }

        /// <summary>
        /// Expects a non-null editor, which every caller checks first. The fallback cap is not
        /// sealed, and callers go on to set its fields.
        /// </summary>
        private SymbolLineCap CopyCap()
        {
            if (this.editor.Property.Value is SymbolLineCap cap)
                return cap.GetTypedClone();
            return new SymbolLineCap(LineCapSymbol.ClosedArrow, false, 15);
        }

        /// <summary>
        /// Does nothing without an editor or when the dialog returns no file. The new ImageLineCap
        /// takes the current Size and Ratio, which read as 15 and 1 when the old value was not a
        /// DrawingLineCap.
        /// </summary>
        [Command]
        public async void InsertImageCap()
        {
            // Any exception from the dialog, the file or the read is caught and discarded, because
            // an async void method has no task for a caller to await.
            try
            {
                if (this.Editor != null)
                {
                    var fsService = this.Container.Resolve<IFileSystemProvider>();
                    var file = await fsService.ShowOpenDialog("png");
                    if (file != null)
                    {
                        using (var stream = await file.OpenStreamForReadAsync())
                        {
                            var data = new byte[stream.Length];
                            var offset = 0;
                            // Read may return fewer bytes than requested, so the loop continues
                            // until the buffer is full. A zero read stops it early and leaves the
                            // remaining bytes as zero.
                            while (offset < data.Length)
                            {
                                var read = stream.Read(data, offset, data.Length - offset);
                                if (read <= 0)
                                    break;
                                offset += read;
                            }

                            this.Editor.Property.Value = new ImageLineCap()
                            {
                                Size = this.Size,
                                Ratio = this.Ratio,
                                Image = data
                            };
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
