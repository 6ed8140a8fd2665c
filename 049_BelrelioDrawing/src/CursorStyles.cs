/*
 * Exposes named cursor styles taken from one XAML resource dictionary. Each property looks up its
 * own key in a dictionary that is loaded on first access and then kept in a static field, so later
 * lookups reuse that same dictionary instead of reloading the file.
 */
namespace Belrelio.Drawing
{
    using System.Windows;

    /// <summary>
    /// Shared cursor styles.
    /// </summary>
    public static class CursorStyles
    {
        private static ResourceDictionary dictionary;

        /// <summary>Gets select style.</summary>
        public static Style Select
        {
            // The as cast yields null rather than throwing when the entry is not a Style, so
            // callers must handle a null style.
            get { return Dictionary["Select"] as Style; }
        }

        /// <summary>Gets pan style.</summary>
        public static Style Pan
        {
            get { return Dictionary["Pan"] as Style; }
        }

        /// <summary>Gets zoom style.</summary>
        public static Style Zoom
        {
            get { return Dictionary["Zoom"] as Style; }
        }

        /// <summary>Gets move style.</summary>
        public static Style Move
        {
            get { return Dictionary["Move"] as Style; }
        }

        /// <summary>Gets resize style.</summary>
        public static Style Resize
        {
            get { return Dictionary["Resize"] as Style; }
        }

        /// <summary>Gets draw new style.</summary>
        public static Style DrawNew
        {
            get { return Dictionary["DrawNew"] as Style; }
        }

        /// <summary>Gets rotate style.</summary>
        public static Style Rotate
        {
            get { return Dictionary["Rotate"] as Style; }
        }

        /// <summary>Gets connect style.</summary>
        public static Style Connect
        {
            get { return Dictionary["Connect"] as Style; }
        }

        /// <summary>Gets hand style.</summary>
        public static Style Hand
        {
            get { return Dictionary["Hand"] as Style; }
        }

        /// <summary>Gets edit curve style.</summary>
        public static Style EditCurve
        {
            get { return Dictionary["EditCurve"] as Style; }
        }

        private static ResourceDictionary Dictionary
        {
            get
            {
                // The file is read only on the first style request; every later call returns the
                // cached dictionary.
                if (dictionary == null)
                {
                    dictionary = ResourceHelper.GetResourceDictionary("Styles/CursorStyles.xaml");
                }

                return dictionary;
            }
        }
    }
}
