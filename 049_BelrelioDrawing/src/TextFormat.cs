/*
 * Holds the styling of character ranges as a list of runs, with helpers that reset one attribute
 * on every run and that detect whether any styling is set. Sealing the format seals its run list
 * too, so a sealed format such as the shared Empty cannot be changed through its runs. The Remove
 * helpers reset the attribute on the runs of a clone from GetTypedClone and return that clone.
 */
namespace Belrelio.Drawing
{
    using Belrelio.Serialization;

    [StoredClass("TextFormat")]
    public sealed class TextFormat : Sealable
    {
        private TextRunCollection runs = new TextRunCollection();

        /// <summary>
        /// Sealed at creation so the one shared instance cannot gain runs.
        /// </summary>
        public static readonly TextFormat Empty = new TextFormat().Seal();

        [StoredProperty]
        public TextRunCollection Runs
        {
            get { return this.runs; }
        }

        protected override void SealInternal()
        {
            base.SealInternal();

            this.runs.Seal();
        }

        public override Sealable Clone()
        {
            var result = new TextFormat();

            // The new format starts with an empty run list of its own, which CloneTo fills from
            // this list.
            this.runs.CloneTo(result.Runs);

            return result;
        }

        /// <summary>
        /// Counts runs only: a format whose runs carry no styling is not empty here, though
        /// HasFormat returns false for it.
        /// </summary>
        public static bool IsEmptyOrNull(TextFormat textFormat)
        {
            return textFormat == null || textFormat.Runs.Count == 0;
        }

        public static TextFormat RemoveFontFamily(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                i.FontFamily = null;
            }

            return result;
        }

        public static TextFormat RemoveFontSize(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                // 0.0 is the value HasFormat treats as no font size.
                i.FontSize = 0.0;
            }

            return result;
        }

        public static TextFormat RemoveBold(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                i.IsBold = null;
            }

            return result;
        }

        public static TextFormat RemoveItalic(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                i.IsItalic = null;
            }

            return result;
        }

        public static TextFormat RemoveUnderline(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                i.IsUnderline = null;
            }

            return result;
        }

        public static TextFormat RemoveStrikeThrough(TextFormat textFormat)
        {
            var result = textFormat.GetTypedClone();

            foreach (var i in result.Runs)
            {
                i.IsStrikeThrough = null;
            }

            return result;
        }

        public static bool HasFormat(TextFormat textFormat)
        {
            if (textFormat == null)
            {
                return false;
            }

            foreach (var i in textFormat.Runs)
            {
                // A run counts as formatted if it has a non-blank family, a non-zero size, or any
                // of the four style flags set to true or false; a blank family with size 0 and all
                // flags null does not.
                if (!string.IsNullOrWhiteSpace(i.FontFamily) || i.FontSize != 0.0 || i.IsBold != null || i.IsItalic != null || i.IsUnderline != null || i.IsStrikeThrough != null)
                {
                    return true;
                }
            }

            return false;
        }

        public static TextFormat OptimizeFormat(TextFormat textFormat)
        {
            // Returns the same instance when it carries styling, else null, e.g. a format with one
            // run whose fields are all unset becomes null.
            return HasFormat(textFormat) ? textFormat : null;
        }
    }
}
