/*
 * Holds an owned collection of styles and answers lookups by style name, falling back to an
 * overridable default style. Adding to or removing from the styles collection raises the theme's
 * Changed event through the CollectionChanged handler wired in the constructor.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Belrelio.Dispatch;
using Belrelio.Serialization;

namespace Belrelio
{
	public class AutomatedTheme<T> : Automated, IStyleProvider where T: AutomatedStyleBase
	{
		OwnedAutomatedCollection<T> styles;
		public AutomatedTheme()
		{
			styles = new OwnedAutomatedCollection<T>(this);
			styles.CollectionChanged += styles_CollectionChanged;
		}

		void styles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RaiseChanged();
		}
		
		/// <summary>
		/// A linear search returns the first style whose Name matches; when none does,
		/// GetDefaultStyle decides the result, which is null unless a subclass overrides it.
		/// </summary>
		public AutomatedStyleBase GetStyle(string styleName)
		{
			foreach (var style in Styles)
				if (styleName == style.Name)
					return style;

			return GetDefaultStyle();
		}
		
		protected virtual AutomatedStyleBase GetDefaultStyle()
		{
			return null;
		}
		
		/// <summary>
		/// Unlike GetStyle, this ignores the default style.
		/// </summary>
		public bool ContainsStyle(string styleName)
		{
			return Styles.Any(style => styleName == style.Name);
		}
		
		[StoredProperty]
		public OwnedAutomatedCollection<T> Styles { get { return styles; } }
		
		public event EventHandler Changed;

		protected void RaiseChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
