namespace Belrelio
{
    public class StringHelper
    {
        /// <summary>
        /// Returns true for null, empty or whitespace-only text.
        /// </summary>
        public static bool IsNullOrWhiteSpace(string theString)
        {
            return string.IsNullOrWhiteSpace(theString);
        }
    }
}
