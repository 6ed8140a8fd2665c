/*
 * Defines the "Images" toolbox group. An abstract base fixes the group caption, group name,
 * localization section and priority 6000. It also turns each display name into a picture item.
 * Each subclass supplies a category name and caption and a folder path through GetPath. Its
 * CreateElements then passes a list of display names to AddImageItems. Every name becomes a
 * CustomPictureBlock item whose image path is the folder, a slash, and the name with its spaces
 * removed.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Icons {
	public abstract class IconsToolboxBuilderBase : ToolboxBuilderBase {
		/// <summary>
		/// Returns the folder segment put before each image name. It need not match the category
		/// name: the "General" category uses "Icons".
		/// </summary>
		protected abstract string GetPath();

		protected override string GetGroupCaption()
		{
			return this.LocalizeGroup("Images", "Images");
		}

		protected override string GetGroupName()
		{
			return "Images";
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.Icons";
		}

		/// <summary>
		/// Subclasses inherit 6000 unless they override it, as SiteMapToolboxBuilderBase does with
		/// 6200.
		/// </summary>
		public override int Priority {
			get {
				return 6000;
			}
		}

		/// <summary>
		/// Only spaces are stripped, and the stripped name serves as both the localization key and
		/// the last path segment. For example, "Business Cards" in the Business builder gives the
		/// key "BusinessCards", the fallback caption "Business Cards" and the path
		/// "Business/BusinessCards". "Warning 1" keeps its digit and becomes "Warning1". A null
		/// name throws on Replace.
		/// </summary>
		protected void AddImageItem(string name) {
			var resName = name.Replace(" ", "");
			AddItem(Localize(resName, name), 
				CustomPictureBlock.CreateWithStandardPorts(), this.GetPath() + "/" + resName);
		}

		/// <summary>
		/// Items are added in the order the names are passed.
		/// </summary>
		protected void AddImageItems(params string[] names) {
			foreach (var name in names) {
				AddImageItem(name);
			}
		}
	}

	public class BusinessIconsToolboxBuilder : IconsToolboxBuilderBase {
		protected override string GetCategoryCaption()
		{
			return Localize("BusinessAndOffice", "Business and office");
		}

		protected override string GetCategoryName()
		{
			return "Business";
		}

		protected override string GetPath() {
			return "Business";
		}

		protected override void CreateElements() {
			AddImageItems("Bag", "Bank", "Beads", "Business Cards", "Clip", "Compasses", "Credit Card", "Document", "Gold", 
				"Master Card", "Money", "Money Bag", "Notepad", "Pin", "Quill", "Roll", "Safe", 
				"Save Box", "Scales", "Shopping Cart", "Stamp", "Visa");
		}
	}

	public class TechIconsToolboxBuilder : IconsToolboxBuilderBase {
		protected override string GetCategoryCaption()
		{
			return Localize("TechAndTools", "Tech and tools");
		}

		protected override string GetCategoryName()
		{
			return "Tech";
		}

		protected override string GetPath() {
			return "Tech";
		}

		protected override void CreateElements() {
			AddImageItems("Battery", "CD", "Clock", "Compass", "Hammer", "Handset", "Headphones", 
				"Joystick", "Keyboard", "Flashlight", "Mouse", "Phone", 
				"Printer", "Scanner", "Sound", "Wakeup Clock");
		}
	}

	public class GeneralIconsToolboxBuilder : IconsToolboxBuilderBase {
		protected override string GetCategoryCaption()
		{
			return Localize("General");
		}

		protected override string GetCategoryName()
		{
			return "General";
		}

		/// <summary>
		/// The folder is "Icons" while the category name is "General", so these images resolve
		/// under a different segment from the category.
		/// </summary>
		protected override string GetPath() {
			return "Icons";
		}

		protected override void CreateElements() {
			AddImageItems("Anchor", "Bobbin", "Bomb", "Bulb", "Calendar", "Dice", "Dominoes", 
				"Double Note", "Film", "Frame", "Gift", "Globe", "Globe Blue",
				"Home", "Lego", "Man", "Note", "Protection", "Sandglass", "Sos",
				"Tank", "Tools", "Traffic", "Empty Trash", "Full Trash",
				"Umbrella", "Violin Clef", "Woman");
		}
	}

	public class SymbolsIconsToolboxBuilder : IconsToolboxBuilderBase {
		protected override string GetCategoryCaption()
		{
			return Localize("Symbols");
		}

		protected override string GetCategoryName()
		{
			return "Symbols";
		}

		protected override string GetPath() {
			return "Symbols";
		}

		protected override void CreateElements() {
			AddImageItems("Red Flag", "Blue Flag", "Green Flag", "Yellow Flag", "Red Puzzle", "Blue Puzzle", "Green Puzzle",
				"Bookmark", "Danger", "Deny", "Lightning", "Warning 1", "Warning 2");
		}
	}
}
