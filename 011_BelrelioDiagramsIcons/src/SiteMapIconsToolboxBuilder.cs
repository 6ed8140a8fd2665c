/*
 * Defines a separate "SiteMap" toolbox group. It reuses the image-item mechanism of
 * IconsToolboxBuilderBase but overrides the group caption and name, the localization section, and
 * the priority, which is 6200. SiteMapSymbolsToolboxBuilder fills its "Symbols" category from
 * images under the "SiteMap" folder.
 */
using System;

namespace Belrelio.Diagrams.Icons
{
	/// <summary>
	/// It stays abstract because GetPath, the category name and caption, and CreateElements are
	/// left to subclasses.
	/// </summary>
	public abstract class SiteMapToolboxBuilderBase : IconsToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return LocalizeGroup("SiteMap", "Site map");
		}

		protected override string GetGroupName()
		{
			return "SiteMap";
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.SiteMap";
		}

		public override int Priority
		{
			get
			{
				return 6200;
			}
		}
	}

	public class SiteMapSymbolsToolboxBuilder : SiteMapToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Symbols");
		}

		protected override string GetCategoryName()
		{
			// This is the same category name that SymbolsIconsToolboxBuilder uses, but it sits
			// under the "SiteMap" group rather than "Images".
			return "Symbols";
		}

		protected override string GetPath()
		{
			return "SiteMap";
		}

		protected override void CreateElements()
		{
			// Names that already lack spaces, such as "HtmlPage" or "DatabaseSearch", pass through
			// unchanged. "Web Search" becomes "SiteMap/WebSearch".
			this.AddImageItems("Home", "Hyperlink", "Bookmark", "Calendar", "Favorite", "Gift", "Help",
				"Login", "Tools", "Video", "Web Search", "User", "User Login", "User Options", "Red Book", "Table",
				"User Search", "User Settings", "Web Settings", "Wizard", "Question", "Roll", "Search", "Settings",
				"Blue Book", "Green Book", "Magenta Book", "Yellow Book", "Help Book Blue", "Help Book Green",
				"Closed Book", "Card", "Card Index", "Check Page", "Contacts", "Folder Search", "Archive",
				"Database", "DatabaseSearch", "Diagram", "Diagram Page", "Document", "Document Editor", "Document Search",
				"Document Settings", "Document Tools", "Download", "Form", "HtmlPage",
				"BitmapFile", "ImageFile", "Letter", "Excel Document", "Media File",
				"Music File", "Music Folder", "Opened Letter", "Options Folder", "Options Form", "Options Page",
				"Order Page", "Page", "Page Editor", "Page Search", "Page Tools", "PDF Document",
				"Picture", "Picture Folder", "Picture Search", "Protected Database", "Protected Document",
				"Protected Download", "Protected Folder", "Protected Form", "Protected Network",
				"Protected Page", "Protected Picture", "Protected Report", "Record", "Report",
				"Report Options", "Report Search", "Survey Form", "Text File",
				"User Page", "Video File", "Word Document", "XPS Document");
		}
	}
}
