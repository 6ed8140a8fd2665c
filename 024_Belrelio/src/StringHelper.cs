/*
 * Static string utilities: a null-or-whitespace check that forwards to string.IsNullOrWhiteSpace,
 * and a splitter that inserts spaces into identifiers for display.
 */
namespace Belrelio
{
    public class StringHelper
    {
        public static bool IsNullOrWhiteSpace(string theString)
        {
            return string.IsNullOrWhiteSpace(theString);
        }

        /// <summary>
        /// Splits an identifier into words for display: "StrokeWidth" gives "Stroke Width" and
        /// "OffsetX" gives "Offset X".
        /// </summary>
        public static string AddSpacesToId(string id)
        {
            if (string.IsNullOrEmpty(id))
                return id;
            var result = new System.Text.StringBuilder(id.Length + 4);
            result.Append(id[0]);
            for (int i = 1; i < id.Length; i++)
            {
                char c = id[i];
                // A space goes before an upper-case letter that follows a lower-case letter or
                // digit, or that ends a run of capitals and starts a word, so "XMLFile" gives "XML
                // File".
                if (char.IsUpper(c) && (char.IsLower(id[i - 1]) || char.IsDigit(id[i - 1])
                    || (char.IsUpper(id[i - 1]) && i + 1 < id.Length && char.IsLower(id[i + 1]))))
                    result.Append(' ');
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
