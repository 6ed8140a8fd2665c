/*
 * Holds a diagram's pages and its theme, and keeps each page's styles provider set to the current
 * theme. Pages added to the collection are attached to Theme through the CollectionChanged
 * handler. Setting Theme fires a change handler registered on its property key, which re-attaches
 * every existing page to the new theme.
 */
using System;
using System.Collections.Specialized;

using Belrelio;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.Document")]
	public class Document : Automated
	{
		private PageCollection pages;

		public Document()
		{
			pages = new PageCollection(this);
			// Subscribing in the constructor means every page added to this collection, from the
			// start, goes through the handler below.
			pages.CollectionChanged += new NotifyCollectionChangedEventHandler(pages_CollectionChanged);
		}

		private void pages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only the Add action is handled. Other collection changes do not call
			// AttachStylesProvider.
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach(Page page in e.NewItems)
					{
						// The page gets whatever Theme is set at the moment it is added. A later
						// theme change reaches it through OnThemeChanged.
						page.AttachStylesProvider(Theme);
					}
					break;
			}
		}
		#region Properties
		#region Pages

		[StoredProperty]
		public PageCollection Pages
		{
			get { return pages; }
		}
		#endregion // Pages

        #region DocumentType
        public static readonly AutomatedPropertyKey DocumentTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the diagram type of document.
        /// </summary>
        [AutomatedProperty(IsOwned = true)]
        public DocumentType DocumentType
        {
            get
            {
                return (DocumentType)GetValue(DocumentTypePropertyKey);
            }
            set
            {
                SetValue(DocumentTypePropertyKey, value);
            }
        }
        #endregion // DocumentType

        #region Theme

        /// <summary>
        /// Passing ThemeChanged to the key makes every SetValue on it invoke that handler.
        /// </summary>
        public static readonly AutomatedPropertyKey ThemePropertyKey =
            new AutomatedPropertyKey(new AutomatedPropertyChangedHandler(ThemeChanged));

        /// <summary>
        /// Gets or sets the theme of document.
        /// </summary>
        [AutomatedProperty(IsOwned = true)]
        public DocumentTheme Theme
        {
            get
            {
                return (DocumentTheme)GetValue(ThemePropertyKey);
            }
            set
            {
                SetValue(ThemePropertyKey, value);
            }
        }

        /// <summary>
        /// Static callback from the property system. It casts sender back to Document and pairs the
        /// old value with Theme read back after the change.
        /// </summary>
        private static void ThemeChanged(Object sender, string propertyName, Object oldValue)
        {
            (sender as Document).OnThemeChanged(oldValue as DocumentTheme, (sender as Document).Theme);
        }

        private void OnThemeChanged(DocumentTheme oldTheme, DocumentTheme newTheme)
        {
            // Every page present now is re-attached, so a theme switch reaches pages added before
            // it.
            foreach (Page page in this.Pages)
            {
                page.AttachStylesProvider(newTheme);
            }
        }
        #endregion // Theme

        #endregion // Properties
    }
}
