#pragma warning disable 1591

namespace FloorPlans
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::Belrelio.Diagrams.UI.Resource.Attribute.Action = global::FloorPlans.Resource.Attribute.Action;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Action1 = global::FloorPlans.Resource.Attribute.Action1;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Action2 = global::FloorPlans.Resource.Attribute.Action2;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Action3 = global::FloorPlans.Resource.Attribute.Action3;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Bind = global::FloorPlans.Resource.Attribute.Bind;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Bind1 = global::FloorPlans.Resource.Attribute.Bind1;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Bind2 = global::FloorPlans.Resource.Attribute.Bind2;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Bind3 = global::FloorPlans.Resource.Attribute.Bind3;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Bind4 = global::FloorPlans.Resource.Attribute.Bind4;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Checkable = global::FloorPlans.Resource.Attribute.Checkable;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Checked = global::FloorPlans.Resource.Attribute.Checked;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Click = global::FloorPlans.Resource.Attribute.Click;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Command = global::FloorPlans.Resource.Attribute.Command;
			global::Belrelio.Diagrams.UI.Resource.Attribute.CustomView = global::FloorPlans.Resource.Attribute.CustomView;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Enabled = global::FloorPlans.Resource.Attribute.Enabled;
			global::Belrelio.Diagrams.UI.Resource.Attribute.ImageName = global::FloorPlans.Resource.Attribute.ImageName;
			global::Belrelio.Diagrams.UI.Resource.Attribute.TabInit = global::FloorPlans.Resource.Attribute.TabInit;
			global::Belrelio.Diagrams.UI.Resource.Attribute.TabPage = global::FloorPlans.Resource.Attribute.TabPage;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Value = global::FloorPlans.Resource.Attribute.Value;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Value1 = global::FloorPlans.Resource.Attribute.Value1;
			global::Belrelio.Diagrams.UI.Resource.Attribute.Value2 = global::FloorPlans.Resource.Attribute.Value2;
			global::Belrelio.Diagrams.UI.Resource.Attribute.font = global::FloorPlans.Resource.Attribute.font;
			global::Belrelio.Diagrams.UI.Resource.Attribute.radio = global::FloorPlans.Resource.Attribute.radio;
			global::Belrelio.Drawing.Resource.Color.BackgroundColor = global::FloorPlans.Resource.Color.BackgroundColor;
			global::Belrelio.Drawing.Resource.Color.BackgroundColorLight = global::FloorPlans.Resource.Color.BackgroundColorLight;
			global::Belrelio.Drawing.Resource.Color.SplashBackgroundColor = global::FloorPlans.Resource.Color.SplashBackgroundColor;
			global::Belrelio.Core.Resource.Color.BackgroundColor = global::FloorPlans.Resource.Color.BackgroundColor;
			global::Belrelio.Core.Resource.Color.BackgroundColorLight = global::FloorPlans.Resource.Color.BackgroundColorLight;
			global::Belrelio.Core.Resource.Color.SplashBackgroundColor = global::FloorPlans.Resource.Color.SplashBackgroundColor;
			global::Belrelio.Diagrams.UI.Resource.Color.AppBackgroundColor = global::FloorPlans.Resource.Color.AppBackgroundColor;
			global::Belrelio.Diagrams.UI.Resource.Color.BackgroundColor = global::FloorPlans.Resource.Color.BackgroundColor;
			global::Belrelio.Diagrams.UI.Resource.Color.BackgroundColorLight = global::FloorPlans.Resource.Color.BackgroundColorLight;
			global::Belrelio.Diagrams.UI.Resource.Color.SplashBackgroundColor = global::FloorPlans.Resource.Color.SplashBackgroundColor;
			global::Belrelio.Diagrams.UI.Resource.Color.actionBarBackground = global::FloorPlans.Resource.Color.actionBarBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.actionBarHighlight = global::FloorPlans.Resource.Color.actionBarHighlight;
			global::Belrelio.Diagrams.UI.Resource.Color.actionModeBackground = global::FloorPlans.Resource.Color.actionModeBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.actionModeHighlight = global::FloorPlans.Resource.Color.actionModeHighlight;
			global::Belrelio.Diagrams.UI.Resource.Color.album_list_cover_image_frame = global::FloorPlans.Resource.Color.album_list_cover_image_frame;
			global::Belrelio.Diagrams.UI.Resource.Color.barDark = global::FloorPlans.Resource.Color.barDark;
			global::Belrelio.Diagrams.UI.Resource.Color.barDarkBorder = global::FloorPlans.Resource.Color.barDarkBorder;
			global::Belrelio.Diagrams.UI.Resource.Color.barLight = global::FloorPlans.Resource.Color.barLight;
			global::Belrelio.Diagrams.UI.Resource.Color.barLightBorder = global::FloorPlans.Resource.Color.barLightBorder;
			global::Belrelio.Diagrams.UI.Resource.Color.blackBackground = global::FloorPlans.Resource.Color.blackBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.blue = global::FloorPlans.Resource.Color.blue;
			global::Belrelio.Diagrams.UI.Resource.Color.blueBackground = global::FloorPlans.Resource.Color.blueBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.buttonHighlight = global::FloorPlans.Resource.Color.buttonHighlight;
			global::Belrelio.Diagrams.UI.Resource.Color.darkBlueText = global::FloorPlans.Resource.Color.darkBlueText;
			global::Belrelio.Diagrams.UI.Resource.Color.darkButtonText = global::FloorPlans.Resource.Color.darkButtonText;
			global::Belrelio.Diagrams.UI.Resource.Color.darkGrayText = global::FloorPlans.Resource.Color.darkGrayText;
			global::Belrelio.Diagrams.UI.Resource.Color.dialogBoxTitleBackground = global::FloorPlans.Resource.Color.dialogBoxTitleBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.errorText = global::FloorPlans.Resource.Color.errorText;
			global::Belrelio.Diagrams.UI.Resource.Color.feature_popover_bg = global::FloorPlans.Resource.Color.feature_popover_bg;
			global::Belrelio.Diagrams.UI.Resource.Color.feature_popover_border = global::FloorPlans.Resource.Color.feature_popover_border;
			global::Belrelio.Diagrams.UI.Resource.Color.fileListMediumGrayText = global::FloorPlans.Resource.Color.fileListMediumGrayText;
			global::Belrelio.Diagrams.UI.Resource.Color.filelistBackground = global::FloorPlans.Resource.Color.filelistBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.filelistItemFocused = global::FloorPlans.Resource.Color.filelistItemFocused;
			global::Belrelio.Diagrams.UI.Resource.Color.filelistItemPressed = global::FloorPlans.Resource.Color.filelistItemPressed;
			global::Belrelio.Diagrams.UI.Resource.Color.folderTitleBackground = global::FloorPlans.Resource.Color.folderTitleBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.folderTitleBackgroundBorder = global::FloorPlans.Resource.Color.folderTitleBackgroundBorder;
			global::Belrelio.Diagrams.UI.Resource.Color.galleryChromeBackground = global::FloorPlans.Resource.Color.galleryChromeBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.galleryChromeTransparencyBackgroundDark = global::FloorPlans.Resource.Color.galleryChromeTransparencyBackgroundDark;
			global::Belrelio.Diagrams.UI.Resource.Color.galleryChromeTransparencyBackgroundLight = global::FloorPlans.Resource.Color.galleryChromeTransparencyBackgroundLight;
			global::Belrelio.Diagrams.UI.Resource.Color.galleryItemSelectedOverlay = global::FloorPlans.Resource.Color.galleryItemSelectedOverlay;
			global::Belrelio.Diagrams.UI.Resource.Color.grayBlueishText = global::FloorPlans.Resource.Color.grayBlueishText;
			global::Belrelio.Diagrams.UI.Resource.Color.grayButtonText = global::FloorPlans.Resource.Color.grayButtonText;
			global::Belrelio.Diagrams.UI.Resource.Color.green = global::FloorPlans.Resource.Color.green;
			global::Belrelio.Diagrams.UI.Resource.Color.greenButtonText = global::FloorPlans.Resource.Color.greenButtonText;
			global::Belrelio.Diagrams.UI.Resource.Color.lightBlueBackground = global::FloorPlans.Resource.Color.lightBlueBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.lightBlueBackground2 = global::FloorPlans.Resource.Color.lightBlueBackground2;
			global::Belrelio.Diagrams.UI.Resource.Color.listEmptyText = global::FloorPlans.Resource.Color.listEmptyText;
			global::Belrelio.Diagrams.UI.Resource.Color.localFilelistBackground = global::FloorPlans.Resource.Color.localFilelistBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.localListEmptyText = global::FloorPlans.Resource.Color.localListEmptyText;
			global::Belrelio.Diagrams.UI.Resource.Color.loginButtonText = global::FloorPlans.Resource.Color.loginButtonText;
			global::Belrelio.Diagrams.UI.Resource.Color.loginText = global::FloorPlans.Resource.Color.loginText;
			global::Belrelio.Diagrams.UI.Resource.Color.mediumGrayText = global::FloorPlans.Resource.Color.mediumGrayText;
			global::Belrelio.Diagrams.UI.Resource.Color.passcodeBackgroundOverride = global::FloorPlans.Resource.Color.passcodeBackgroundOverride;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrength1 = global::FloorPlans.Resource.Color.passwordStrength1;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrength2 = global::FloorPlans.Resource.Color.passwordStrength2;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrength3 = global::FloorPlans.Resource.Color.passwordStrength3;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrength4 = global::FloorPlans.Resource.Color.passwordStrength4;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrengthMeterLit = global::FloorPlans.Resource.Color.passwordStrengthMeterLit;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrengthMeterUnlit = global::FloorPlans.Resource.Color.passwordStrengthMeterUnlit;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrengthText = global::FloorPlans.Resource.Color.passwordStrengthText;
			global::Belrelio.Diagrams.UI.Resource.Color.passwordStrengthUnlitPhone = global::FloorPlans.Resource.Color.passwordStrengthUnlitPhone;
			global::Belrelio.Diagrams.UI.Resource.Color.photoTabBackground = global::FloorPlans.Resource.Color.photoTabBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.red = global::FloorPlans.Resource.Color.red;
			global::Belrelio.Diagrams.UI.Resource.Color.redButtonText = global::FloorPlans.Resource.Color.redButtonText;
			global::Belrelio.Diagrams.UI.Resource.Color.ssLoginText = global::FloorPlans.Resource.Color.ssLoginText;
			global::Belrelio.Diagrams.UI.Resource.Color.ss_passwordStrengthMeterLit = global::FloorPlans.Resource.Color.ss_passwordStrengthMeterLit;
			global::Belrelio.Diagrams.UI.Resource.Color.ss_passwordStrengthMeterUnlit = global::FloorPlans.Resource.Color.ss_passwordStrengthMeterUnlit;
			global::Belrelio.Diagrams.UI.Resource.Color.ss_passwordStrengthText = global::FloorPlans.Resource.Color.ss_passwordStrengthText;
			global::Belrelio.Diagrams.UI.Resource.Color.statusBarSeparator = global::FloorPlans.Resource.Color.statusBarSeparator;
			global::Belrelio.Diagrams.UI.Resource.Color.text = global::FloorPlans.Resource.Color.text;
			global::Belrelio.Diagrams.UI.Resource.Color.textFieldStroke = global::FloorPlans.Resource.Color.textFieldStroke;
			global::Belrelio.Diagrams.UI.Resource.Color.textHighlight = global::FloorPlans.Resource.Color.textHighlight;
			global::Belrelio.Diagrams.UI.Resource.Color.titleBarText = global::FloorPlans.Resource.Color.titleBarText;
			global::Belrelio.Diagrams.UI.Resource.Color.titleBarTextWhite = global::FloorPlans.Resource.Color.titleBarTextWhite;
			global::Belrelio.Diagrams.UI.Resource.Color.tourBoxText = global::FloorPlans.Resource.Color.tourBoxText;
			global::Belrelio.Diagrams.UI.Resource.Color.tourGrayBorder = global::FloorPlans.Resource.Color.tourGrayBorder;
			global::Belrelio.Diagrams.UI.Resource.Color.tourText = global::FloorPlans.Resource.Color.tourText;
			global::Belrelio.Diagrams.UI.Resource.Color.tourTitleText = global::FloorPlans.Resource.Color.tourTitleText;
			global::Belrelio.Diagrams.UI.Resource.Color.translucentBlackBackground = global::FloorPlans.Resource.Color.translucentBlackBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.translucentFileListMediumGrayText = global::FloorPlans.Resource.Color.translucentFileListMediumGrayText;
			global::Belrelio.Diagrams.UI.Resource.Color.translucentWhiteBackground = global::FloorPlans.Resource.Color.translucentWhiteBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.translucentWhiteText = global::FloorPlans.Resource.Color.translucentWhiteText;
			global::Belrelio.Diagrams.UI.Resource.Color.videoIconDetailsBackground = global::FloorPlans.Resource.Color.videoIconDetailsBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.whiteBackground = global::FloorPlans.Resource.Color.whiteBackground;
			global::Belrelio.Diagrams.UI.Resource.Color.whiteText = global::FloorPlans.Resource.Color.whiteText;
			global::Belrelio.Diagrams.UI.Resource.Dimension.appStoreInterstitialMargin = global::FloorPlans.Resource.Dimension.appStoreInterstitialMargin;
			global::Belrelio.Diagrams.UI.Resource.Dimension.buttonTextSize = global::FloorPlans.Resource.Dimension.buttonTextSize;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_default_height = global::FloorPlans.Resource.Dimension.dbx_action_bar_default_height;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_icon_vertical_padding = global::FloorPlans.Resource.Dimension.dbx_action_bar_icon_vertical_padding;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_subtitle_bottom_margin = global::FloorPlans.Resource.Dimension.dbx_action_bar_subtitle_bottom_margin;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_subtitle_text_size = global::FloorPlans.Resource.Dimension.dbx_action_bar_subtitle_text_size;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_subtitle_top_margin = global::FloorPlans.Resource.Dimension.dbx_action_bar_subtitle_top_margin;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_bar_title_text_size = global::FloorPlans.Resource.Dimension.dbx_action_bar_title_text_size;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_action_button_min_width = global::FloorPlans.Resource.Dimension.dbx_action_button_min_width;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_dialog_min_width_major = global::FloorPlans.Resource.Dimension.dbx_dialog_min_width_major;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_dialog_min_width_minor = global::FloorPlans.Resource.Dimension.dbx_dialog_min_width_minor;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_dropdownitem_icon_width = global::FloorPlans.Resource.Dimension.dbx_dropdownitem_icon_width;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_dropdownitem_text_padding_left = global::FloorPlans.Resource.Dimension.dbx_dropdownitem_text_padding_left;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_dropdownitem_text_padding_right = global::FloorPlans.Resource.Dimension.dbx_dropdownitem_text_padding_right;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_search_view_preferred_width = global::FloorPlans.Resource.Dimension.dbx_search_view_preferred_width;
			global::Belrelio.Diagrams.UI.Resource.Dimension.dbx_search_view_text_min_width = global::FloorPlans.Resource.Dimension.dbx_search_view_text_min_width;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserButtonLeft = global::FloorPlans.Resource.Dimension.fileChooserButtonLeft;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserButtonRight = global::FloorPlans.Resource.Dimension.fileChooserButtonRight;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserButtonsPadding = global::FloorPlans.Resource.Dimension.fileChooserButtonsPadding;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserPaddingBottom = global::FloorPlans.Resource.Dimension.fileChooserPaddingBottom;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserPaddingLeft = global::FloorPlans.Resource.Dimension.fileChooserPaddingLeft;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserPaddingRight = global::FloorPlans.Resource.Dimension.fileChooserPaddingRight;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserPaddingTop = global::FloorPlans.Resource.Dimension.fileChooserPaddingTop;
			global::Belrelio.Diagrams.UI.Resource.Dimension.fileChooserTitleText = global::FloorPlans.Resource.Dimension.fileChooserTitleText;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ActionBarAppIcon = global::FloorPlans.Resource.Drawable.ActionBarAppIcon;
			global::Belrelio.Diagrams.UI.Resource.Drawable.AppIconDemo = global::FloorPlans.Resource.Drawable.AppIconDemo;
			global::Belrelio.Diagrams.UI.Resource.Drawable.AppIconPro = global::FloorPlans.Resource.Drawable.AppIconPro;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ButtonSeparator = global::FloorPlans.Resource.Drawable.ButtonSeparator;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ButtonStates = global::FloorPlans.Resource.Drawable.ButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.CanvasButtonStates = global::FloorPlans.Resource.Drawable.CanvasButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.CheckMark = global::FloorPlans.Resource.Drawable.CheckMark;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Close = global::FloorPlans.Resource.Drawable.Close;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_bar_light_gray_bottom = global::FloorPlans.Resource.Drawable.common_bar_light_gray_bottom;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_green_disabled = global::FloorPlans.Resource.Drawable.common_btn_green_disabled;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_green_focused = global::FloorPlans.Resource.Drawable.common_btn_green_focused;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_green_normal = global::FloorPlans.Resource.Drawable.common_btn_green_normal;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_green_pressed = global::FloorPlans.Resource.Drawable.common_btn_green_pressed;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_light_gray_disabled = global::FloorPlans.Resource.Drawable.common_btn_light_gray_disabled;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_light_gray_focused = global::FloorPlans.Resource.Drawable.common_btn_light_gray_focused;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_light_gray_normal = global::FloorPlans.Resource.Drawable.common_btn_light_gray_normal;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_btn_light_gray_pressed = global::FloorPlans.Resource.Drawable.common_btn_light_gray_pressed;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_button_green = global::FloorPlans.Resource.Drawable.common_button_green;
			global::Belrelio.Diagrams.UI.Resource.Drawable.common_button_light_gray = global::FloorPlans.Resource.Drawable.common_button_light_gray;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ContextMenuPanel = global::FloorPlans.Resource.Drawable.ContextMenuPanel;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Create = global::FloorPlans.Resource.Drawable.Create;
			global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTabCloseButtonStates = global::FloorPlans.Resource.Drawable.DocumentTabCloseButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTabStates = global::FloorPlans.Resource.Drawable.DocumentTabStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTreeColorSelector = global::FloorPlans.Resource.Drawable.DocumentTreeColorSelector;
			global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTreeLevelSelector = global::FloorPlans.Resource.Drawable.DocumentTreeLevelSelector;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Export = global::FloorPlans.Resource.Drawable.Export;
			global::Belrelio.Diagrams.UI.Resource.Drawable.File = global::FloorPlans.Resource.Drawable.File;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Folder = global::FloorPlans.Resource.Drawable.Folder;
			global::Belrelio.Diagrams.UI.Resource.Drawable.FolderIcon = global::FloorPlans.Resource.Drawable.FolderIcon;
			global::Belrelio.Diagrams.UI.Resource.Drawable.GalleryBackButton = global::FloorPlans.Resource.Drawable.GalleryBackButton;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Girl = global::FloorPlans.Resource.Drawable.Girl;
			global::Belrelio.Diagrams.UI.Resource.Drawable.GrapholiteFile = global::FloorPlans.Resource.Drawable.GrapholiteFile;
			global::Belrelio.Diagrams.UI.Resource.Drawable.GrapholiteIcon = global::FloorPlans.Resource.Drawable.GrapholiteIcon;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ic_launcher = global::FloorPlans.Resource.Drawable.ic_launcher;
			global::Belrelio.Diagrams.UI.Resource.Drawable.icon_new = global::FloorPlans.Resource.Drawable.icon_new;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ImageFile = global::FloorPlans.Resource.Drawable.ImageFile;
			global::Belrelio.Diagrams.UI.Resource.Drawable.LevelClosed = global::FloorPlans.Resource.Drawable.LevelClosed;
			global::Belrelio.Diagrams.UI.Resource.Drawable.LevelOpened = global::FloorPlans.Resource.Drawable.LevelOpened;
			global::Belrelio.Diagrams.UI.Resource.Drawable.MenuButtonRound = global::FloorPlans.Resource.Drawable.MenuButtonRound;
			global::Belrelio.Diagrams.UI.Resource.Drawable.MenuButtonStates = global::FloorPlans.Resource.Drawable.MenuButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.MenuPanel = global::FloorPlans.Resource.Drawable.MenuPanel;
			global::Belrelio.Diagrams.UI.Resource.Drawable.OpenFile = global::FloorPlans.Resource.Drawable.OpenFile;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PageButtonStates = global::FloorPlans.Resource.Drawable.PageButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PageTabStates = global::FloorPlans.Resource.Drawable.PageTabStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PanelButtonStates = global::FloorPlans.Resource.Drawable.PanelButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PanelCanvasButtonStates = global::FloorPlans.Resource.Drawable.PanelCanvasButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PanelTabButtonStates = global::FloorPlans.Resource.Drawable.PanelTabButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Pdf = global::FloorPlans.Resource.Drawable.Pdf;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PurchaseDialogBackground = global::FloorPlans.Resource.Drawable.PurchaseDialogBackground;
			global::Belrelio.Diagrams.UI.Resource.Drawable.PurchaseDialogBackground1 = global::FloorPlans.Resource.Drawable.PurchaseDialogBackground1;
			global::Belrelio.Diagrams.UI.Resource.Drawable.RoundBackButtonStates = global::FloorPlans.Resource.Drawable.RoundBackButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.RoundButtonStates = global::FloorPlans.Resource.Drawable.RoundButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Save = global::FloorPlans.Resource.Drawable.Save;
			global::Belrelio.Diagrams.UI.Resource.Drawable.SaveAs = global::FloorPlans.Resource.Drawable.SaveAs;
			global::Belrelio.Diagrams.UI.Resource.Drawable.Splash = global::FloorPlans.Resource.Drawable.Splash;
			global::Belrelio.Diagrams.UI.Resource.Drawable.SplashImage = global::FloorPlans.Resource.Drawable.SplashImage;
			global::Belrelio.Diagrams.UI.Resource.Drawable.StartButtonStates = global::FloorPlans.Resource.Drawable.StartButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.tab_dropbox = global::FloorPlans.Resource.Drawable.tab_dropbox;
			global::Belrelio.Diagrams.UI.Resource.Drawable.tab_dropbox_inactive = global::FloorPlans.Resource.Drawable.tab_dropbox_inactive;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ToolPanel = global::FloorPlans.Resource.Drawable.ToolPanel;
			global::Belrelio.Diagrams.UI.Resource.Drawable.ToolPanelButtonStates = global::FloorPlans.Resource.Drawable.ToolPanelButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.TreeViewButtonStates = global::FloorPlans.Resource.Drawable.TreeViewButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.TrialButtonStates = global::FloorPlans.Resource.Drawable.TrialButtonStates;
			global::Belrelio.Diagrams.UI.Resource.Drawable.UpgradeImage = global::FloorPlans.Resource.Drawable.UpgradeImage;
			global::Belrelio.Diagrams.UI.Resource.Drawable.VisioFile = global::FloorPlans.Resource.Drawable.VisioFile;
			global::Belrelio.Core.Resource.Drawable.CheckMark = global::FloorPlans.Resource.Drawable.CheckMark;
			global::Belrelio.Core.Resource.Drawable.Close = global::FloorPlans.Resource.Drawable.Close;
			global::Belrelio.Core.Resource.Drawable.ContextMenuPanel = global::FloorPlans.Resource.Drawable.ContextMenuPanel;
			global::Belrelio.Core.Resource.Drawable.File = global::FloorPlans.Resource.Drawable.File;
			global::Belrelio.Core.Resource.Drawable.Folder = global::FloorPlans.Resource.Drawable.Folder;
			global::Belrelio.Core.Resource.Drawable.MenuButtonStates = global::FloorPlans.Resource.Drawable.MenuButtonStates;
			global::Belrelio.Core.Resource.Drawable.Save = global::FloorPlans.Resource.Drawable.Save;
			global::Belrelio.Drawing.Resource.Drawable.CheckMark = global::FloorPlans.Resource.Drawable.CheckMark;
			global::Belrelio.Drawing.Resource.Drawable.Close = global::FloorPlans.Resource.Drawable.Close;
			global::Belrelio.Drawing.Resource.Drawable.ContextMenuPanel = global::FloorPlans.Resource.Drawable.ContextMenuPanel;
			global::Belrelio.Drawing.Resource.Drawable.File = global::FloorPlans.Resource.Drawable.File;
			global::Belrelio.Drawing.Resource.Drawable.Folder = global::FloorPlans.Resource.Drawable.Folder;
			global::Belrelio.Drawing.Resource.Drawable.MenuButtonStates = global::FloorPlans.Resource.Drawable.MenuButtonStates;
			global::Belrelio.Drawing.Resource.Drawable.Save = global::FloorPlans.Resource.Drawable.Save;
			global::Belrelio.Diagrams.UI.Resource.Id.ActionBarContent = global::FloorPlans.Resource.Id.ActionBarContent;
			global::Belrelio.Diagrams.UI.Resource.Id.ActionBarHome = global::FloorPlans.Resource.Id.ActionBarHome;
			global::Belrelio.Diagrams.UI.Resource.Id.ActionBarUp = global::FloorPlans.Resource.Id.ActionBarUp;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignBottomButton = global::FloorPlans.Resource.Id.AlignBottomButton;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignCenterButton = global::FloorPlans.Resource.Id.AlignCenterButton;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignLeftButton = global::FloorPlans.Resource.Id.AlignLeftButton;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignMiddleButton = global::FloorPlans.Resource.Id.AlignMiddleButton;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignRightButton = global::FloorPlans.Resource.Id.AlignRightButton;
			global::Belrelio.Diagrams.UI.Resource.Id.AlignTopButton = global::FloorPlans.Resource.Id.AlignTopButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ArrangeButton = global::FloorPlans.Resource.Id.ArrangeButton;
			global::Belrelio.Diagrams.UI.Resource.Id.BottomActionBar = global::FloorPlans.Resource.Id.BottomActionBar;
			global::Belrelio.Diagrams.UI.Resource.Id.CategoryLayout = global::FloorPlans.Resource.Id.CategoryLayout;
			global::Belrelio.Diagrams.UI.Resource.Id.CheckBox = global::FloorPlans.Resource.Id.CheckBox;
			global::Belrelio.Diagrams.UI.Resource.Id.ConnectionEndCapComboBox = global::FloorPlans.Resource.Id.ConnectionEndCapComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.ConnectionPanel = global::FloorPlans.Resource.Id.ConnectionPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.ConnectionStartCapComboBox = global::FloorPlans.Resource.Id.ConnectionStartCapComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.CurrentCategoryComboBox = global::FloorPlans.Resource.Id.CurrentCategoryComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.DashComboBox = global::FloorPlans.Resource.Id.DashComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.DesignerView = global::FloorPlans.Resource.Id.DesignerView;
			global::Belrelio.Diagrams.UI.Resource.Id.DiagramView = global::FloorPlans.Resource.Id.DiagramView;
			global::Belrelio.Diagrams.UI.Resource.Id.DocumentListView = global::FloorPlans.Resource.Id.DocumentListView;
			global::Belrelio.Diagrams.UI.Resource.Id.DocumentTreeButton = global::FloorPlans.Resource.Id.DocumentTreeButton;
			global::Belrelio.Diagrams.UI.Resource.Id.EditText = global::FloorPlans.Resource.Id.EditText;
			global::Belrelio.Diagrams.UI.Resource.Id.ElementNotes = global::FloorPlans.Resource.Id.ElementNotes;
			global::Belrelio.Diagrams.UI.Resource.Id.ExportButton = global::FloorPlans.Resource.Id.ExportButton;
			global::Belrelio.Diagrams.UI.Resource.Id.EyeDropperPanel = global::FloorPlans.Resource.Id.EyeDropperPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.FileList = global::FloorPlans.Resource.Id.FileList;
			global::Belrelio.Diagrams.UI.Resource.Id.FillButton = global::FloorPlans.Resource.Id.FillButton;
			global::Belrelio.Diagrams.UI.Resource.Id.FillGridView = global::FloorPlans.Resource.Id.FillGridView;
			global::Belrelio.Diagrams.UI.Resource.Id.FontComboBox = global::FloorPlans.Resource.Id.FontComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.FontSizeComboBox = global::FloorPlans.Resource.Id.FontSizeComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.FormContent = global::FloorPlans.Resource.Id.FormContent;
			global::Belrelio.Diagrams.UI.Resource.Id.FormProgressBar = global::FloorPlans.Resource.Id.FormProgressBar;
			global::Belrelio.Diagrams.UI.Resource.Id.FrameHolder = global::FloorPlans.Resource.Id.FrameHolder;
			global::Belrelio.Diagrams.UI.Resource.Id.FreeHandPanel = global::FloorPlans.Resource.Id.FreeHandPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.GalleryGrid = global::FloorPlans.Resource.Id.GalleryGrid;
			global::Belrelio.Diagrams.UI.Resource.Id.GalleryView = global::FloorPlans.Resource.Id.GalleryView;
			global::Belrelio.Diagrams.UI.Resource.Id.GridView = global::FloorPlans.Resource.Id.GridView;
			global::Belrelio.Diagrams.UI.Resource.Id.HidePanelButton = global::FloorPlans.Resource.Id.HidePanelButton;
			global::Belrelio.Diagrams.UI.Resource.Id.HidePanelOnActionBar = global::FloorPlans.Resource.Id.HidePanelOnActionBar;
			global::Belrelio.Diagrams.UI.Resource.Id.ImageButton = global::FloorPlans.Resource.Id.ImageButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ImageName = global::FloorPlans.Resource.Id.ImageName;
			global::Belrelio.Diagrams.UI.Resource.Id.ImageView = global::FloorPlans.Resource.Id.ImageView;
			global::Belrelio.Diagrams.UI.Resource.Id.ItemImageView = global::FloorPlans.Resource.Id.ItemImageView;
			global::Belrelio.Diagrams.UI.Resource.Id.ItemTextIcon = global::FloorPlans.Resource.Id.ItemTextIcon;
			global::Belrelio.Diagrams.UI.Resource.Id.ItemTextView = global::FloorPlans.Resource.Id.ItemTextView;
			global::Belrelio.Diagrams.UI.Resource.Id.LayoutButton = global::FloorPlans.Resource.Id.LayoutButton;
			global::Belrelio.Diagrams.UI.Resource.Id.MessageText1 = global::FloorPlans.Resource.Id.MessageText1;
			global::Belrelio.Diagrams.UI.Resource.Id.MessageText2 = global::FloorPlans.Resource.Id.MessageText2;
			global::Belrelio.Diagrams.UI.Resource.Id.ObjectPropButton = global::FloorPlans.Resource.Id.ObjectPropButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ObstacleButton = global::FloorPlans.Resource.Id.ObstacleButton;
			global::Belrelio.Diagrams.UI.Resource.Id.PageListView = global::FloorPlans.Resource.Id.PageListView;
			global::Belrelio.Diagrams.UI.Resource.Id.PageOrientationComboBox = global::FloorPlans.Resource.Id.PageOrientationComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.PagePropButton = global::FloorPlans.Resource.Id.PagePropButton;
			global::Belrelio.Diagrams.UI.Resource.Id.Panel = global::FloorPlans.Resource.Id.Panel;
			global::Belrelio.Diagrams.UI.Resource.Id.PanelHolderView = global::FloorPlans.Resource.Id.PanelHolderView;
			global::Belrelio.Diagrams.UI.Resource.Id.PaperSizeButton = global::FloorPlans.Resource.Id.PaperSizeButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ProfileButton = global::FloorPlans.Resource.Id.ProfileButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ProgressBar = global::FloorPlans.Resource.Id.ProgressBar;
			global::Belrelio.Diagrams.UI.Resource.Id.RedoButton = global::FloorPlans.Resource.Id.RedoButton;
			global::Belrelio.Diagrams.UI.Resource.Id.RegisterButton = global::FloorPlans.Resource.Id.RegisterButton;
			global::Belrelio.Diagrams.UI.Resource.Id.RouteComboBox = global::FloorPlans.Resource.Id.RouteComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.SaveAsButton = global::FloorPlans.Resource.Id.SaveAsButton;
			global::Belrelio.Diagrams.UI.Resource.Id.SaveButton = global::FloorPlans.Resource.Id.SaveButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ScrollView = global::FloorPlans.Resource.Id.ScrollView;
			global::Belrelio.Diagrams.UI.Resource.Id.SelectButton = global::FloorPlans.Resource.Id.SelectButton;
			global::Belrelio.Diagrams.UI.Resource.Id.SelectPanel = global::FloorPlans.Resource.Id.SelectPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.ShapePanel = global::FloorPlans.Resource.Id.ShapePanel;
			global::Belrelio.Diagrams.UI.Resource.Id.ShowActionBarButton = global::FloorPlans.Resource.Id.ShowActionBarButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ShowPanelButton = global::FloorPlans.Resource.Id.ShowPanelButton;
			global::Belrelio.Diagrams.UI.Resource.Id.SignInButton = global::FloorPlans.Resource.Id.SignInButton;
			global::Belrelio.Diagrams.UI.Resource.Id.SignOutButton = global::FloorPlans.Resource.Id.SignOutButton;
			global::Belrelio.Diagrams.UI.Resource.Id.StencilsButton = global::FloorPlans.Resource.Id.StencilsButton;
			global::Belrelio.Diagrams.UI.Resource.Id.StrokeButton = global::FloorPlans.Resource.Id.StrokeButton;
			global::Belrelio.Diagrams.UI.Resource.Id.StructureButton = global::FloorPlans.Resource.Id.StructureButton;
			global::Belrelio.Diagrams.UI.Resource.Id.StyleButton1 = global::FloorPlans.Resource.Id.StyleButton1;
			global::Belrelio.Diagrams.UI.Resource.Id.StylePickerButton = global::FloorPlans.Resource.Id.StylePickerButton;
			global::Belrelio.Diagrams.UI.Resource.Id.Text = global::FloorPlans.Resource.Id.Text;
			global::Belrelio.Diagrams.UI.Resource.Id.TextBackgroundButton = global::FloorPlans.Resource.Id.TextBackgroundButton;
			global::Belrelio.Diagrams.UI.Resource.Id.TextBox = global::FloorPlans.Resource.Id.TextBox;
			global::Belrelio.Diagrams.UI.Resource.Id.TextButton = global::FloorPlans.Resource.Id.TextButton;
			global::Belrelio.Diagrams.UI.Resource.Id.TextFillButton = global::FloorPlans.Resource.Id.TextFillButton;
			global::Belrelio.Diagrams.UI.Resource.Id.TextView = global::FloorPlans.Resource.Id.TextView;
			global::Belrelio.Diagrams.UI.Resource.Id.ThemeListView = global::FloorPlans.Resource.Id.ThemeListView;
			global::Belrelio.Diagrams.UI.Resource.Id.ThemeStyleView = global::FloorPlans.Resource.Id.ThemeStyleView;
			global::Belrelio.Diagrams.UI.Resource.Id.ThemeTextView = global::FloorPlans.Resource.Id.ThemeTextView;
			global::Belrelio.Diagrams.UI.Resource.Id.TitleTextView = global::FloorPlans.Resource.Id.TitleTextView;
			global::Belrelio.Diagrams.UI.Resource.Id.ToolboxItemImageView = global::FloorPlans.Resource.Id.ToolboxItemImageView;
			global::Belrelio.Diagrams.UI.Resource.Id.ToolboxItemTextView = global::FloorPlans.Resource.Id.ToolboxItemTextView;
			global::Belrelio.Diagrams.UI.Resource.Id.TopActionBar = global::FloorPlans.Resource.Id.TopActionBar;
			global::Belrelio.Diagrams.UI.Resource.Id.UndoButton = global::FloorPlans.Resource.Id.UndoButton;
			global::Belrelio.Diagrams.UI.Resource.Id.UnitComboBox = global::FloorPlans.Resource.Id.UnitComboBox;
			global::Belrelio.Diagrams.UI.Resource.Id.UserNameText = global::FloorPlans.Resource.Id.UserNameText;
			global::Belrelio.Diagrams.UI.Resource.Id.VisibleButton = global::FloorPlans.Resource.Id.VisibleButton;
			global::Belrelio.Diagrams.UI.Resource.Id.ZoomPanel = global::FloorPlans.Resource.Id.ZoomPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.customPortPanel = global::FloorPlans.Resource.Id.customPortPanel;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_bottom_bar = global::FloorPlans.Resource.Id.dbx_bottom_bar;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_bottom_bar_cancel_button = global::FloorPlans.Resource.Id.dbx_bottom_bar_cancel_button;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_bottom_bar_ok_button = global::FloorPlans.Resource.Id.dbx_bottom_bar_ok_button;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_bottom_space = global::FloorPlans.Resource.Id.dbx_bottom_space;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_button_bar = global::FloorPlans.Resource.Id.dbx_button_bar;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_button_container = global::FloorPlans.Resource.Id.dbx_button_container;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_icon = global::FloorPlans.Resource.Id.dbx_icon;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_install_main = global::FloorPlans.Resource.Id.dbx_install_main;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_install_sub = global::FloorPlans.Resource.Id.dbx_install_sub;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_install_title = global::FloorPlans.Resource.Id.dbx_install_title;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_main_container = global::FloorPlans.Resource.Id.dbx_main_container;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_separator = global::FloorPlans.Resource.Id.dbx_separator;
			global::Belrelio.Diagrams.UI.Resource.Id.dbx_top_space = global::FloorPlans.Resource.Id.dbx_top_space;
			global::Belrelio.Diagrams.UI.Resource.Id.docTreeView = global::FloorPlans.Resource.Id.docTreeView;
			global::Belrelio.Diagrams.UI.Resource.Id.hyperlinkTextBox = global::FloorPlans.Resource.Id.hyperlinkTextBox;
			global::Belrelio.Diagrams.UI.Resource.Id.layerButton = global::FloorPlans.Resource.Id.layerButton;
			global::Belrelio.Core.Resource.Id.ActionBarContent = global::FloorPlans.Resource.Id.ActionBarContent;
			global::Belrelio.Core.Resource.Id.ActionBarHome = global::FloorPlans.Resource.Id.ActionBarHome;
			global::Belrelio.Core.Resource.Id.ActionBarUp = global::FloorPlans.Resource.Id.ActionBarUp;
			global::Belrelio.Core.Resource.Id.EditText = global::FloorPlans.Resource.Id.EditText;
			global::Belrelio.Core.Resource.Id.FileList = global::FloorPlans.Resource.Id.FileList;
			global::Belrelio.Core.Resource.Id.FormContent = global::FloorPlans.Resource.Id.FormContent;
			global::Belrelio.Core.Resource.Id.FormProgressBar = global::FloorPlans.Resource.Id.FormProgressBar;
			global::Belrelio.Core.Resource.Id.ImageButton = global::FloorPlans.Resource.Id.ImageButton;
			global::Belrelio.Core.Resource.Id.ImageView = global::FloorPlans.Resource.Id.ImageView;
			global::Belrelio.Core.Resource.Id.ItemImageView = global::FloorPlans.Resource.Id.ItemImageView;
			global::Belrelio.Core.Resource.Id.ItemTextIcon = global::FloorPlans.Resource.Id.ItemTextIcon;
			global::Belrelio.Core.Resource.Id.ItemTextView = global::FloorPlans.Resource.Id.ItemTextView;
			global::Belrelio.Core.Resource.Id.ProgressBar = global::FloorPlans.Resource.Id.ProgressBar;
			global::Belrelio.Core.Resource.Id.TextButton = global::FloorPlans.Resource.Id.TextButton;
			global::Belrelio.Core.Resource.Id.TextView = global::FloorPlans.Resource.Id.TextView;
			global::Belrelio.Drawing.Resource.Id.ActionBarContent = global::FloorPlans.Resource.Id.ActionBarContent;
			global::Belrelio.Drawing.Resource.Id.ActionBarHome = global::FloorPlans.Resource.Id.ActionBarHome;
			global::Belrelio.Drawing.Resource.Id.ActionBarUp = global::FloorPlans.Resource.Id.ActionBarUp;
			global::Belrelio.Drawing.Resource.Id.EditText = global::FloorPlans.Resource.Id.EditText;
			global::Belrelio.Drawing.Resource.Id.FileList = global::FloorPlans.Resource.Id.FileList;
			global::Belrelio.Drawing.Resource.Id.FillGridView = global::FloorPlans.Resource.Id.FillGridView;
			global::Belrelio.Drawing.Resource.Id.FormContent = global::FloorPlans.Resource.Id.FormContent;
			global::Belrelio.Drawing.Resource.Id.FormProgressBar = global::FloorPlans.Resource.Id.FormProgressBar;
			global::Belrelio.Drawing.Resource.Id.ImageButton = global::FloorPlans.Resource.Id.ImageButton;
			global::Belrelio.Drawing.Resource.Id.ImageView = global::FloorPlans.Resource.Id.ImageView;
			global::Belrelio.Drawing.Resource.Id.ItemImageView = global::FloorPlans.Resource.Id.ItemImageView;
			global::Belrelio.Drawing.Resource.Id.ItemTextIcon = global::FloorPlans.Resource.Id.ItemTextIcon;
			global::Belrelio.Drawing.Resource.Id.ItemTextView = global::FloorPlans.Resource.Id.ItemTextView;
			global::Belrelio.Drawing.Resource.Id.ProgressBar = global::FloorPlans.Resource.Id.ProgressBar;
			global::Belrelio.Drawing.Resource.Id.ScrollView = global::FloorPlans.Resource.Id.ScrollView;
			global::Belrelio.Drawing.Resource.Id.TextButton = global::FloorPlans.Resource.Id.TextButton;
			global::Belrelio.Drawing.Resource.Id.TextView = global::FloorPlans.Resource.Id.TextView;
			global::Belrelio.Diagrams.UI.Resource.Integer.dbx_max_action_buttons = global::FloorPlans.Resource.Integer.dbx_max_action_buttons;
			global::Belrelio.Diagrams.UI.Resource.Layout.ActionBar = global::FloorPlans.Resource.Layout.ActionBar;
			global::Belrelio.Diagrams.UI.Resource.Layout.ActionBarButton = global::FloorPlans.Resource.Layout.ActionBarButton;
			global::Belrelio.Diagrams.UI.Resource.Layout.app_store_interstitial = global::FloorPlans.Resource.Layout.app_store_interstitial;
			global::Belrelio.Diagrams.UI.Resource.Layout.ArrangeView = global::FloorPlans.Resource.Layout.ArrangeView;
			global::Belrelio.Diagrams.UI.Resource.Layout.bottom_bar_light = global::FloorPlans.Resource.Layout.bottom_bar_light;
			global::Belrelio.Diagrams.UI.Resource.Layout.bottom_buttons_light = global::FloorPlans.Resource.Layout.bottom_buttons_light;
			global::Belrelio.Diagrams.UI.Resource.Layout.BottomActionBar = global::FloorPlans.Resource.Layout.BottomActionBar;
			global::Belrelio.Diagrams.UI.Resource.Layout.CategoryEditorView = global::FloorPlans.Resource.Layout.CategoryEditorView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ChangeEMailModel = global::FloorPlans.Resource.Layout.ChangeEMailModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.ChangePasswordModel = global::FloorPlans.Resource.Layout.ChangePasswordModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.ChartImage = global::FloorPlans.Resource.Layout.ChartImage;
			global::Belrelio.Diagrams.UI.Resource.Layout.ColorPickerView = global::FloorPlans.Resource.Layout.ColorPickerView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ComboBoxElement = global::FloorPlans.Resource.Layout.ComboBoxElement;
			global::Belrelio.Diagrams.UI.Resource.Layout.ConnectLayout = global::FloorPlans.Resource.Layout.ConnectLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.CouponModel = global::FloorPlans.Resource.Layout.CouponModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.CustomPortLayout = global::FloorPlans.Resource.Layout.CustomPortLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.DesignerForm = global::FloorPlans.Resource.Layout.DesignerForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTab = global::FloorPlans.Resource.Layout.DocumentTab;
			global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTheme = global::FloorPlans.Resource.Layout.DocumentTheme;
			global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTreeView = global::FloorPlans.Resource.Layout.DocumentTreeView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ExportForm = global::FloorPlans.Resource.Layout.ExportForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.EyeDropperLayout = global::FloorPlans.Resource.Layout.EyeDropperLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.FileItem = global::FloorPlans.Resource.Layout.FileItem;
			global::Belrelio.Diagrams.UI.Resource.Layout.FilePickerActionBar = global::FloorPlans.Resource.Layout.FilePickerActionBar;
			global::Belrelio.Diagrams.UI.Resource.Layout.FilePickerForm = global::FloorPlans.Resource.Layout.FilePickerForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.FillPickerView = global::FloorPlans.Resource.Layout.FillPickerView;
			global::Belrelio.Diagrams.UI.Resource.Layout.Form = global::FloorPlans.Resource.Layout.Form;
			global::Belrelio.Diagrams.UI.Resource.Layout.FreeHandLayout = global::FloorPlans.Resource.Layout.FreeHandLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.GalleryForm = global::FloorPlans.Resource.Layout.GalleryForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.GalleryGroup = global::FloorPlans.Resource.Layout.GalleryGroup;
			global::Belrelio.Diagrams.UI.Resource.Layout.HActionBarButton = global::FloorPlans.Resource.Layout.HActionBarButton;
			global::Belrelio.Diagrams.UI.Resource.Layout.LoginModel = global::FloorPlans.Resource.Layout.LoginModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.MenuButton = global::FloorPlans.Resource.Layout.MenuButton;
			global::Belrelio.Diagrams.UI.Resource.Layout.MenuItem = global::FloorPlans.Resource.Layout.MenuItem;
			global::Belrelio.Diagrams.UI.Resource.Layout.MenuView = global::FloorPlans.Resource.Layout.MenuView;
			global::Belrelio.Diagrams.UI.Resource.Layout.NotesView = global::FloorPlans.Resource.Layout.NotesView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ObjectPropertiesView = global::FloorPlans.Resource.Layout.ObjectPropertiesView;
			global::Belrelio.Diagrams.UI.Resource.Layout.PagePropertiesView = global::FloorPlans.Resource.Layout.PagePropertiesView;
			global::Belrelio.Diagrams.UI.Resource.Layout.PageTab = global::FloorPlans.Resource.Layout.PageTab;
			global::Belrelio.Diagrams.UI.Resource.Layout.PanelFrame = global::FloorPlans.Resource.Layout.PanelFrame;
			global::Belrelio.Diagrams.UI.Resource.Layout.PanelView = global::FloorPlans.Resource.Layout.PanelView;
			global::Belrelio.Diagrams.UI.Resource.Layout.PaperSizeView = global::FloorPlans.Resource.Layout.PaperSizeView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ProfileModel = global::FloorPlans.Resource.Layout.ProfileModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.Progress = global::FloorPlans.Resource.Layout.Progress;
			global::Belrelio.Diagrams.UI.Resource.Layout.RecentForm = global::FloorPlans.Resource.Layout.RecentForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.RecoverPasswordModel = global::FloorPlans.Resource.Layout.RecoverPasswordModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.RegistrationModel = global::FloorPlans.Resource.Layout.RegistrationModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.SelectLayout = global::FloorPlans.Resource.Layout.SelectLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.ShapeLayout = global::FloorPlans.Resource.Layout.ShapeLayout;
			global::Belrelio.Diagrams.UI.Resource.Layout.StencilsView = global::FloorPlans.Resource.Layout.StencilsView;
			global::Belrelio.Diagrams.UI.Resource.Layout.StructureView = global::FloorPlans.Resource.Layout.StructureView;
			global::Belrelio.Diagrams.UI.Resource.Layout.StylePickerView = global::FloorPlans.Resource.Layout.StylePickerView;
			global::Belrelio.Diagrams.UI.Resource.Layout.TextDialog = global::FloorPlans.Resource.Layout.TextDialog;
			global::Belrelio.Diagrams.UI.Resource.Layout.TextEditor = global::FloorPlans.Resource.Layout.TextEditor;
			global::Belrelio.Diagrams.UI.Resource.Layout.ThemePickerView = global::FloorPlans.Resource.Layout.ThemePickerView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxCategoryView = global::FloorPlans.Resource.Layout.ToolboxCategoryView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxItemView = global::FloorPlans.Resource.Layout.ToolboxItemView;
			global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxSingleCategoryView = global::FloorPlans.Resource.Layout.ToolboxSingleCategoryView;
			global::Belrelio.Diagrams.UI.Resource.Layout.TopActionBar = global::FloorPlans.Resource.Layout.TopActionBar;
			global::Belrelio.Diagrams.UI.Resource.Layout.TreeViewElementView = global::FloorPlans.Resource.Layout.TreeViewElementView;
			global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeDialog = global::FloorPlans.Resource.Layout.UpgradeDialog;
			global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeForm = global::FloorPlans.Resource.Layout.UpgradeForm;
			global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeViewModel = global::FloorPlans.Resource.Layout.UpgradeViewModel;
			global::Belrelio.Diagrams.UI.Resource.Layout.ZoomLayout = global::FloorPlans.Resource.Layout.ZoomLayout;
			global::Belrelio.Core.Resource.Layout.ActionBar = global::FloorPlans.Resource.Layout.ActionBar;
			global::Belrelio.Core.Resource.Layout.ActionBarButton = global::FloorPlans.Resource.Layout.ActionBarButton;
			global::Belrelio.Core.Resource.Layout.FileItem = global::FloorPlans.Resource.Layout.FileItem;
			global::Belrelio.Core.Resource.Layout.FilePickerActionBar = global::FloorPlans.Resource.Layout.FilePickerActionBar;
			global::Belrelio.Core.Resource.Layout.FilePickerForm = global::FloorPlans.Resource.Layout.FilePickerForm;
			global::Belrelio.Core.Resource.Layout.Form = global::FloorPlans.Resource.Layout.Form;
			global::Belrelio.Core.Resource.Layout.HActionBarButton = global::FloorPlans.Resource.Layout.HActionBarButton;
			global::Belrelio.Core.Resource.Layout.MenuItem = global::FloorPlans.Resource.Layout.MenuItem;
			global::Belrelio.Core.Resource.Layout.Progress = global::FloorPlans.Resource.Layout.Progress;
			global::Belrelio.Core.Resource.Layout.TextDialog = global::FloorPlans.Resource.Layout.TextDialog;
			global::Belrelio.Drawing.Resource.Layout.ActionBar = global::FloorPlans.Resource.Layout.ActionBar;
			global::Belrelio.Drawing.Resource.Layout.ActionBarButton = global::FloorPlans.Resource.Layout.ActionBarButton;
			global::Belrelio.Drawing.Resource.Layout.ColorPickerView = global::FloorPlans.Resource.Layout.ColorPickerView;
			global::Belrelio.Drawing.Resource.Layout.FileItem = global::FloorPlans.Resource.Layout.FileItem;
			global::Belrelio.Drawing.Resource.Layout.FilePickerActionBar = global::FloorPlans.Resource.Layout.FilePickerActionBar;
			global::Belrelio.Drawing.Resource.Layout.FilePickerForm = global::FloorPlans.Resource.Layout.FilePickerForm;
			global::Belrelio.Drawing.Resource.Layout.Form = global::FloorPlans.Resource.Layout.Form;
			global::Belrelio.Drawing.Resource.Layout.HActionBarButton = global::FloorPlans.Resource.Layout.HActionBarButton;
			global::Belrelio.Drawing.Resource.Layout.MenuItem = global::FloorPlans.Resource.Layout.MenuItem;
			global::Belrelio.Drawing.Resource.Layout.Progress = global::FloorPlans.Resource.Layout.Progress;
			global::Belrelio.Drawing.Resource.Layout.TextDialog = global::FloorPlans.Resource.Layout.TextDialog;
			global::Belrelio.Core.Resource.String.library_name = global::FloorPlans.Resource.String.library_name;
			global::Belrelio.Diagrams.UI.Resource.String.ApplicationName = global::FloorPlans.Resource.String.ApplicationName;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_install = global::FloorPlans.Resource.String.dbx_install;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_install_button_cancel = global::FloorPlans.Resource.String.dbx_install_button_cancel;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_install_button_ok = global::FloorPlans.Resource.String.dbx_install_button_ok;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_install_main = global::FloorPlans.Resource.String.dbx_install_main;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_install_sub = global::FloorPlans.Resource.String.dbx_install_sub;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_update = global::FloorPlans.Resource.String.dbx_update;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_update_button_ok = global::FloorPlans.Resource.String.dbx_update_button_ok;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_update_main = global::FloorPlans.Resource.String.dbx_update_main;
			global::Belrelio.Diagrams.UI.Resource.String.dbx_update_sub = global::FloorPlans.Resource.String.dbx_update_sub;
			global::Belrelio.Diagrams.UI.Resource.String.library_name = global::FloorPlans.Resource.String.library_name;
			global::Belrelio.Drawing.Resource.String.library_name = global::FloorPlans.Resource.String.library_name;
			global::Belrelio.Diagrams.UI.Resource.Style.AppBaseTheme = global::FloorPlans.Resource.Style.AppBaseTheme;
			global::Belrelio.Diagrams.UI.Resource.Style.AppTheme = global::FloorPlans.Resource.Style.AppTheme;
			global::Belrelio.Diagrams.UI.Resource.Style.BottomBar = global::FloorPlans.Resource.Style.BottomBar;
			global::Belrelio.Diagrams.UI.Resource.Style.BottomBarContainer = global::FloorPlans.Resource.Style.BottomBarContainer;
			global::Belrelio.Diagrams.UI.Resource.Style.ComboBoxStyle = global::FloorPlans.Resource.Style.ComboBoxStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.CommonButtonGreen = global::FloorPlans.Resource.Style.CommonButtonGreen;
			global::Belrelio.Diagrams.UI.Resource.Style.CommonButtonLightGray = global::FloorPlans.Resource.Style.CommonButtonLightGray;
			global::Belrelio.Diagrams.UI.Resource.Style.CustomDialogTheme = global::FloorPlans.Resource.Style.CustomDialogTheme;
			global::Belrelio.Diagrams.UI.Resource.Style.EditNumberStyle = global::FloorPlans.Resource.Style.EditNumberStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.EditTextStyle = global::FloorPlans.Resource.Style.EditTextStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.ErrorLabelStyle = global::FloorPlans.Resource.Style.ErrorLabelStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.GrapholiteTheme = global::FloorPlans.Resource.Style.GrapholiteTheme;
			global::Belrelio.Diagrams.UI.Resource.Style.GrapholiteTheme_Splash = global::FloorPlans.Resource.Style.GrapholiteTheme_Splash;
			global::Belrelio.Diagrams.UI.Resource.Style.GridRowStyle = global::FloorPlans.Resource.Style.GridRowStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.GridStyle = global::FloorPlans.Resource.Style.GridStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.GroupStyle = global::FloorPlans.Resource.Style.GroupStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.HeaderStyle = global::FloorPlans.Resource.Style.HeaderStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.ImageButtonStyle = global::FloorPlans.Resource.Style.ImageButtonStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.Label = global::FloorPlans.Resource.Style.Label;
			global::Belrelio.Diagrams.UI.Resource.Style.LabelStyle = global::FloorPlans.Resource.Style.LabelStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.LinkStyle = global::FloorPlans.Resource.Style.LinkStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.MetricStyle = global::FloorPlans.Resource.Style.MetricStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.NumberEditStyle = global::FloorPlans.Resource.Style.NumberEditStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.PGGroupStyle = global::FloorPlans.Resource.Style.PGGroupStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.PageImageButtonStyle = global::FloorPlans.Resource.Style.PageImageButtonStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.PageImageStyle = global::FloorPlans.Resource.Style.PageImageStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.PanelImageButtonStyle = global::FloorPlans.Resource.Style.PanelImageButtonStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.RoundButtonStyle = global::FloorPlans.Resource.Style.RoundButtonStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.SwitchStyle = global::FloorPlans.Resource.Style.SwitchStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.TrialButtonStyle = global::FloorPlans.Resource.Style.TrialButtonStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.ValueEditStyle = global::FloorPlans.Resource.Style.ValueEditStyle;
			global::Belrelio.Diagrams.UI.Resource.Style.ValueStyle = global::FloorPlans.Resource.Style.ValueStyle;
			global::Belrelio.Diagrams.UI.Resource.Style._CommonButtonBase = global::FloorPlans.Resource.Style._CommonButtonBase;
			global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes;
			global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_ImageName;
			global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_android_src = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_src;
			global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_android_text = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_text;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes = global::FloorPlans.Resource.Styleable.BButtonAttributes;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_android_checkable = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checkable;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_android_checked = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checked;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_font = global::FloorPlans.Resource.Styleable.BButtonAttributes_font;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_radio = global::FloorPlans.Resource.Styleable.BButtonAttributes_radio;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes = global::FloorPlans.Resource.Styleable.BindingAttributes;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action = global::FloorPlans.Resource.Styleable.BindingAttributes_Action;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action1;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action2;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action3;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind1;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind2;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind3;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind4 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind4;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Command = global::FloorPlans.Resource.Styleable.BindingAttributes_Command;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_TabInit = global::FloorPlans.Resource.Styleable.BindingAttributes_TabInit;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_TabPage = global::FloorPlans.Resource.Styleable.BindingAttributes_TabPage;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value = global::FloorPlans.Resource.Styleable.BindingAttributes_Value;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value1;
			global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value2;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes = global::FloorPlans.Resource.Styleable.MenuAttributes;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Checkable = global::FloorPlans.Resource.Styleable.MenuAttributes_Checkable;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Checked = global::FloorPlans.Resource.Styleable.MenuAttributes_Checked;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Click = global::FloorPlans.Resource.Styleable.MenuAttributes_Click;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_CustomView = global::FloorPlans.Resource.Styleable.MenuAttributes_CustomView;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Enabled = global::FloorPlans.Resource.Styleable.MenuAttributes_Enabled;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_android_showAsAction = global::FloorPlans.Resource.Styleable.MenuAttributes_android_showAsAction;
			global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_android_title = global::FloorPlans.Resource.Styleable.MenuAttributes_android_title;
			global::Belrelio.Core.Resource.Attribute.Action = global::FloorPlans.Resource.Attribute.Action;
			global::Belrelio.Core.Resource.Attribute.Action1 = global::FloorPlans.Resource.Attribute.Action1;
			global::Belrelio.Core.Resource.Attribute.Action2 = global::FloorPlans.Resource.Attribute.Action2;
			global::Belrelio.Core.Resource.Attribute.Action3 = global::FloorPlans.Resource.Attribute.Action3;
			global::Belrelio.Core.Resource.Attribute.Bind = global::FloorPlans.Resource.Attribute.Bind;
			global::Belrelio.Core.Resource.Attribute.Bind1 = global::FloorPlans.Resource.Attribute.Bind1;
			global::Belrelio.Core.Resource.Attribute.Bind2 = global::FloorPlans.Resource.Attribute.Bind2;
			global::Belrelio.Core.Resource.Attribute.Bind3 = global::FloorPlans.Resource.Attribute.Bind3;
			global::Belrelio.Core.Resource.Attribute.Bind4 = global::FloorPlans.Resource.Attribute.Bind4;
			global::Belrelio.Core.Resource.Attribute.Checkable = global::FloorPlans.Resource.Attribute.Checkable;
			global::Belrelio.Core.Resource.Attribute.Checked = global::FloorPlans.Resource.Attribute.Checked;
			global::Belrelio.Core.Resource.Attribute.Click = global::FloorPlans.Resource.Attribute.Click;
			global::Belrelio.Core.Resource.Attribute.Command = global::FloorPlans.Resource.Attribute.Command;
			global::Belrelio.Core.Resource.Attribute.CustomView = global::FloorPlans.Resource.Attribute.CustomView;
			global::Belrelio.Core.Resource.Attribute.Enabled = global::FloorPlans.Resource.Attribute.Enabled;
			global::Belrelio.Core.Resource.Attribute.ImageName = global::FloorPlans.Resource.Attribute.ImageName;
			global::Belrelio.Core.Resource.Attribute.TabInit = global::FloorPlans.Resource.Attribute.TabInit;
			global::Belrelio.Core.Resource.Attribute.TabPage = global::FloorPlans.Resource.Attribute.TabPage;
			global::Belrelio.Core.Resource.Attribute.Value = global::FloorPlans.Resource.Attribute.Value;
			global::Belrelio.Core.Resource.Attribute.Value1 = global::FloorPlans.Resource.Attribute.Value1;
			global::Belrelio.Core.Resource.Attribute.Value2 = global::FloorPlans.Resource.Attribute.Value2;
			global::Belrelio.Core.Resource.Attribute.font = global::FloorPlans.Resource.Attribute.font;
			global::Belrelio.Core.Resource.Attribute.radio = global::FloorPlans.Resource.Attribute.radio;
			global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes;
			global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_ImageName;
			global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_android_src = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_src;
			global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_android_text = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_text;
			global::Belrelio.Core.Resource.Styleable.BButtonAttributes = global::FloorPlans.Resource.Styleable.BButtonAttributes;
			global::Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checkable = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checkable;
			global::Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checked = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checked;
			global::Belrelio.Core.Resource.Styleable.BButtonAttributes_font = global::FloorPlans.Resource.Styleable.BButtonAttributes_font;
			global::Belrelio.Core.Resource.Styleable.BButtonAttributes_radio = global::FloorPlans.Resource.Styleable.BButtonAttributes_radio;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes = global::FloorPlans.Resource.Styleable.BindingAttributes;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action = global::FloorPlans.Resource.Styleable.BindingAttributes_Action;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action1;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action2;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action3;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind1;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind2;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind3;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind4 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind4;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Command = global::FloorPlans.Resource.Styleable.BindingAttributes_Command;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_TabInit = global::FloorPlans.Resource.Styleable.BindingAttributes_TabInit;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_TabPage = global::FloorPlans.Resource.Styleable.BindingAttributes_TabPage;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value = global::FloorPlans.Resource.Styleable.BindingAttributes_Value;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value1;
			global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value2;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes = global::FloorPlans.Resource.Styleable.MenuAttributes;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_Checkable = global::FloorPlans.Resource.Styleable.MenuAttributes_Checkable;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_Checked = global::FloorPlans.Resource.Styleable.MenuAttributes_Checked;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_Click = global::FloorPlans.Resource.Styleable.MenuAttributes_Click;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_CustomView = global::FloorPlans.Resource.Styleable.MenuAttributes_CustomView;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_Enabled = global::FloorPlans.Resource.Styleable.MenuAttributes_Enabled;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_android_showAsAction = global::FloorPlans.Resource.Styleable.MenuAttributes_android_showAsAction;
			global::Belrelio.Core.Resource.Styleable.MenuAttributes_android_title = global::FloorPlans.Resource.Styleable.MenuAttributes_android_title;
			global::Belrelio.Drawing.Resource.Attribute.Action = global::FloorPlans.Resource.Attribute.Action;
			global::Belrelio.Drawing.Resource.Attribute.Action1 = global::FloorPlans.Resource.Attribute.Action1;
			global::Belrelio.Drawing.Resource.Attribute.Action2 = global::FloorPlans.Resource.Attribute.Action2;
			global::Belrelio.Drawing.Resource.Attribute.Action3 = global::FloorPlans.Resource.Attribute.Action3;
			global::Belrelio.Drawing.Resource.Attribute.Bind = global::FloorPlans.Resource.Attribute.Bind;
			global::Belrelio.Drawing.Resource.Attribute.Bind1 = global::FloorPlans.Resource.Attribute.Bind1;
			global::Belrelio.Drawing.Resource.Attribute.Bind2 = global::FloorPlans.Resource.Attribute.Bind2;
			global::Belrelio.Drawing.Resource.Attribute.Bind3 = global::FloorPlans.Resource.Attribute.Bind3;
			global::Belrelio.Drawing.Resource.Attribute.Bind4 = global::FloorPlans.Resource.Attribute.Bind4;
			global::Belrelio.Drawing.Resource.Attribute.Checkable = global::FloorPlans.Resource.Attribute.Checkable;
			global::Belrelio.Drawing.Resource.Attribute.Checked = global::FloorPlans.Resource.Attribute.Checked;
			global::Belrelio.Drawing.Resource.Attribute.Click = global::FloorPlans.Resource.Attribute.Click;
			global::Belrelio.Drawing.Resource.Attribute.Command = global::FloorPlans.Resource.Attribute.Command;
			global::Belrelio.Drawing.Resource.Attribute.CustomView = global::FloorPlans.Resource.Attribute.CustomView;
			global::Belrelio.Drawing.Resource.Attribute.Enabled = global::FloorPlans.Resource.Attribute.Enabled;
			global::Belrelio.Drawing.Resource.Attribute.ImageName = global::FloorPlans.Resource.Attribute.ImageName;
			global::Belrelio.Drawing.Resource.Attribute.TabInit = global::FloorPlans.Resource.Attribute.TabInit;
			global::Belrelio.Drawing.Resource.Attribute.TabPage = global::FloorPlans.Resource.Attribute.TabPage;
			global::Belrelio.Drawing.Resource.Attribute.Value = global::FloorPlans.Resource.Attribute.Value;
			global::Belrelio.Drawing.Resource.Attribute.Value1 = global::FloorPlans.Resource.Attribute.Value1;
			global::Belrelio.Drawing.Resource.Attribute.Value2 = global::FloorPlans.Resource.Attribute.Value2;
			global::Belrelio.Drawing.Resource.Attribute.font = global::FloorPlans.Resource.Attribute.font;
			global::Belrelio.Drawing.Resource.Attribute.radio = global::FloorPlans.Resource.Attribute.radio;
			global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes;
			global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_ImageName;
			global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_android_src = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_src;
			global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_android_text = global::FloorPlans.Resource.Styleable.ActionBarButtonAttributes_android_text;
			global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes = global::FloorPlans.Resource.Styleable.BButtonAttributes;
			global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_android_checkable = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checkable;
			global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_android_checked = global::FloorPlans.Resource.Styleable.BButtonAttributes_android_checked;
			global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_font = global::FloorPlans.Resource.Styleable.BButtonAttributes_font;
			global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_radio = global::FloorPlans.Resource.Styleable.BButtonAttributes_radio;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes = global::FloorPlans.Resource.Styleable.BindingAttributes;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action = global::FloorPlans.Resource.Styleable.BindingAttributes_Action;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action1;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action2;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Action3;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind1;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind2;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind3 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind3;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind4 = global::FloorPlans.Resource.Styleable.BindingAttributes_Bind4;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Command = global::FloorPlans.Resource.Styleable.BindingAttributes_Command;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_TabInit = global::FloorPlans.Resource.Styleable.BindingAttributes_TabInit;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_TabPage = global::FloorPlans.Resource.Styleable.BindingAttributes_TabPage;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value = global::FloorPlans.Resource.Styleable.BindingAttributes_Value;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value1 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value1;
			global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value2 = global::FloorPlans.Resource.Styleable.BindingAttributes_Value2;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes = global::FloorPlans.Resource.Styleable.MenuAttributes;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Checkable = global::FloorPlans.Resource.Styleable.MenuAttributes_Checkable;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Checked = global::FloorPlans.Resource.Styleable.MenuAttributes_Checked;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Click = global::FloorPlans.Resource.Styleable.MenuAttributes_Click;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_CustomView = global::FloorPlans.Resource.Styleable.MenuAttributes_CustomView;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Enabled = global::FloorPlans.Resource.Styleable.MenuAttributes_Enabled;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_android_showAsAction = global::FloorPlans.Resource.Styleable.MenuAttributes_android_showAsAction;
			global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_android_title = global::FloorPlans.Resource.Styleable.MenuAttributes_android_title;
			global::Xamarin.InAppBilling.Resource.String.library_name = global::FloorPlans.Resource.String.library_name;
		}
		
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int ImageName = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int font = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int radio = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int Bind = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int Action = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int Action1 = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int Action2 = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int Action3 = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int Bind1 = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int Bind2 = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int Bind3 = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int Bind4 = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int Value = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int Value1 = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int Value2 = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int TabInit = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int TabPage = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int Command = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int Enabled = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int Checked = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int Checkable = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int Click = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int CustomView = 2130771990;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Boolean
		{
			
			// aapt resource value: 0x7f090000
			public const int ga_autoActivityTracking = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int ga_reportUncaughtExceptions = 2131296257;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f070000
			public const int red = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int green = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int blue = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int whiteBackground = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int blueBackground = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int dialogBoxTitleBackground = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int buttonHighlight = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int textFieldStroke = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int filelistBackground = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int filelistItemFocused = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int filelistItemPressed = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int fileListMediumGrayText = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int listEmptyText = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int galleryItemSelectedOverlay = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int galleryChromeBackground = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int galleryChromeTransparencyBackgroundLight = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int galleryChromeTransparencyBackgroundDark = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int localFilelistBackground = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int localListEmptyText = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int textHighlight = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int text = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int loginText = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int grayBlueishText = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int ssLoginText = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int loginButtonText = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int greenButtonText = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int redButtonText = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int grayButtonText = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int darkButtonText = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int lightBlueBackground = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int lightBlueBackground2 = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int darkBlueText = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int mediumGrayText = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int darkGrayText = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int tourText = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int tourTitleText = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int tourGrayBorder = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int tourBoxText = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int titleBarText = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int titleBarTextWhite = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int errorText = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int passcodeBackgroundOverride = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int actionBarHighlight = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int actionBarBackground = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int actionModeHighlight = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int actionModeBackground = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int photoTabBackground = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int blackBackground = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int whiteText = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int feature_popover_border = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int feature_popover_bg = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int statusBarSeparator = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int folderTitleBackground = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int folderTitleBackgroundBorder = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int translucentWhiteBackground = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int translucentBlackBackground = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int translucentWhiteText = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int translucentFileListMediumGrayText = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int passwordStrengthText = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int passwordStrengthMeterUnlit = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int passwordStrengthMeterLit = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int passwordStrengthUnlitPhone = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int passwordStrength1 = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int passwordStrength2 = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int passwordStrength3 = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int passwordStrength4 = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int ss_passwordStrengthText = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int ss_passwordStrengthMeterUnlit = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int ss_passwordStrengthMeterLit = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int album_list_cover_image_frame = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int videoIconDetailsBackground = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int barDark = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int barDarkBorder = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int barLight = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int barLightBorder = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int BackgroundColorLight = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int BackgroundColor = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int SplashBackgroundColor = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int AppBackgroundColor = 2131165262;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			// aapt resource value: 0x7f050000
			public const int dbx_action_bar_default_height = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int dbx_action_bar_icon_vertical_padding = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int dbx_action_bar_title_text_size = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int dbx_action_bar_subtitle_text_size = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int dbx_action_bar_subtitle_top_margin = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int dbx_action_bar_subtitle_bottom_margin = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int dbx_action_button_min_width = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int dbx_dropdownitem_text_padding_left = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int dbx_dropdownitem_text_padding_right = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int dbx_dropdownitem_icon_width = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int dbx_search_view_text_min_width = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int dbx_search_view_preferred_width = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int dbx_dialog_min_width_major = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int dbx_dialog_min_width_minor = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int buttonTextSize = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int appStoreInterstitialMargin = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int fileChooserButtonsPadding = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int fileChooserButtonLeft = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int fileChooserButtonRight = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int fileChooserPaddingRight = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int fileChooserPaddingLeft = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int fileChooserPaddingTop = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int fileChooserPaddingBottom = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int fileChooserTitleText = 2131034135;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int ActionBarAppIcon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int AppIconDemo = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int AppIconPro = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ButtonSeparator = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ButtonStates = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int CanvasButtonStates = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int CheckMark = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int Close = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int common_bar_light_gray_bottom = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int common_btn_green_disabled = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int common_btn_green_focused = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int common_btn_green_normal = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int common_btn_green_pressed = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int common_btn_light_gray_disabled = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int common_btn_light_gray_focused = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int common_btn_light_gray_normal = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int common_btn_light_gray_pressed = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int common_button_green = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int common_button_light_gray = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int ContextMenuPanel = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int Create = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int DocumentTabCloseButtonStates = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int DocumentTabStates = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int DocumentTreeColorSelector = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int DocumentTreeLevelSelector = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int Export = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int File = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int FloorSplashImage = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int Folder = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int FolderIcon = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int GalleryBackButton = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int Girl = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int GrapholiteFile = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int GrapholiteIcon = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int ic_launcher = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int icon_new = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int ImageFile = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int LevelClosed = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int LevelOpened = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int MenuButtonRound = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int MenuButtonStates = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int MenuPanel = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int OpenFile = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int PageButtonStates = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int PageTabStates = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int PanelButtonStates = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int PanelCanvasButtonStates = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int PanelTabButtonStates = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int Pdf = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int PurchaseDialogBackground = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int PurchaseDialogBackground1 = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int RoundBackButtonStates = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int RoundButtonStates = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int Save = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int SaveAs = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int Splash = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int SplashImage = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int StartButtonStates = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int tab_dropbox = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int tab_dropbox_inactive = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int ToolPanel = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int ToolPanelButtonStates = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int TreeViewButtonStates = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int TrialButtonStates = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int UpgradeImage = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int VisioFile = 2130837569;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f0a0000
			public const int ActionBarUp = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int ActionBarHome = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int ActionBarContent = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int ImageButton = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int TextButton = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int dbx_button_container = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int dbx_button_bar = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int dbx_main_container = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int dbx_install_title = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int dbx_separator = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int dbx_top_space = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int dbx_icon = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int dbx_install_main = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int dbx_install_sub = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int dbx_bottom_space = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int layerButton = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int dbx_bottom_bar = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int dbx_bottom_bar_cancel_button = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int dbx_bottom_bar_ok_button = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int BottomActionBar = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int UserNameText = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int SignInButton = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int SignOutButton = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int RegisterButton = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int ProfileButton = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int SaveButton = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int SaveAsButton = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int ExportButton = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int HidePanelOnActionBar = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int ImageView = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int TextView = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int ScrollView = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int FillGridView = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int ConnectionPanel = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int customPortPanel = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int DesignerView = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int DiagramView = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int UndoButton = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int RedoButton = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int SelectButton = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int ShowPanelButton = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int ShowActionBarButton = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int PanelHolderView = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int ThemeStyleView = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int ThemeListView = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int ThemeTextView = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int docTreeView = 2131361838;
			
			// aapt resource value: 0x7f0a002f
			public const int EyeDropperPanel = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int FileList = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int FormContent = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int FormProgressBar = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int FreeHandPanel = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int GalleryView = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int GalleryGrid = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int ImageName = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int Text = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int ItemImageView = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int ItemTextIcon = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int ItemTextView = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int StyleButton1 = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int FillButton = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int StrokeButton = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int DashComboBox = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int ConnectionStartCapComboBox = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int ConnectionEndCapComboBox = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int RouteComboBox = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int FontComboBox = 2131361858;
			
			// aapt resource value: 0x7f0a0043
			public const int FontSizeComboBox = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int TextFillButton = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int TextBackgroundButton = 2131361861;
			
			// aapt resource value: 0x7f0a0046
			public const int AlignLeftButton = 2131361862;
			
			// aapt resource value: 0x7f0a0047
			public const int AlignCenterButton = 2131361863;
			
			// aapt resource value: 0x7f0a0048
			public const int AlignRightButton = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int AlignTopButton = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int AlignMiddleButton = 2131361866;
			
			// aapt resource value: 0x7f0a004b
			public const int AlignBottomButton = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int hyperlinkTextBox = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int PaperSizeButton = 2131361869;
			
			// aapt resource value: 0x7f0a004e
			public const int PageOrientationComboBox = 2131361870;
			
			// aapt resource value: 0x7f0a004f
			public const int UnitComboBox = 2131361871;
			
			// aapt resource value: 0x7f0a0050
			public const int TitleTextView = 2131361872;
			
			// aapt resource value: 0x7f0a0051
			public const int FrameHolder = 2131361873;
			
			// aapt resource value: 0x7f0a0052
			public const int Panel = 2131361874;
			
			// aapt resource value: 0x7f0a0053
			public const int HidePanelButton = 2131361875;
			
			// aapt resource value: 0x7f0a0054
			public const int ArrangeButton = 2131361876;
			
			// aapt resource value: 0x7f0a0055
			public const int ObjectPropButton = 2131361877;
			
			// aapt resource value: 0x7f0a0056
			public const int PagePropButton = 2131361878;
			
			// aapt resource value: 0x7f0a0057
			public const int StencilsButton = 2131361879;
			
			// aapt resource value: 0x7f0a0058
			public const int StylePickerButton = 2131361880;
			
			// aapt resource value: 0x7f0a0059
			public const int DocumentTreeButton = 2131361881;
			
			// aapt resource value: 0x7f0a005a
			public const int StructureButton = 2131361882;
			
			// aapt resource value: 0x7f0a005b
			public const int ElementNotes = 2131361883;
			
			// aapt resource value: 0x7f0a005c
			public const int ProgressBar = 2131361884;
			
			// aapt resource value: 0x7f0a005d
			public const int SelectPanel = 2131361885;
			
			// aapt resource value: 0x7f0a005e
			public const int ShapePanel = 2131361886;
			
			// aapt resource value: 0x7f0a005f
			public const int CurrentCategoryComboBox = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int LayoutButton = 2131361888;
			
			// aapt resource value: 0x7f0a0061
			public const int EditText = 2131361889;
			
			// aapt resource value: 0x7f0a0062
			public const int CategoryLayout = 2131361890;
			
			// aapt resource value: 0x7f0a0063
			public const int GridView = 2131361891;
			
			// aapt resource value: 0x7f0a0064
			public const int ToolboxItemImageView = 2131361892;
			
			// aapt resource value: 0x7f0a0065
			public const int ToolboxItemTextView = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int TextBox = 2131361894;
			
			// aapt resource value: 0x7f0a0067
			public const int TopActionBar = 2131361895;
			
			// aapt resource value: 0x7f0a0068
			public const int DocumentListView = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int PageListView = 2131361897;
			
			// aapt resource value: 0x7f0a006a
			public const int CheckBox = 2131361898;
			
			// aapt resource value: 0x7f0a006b
			public const int VisibleButton = 2131361899;
			
			// aapt resource value: 0x7f0a006c
			public const int ObstacleButton = 2131361900;
			
			// aapt resource value: 0x7f0a006d
			public const int MessageText1 = 2131361901;
			
			// aapt resource value: 0x7f0a006e
			public const int MessageText2 = 2131361902;
			
			// aapt resource value: 0x7f0a006f
			public const int ZoomPanel = 2131361903;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f060000
			public const int dbx_max_action_buttons = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int ga_dispatchPeriod = 2131099649;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int ActionBar = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ActionBarButton = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int app_store_interstitial = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ArrangeView = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int bottom_bar_light = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int bottom_buttons_light = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int BottomActionBar = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int CategoryEditorView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int ChangeEMailModel = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int ChangePasswordModel = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int ChartImage = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int ColorPickerView = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int ComboBoxElement = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ConnectLayout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int CouponModel = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CustomPortLayout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int DesignerForm = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int DocumentTab = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int DocumentTheme = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int DocumentTreeView = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int ExportForm = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int EyeDropperLayout = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int FileItem = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int FilePickerActionBar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int FilePickerForm = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int FillPickerView = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int Form = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int FreeHandLayout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int GalleryForm = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int GalleryGroup = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int HActionBarButton = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int LoginModel = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int MenuButton = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int MenuItem = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int MenuView = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int NotesView = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ObjectPropertiesView = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int PagePropertiesView = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int PageTab = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int PanelFrame = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int PanelView = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int PaperSizeView = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int ProfileModel = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Progress = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int RecentForm = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int RecoverPasswordModel = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int RegistrationModel = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int SelectLayout = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int ShapeLayout = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int StencilsView = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int StructureView = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int StylePickerView = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int TextDialog = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int TextEditor = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int ThemePickerView = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int ToolboxCategoryView = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int ToolboxItemView = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int ToolboxSingleCategoryView = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int TopActionBar = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int TreeViewElementView = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int UpgradeDialog = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int UpgradeForm = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int UpgradeViewModel = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int ZoomLayout = 2130903103;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040000
			public const int library_name = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int dbx_install_main = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int dbx_install_sub = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int dbx_install = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int dbx_install_button_ok = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int dbx_install_button_cancel = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int dbx_update_main = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int dbx_update_sub = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int dbx_update = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int dbx_update_button_ok = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int ApplicationName = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int ga_trackingId = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int Grapholite_GrapholiteActivity = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int Grapholite_GrapholiteMainActivity = 2130968589;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f080000
			public const int AppBaseTheme = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int AppTheme = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int BottomBar = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int BottomBarContainer = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int _CommonButtonBase = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int CommonButtonGreen = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int CommonButtonLightGray = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int GrapholiteTheme = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int GrapholiteTheme_Splash = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int CustomDialogTheme = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int GridRowStyle = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int Label = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int EditTextStyle = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int EditNumberStyle = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int GroupStyle = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int TrialButtonStyle = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int ImageButtonStyle = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int PanelImageButtonStyle = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int PageImageStyle = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int RoundButtonStyle = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int PageImageButtonStyle = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int GridStyle = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int HeaderStyle = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int PGGroupStyle = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int LabelStyle = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int ErrorLabelStyle = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int LinkStyle = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public const int SwitchStyle = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int ValueStyle = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int ComboBoxStyle = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int ValueEditStyle = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int NumberEditStyle = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int MetricStyle = 2131230752;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			// aapt resource value: { 0x01010119,0x0101014f,0x7f010000 }
			public static int[] ActionBarButtonAttributes = new int[] {
					16843033,
					16843087,
					2130771968};
			
			// aapt resource value: 0
			public const int ActionBarButtonAttributes_android_src = 0;
			
			// aapt resource value: 1
			public const int ActionBarButtonAttributes_android_text = 1;
			
			// aapt resource value: 2
			public const int ActionBarButtonAttributes_ImageName = 2;
			
			// aapt resource value: { 0x01010106,0x010101e5,0x7f010001,0x7f010002 }
			public static int[] BButtonAttributes = new int[] {
					16843014,
					16843237,
					2130771969,
					2130771970};
			
			// aapt resource value: 1
			public const int BButtonAttributes_android_checkable = 1;
			
			// aapt resource value: 0
			public const int BButtonAttributes_android_checked = 0;
			
			// aapt resource value: 2
			public const int BButtonAttributes_font = 2;
			
			// aapt resource value: 3
			public const int BButtonAttributes_radio = 3;
			
			// aapt resource value: { 0x7f010003,0x7f010004,0x7f010005,0x7f010006,0x7f010007,0x7f010008,0x7f010009,0x7f01000a,0x7f01000b,0x7f01000c,0x7f01000d,0x7f01000e,0x7f01000f,0x7f010010,0x7f010011 }
			public static int[] BindingAttributes = new int[] {
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985};
			
			// aapt resource value: 0
			public const int BindingAttributes_Bind = 0;
			
			// aapt resource value: 1
			public const int BindingAttributes_Action = 1;
			
			// aapt resource value: 2
			public const int BindingAttributes_Action1 = 2;
			
			// aapt resource value: 3
			public const int BindingAttributes_Action2 = 3;
			
			// aapt resource value: 4
			public const int BindingAttributes_Action3 = 4;
			
			// aapt resource value: 5
			public const int BindingAttributes_Bind1 = 5;
			
			// aapt resource value: 6
			public const int BindingAttributes_Bind2 = 6;
			
			// aapt resource value: 7
			public const int BindingAttributes_Bind3 = 7;
			
			// aapt resource value: 8
			public const int BindingAttributes_Bind4 = 8;
			
			// aapt resource value: 9
			public const int BindingAttributes_Value = 9;
			
			// aapt resource value: 10
			public const int BindingAttributes_Value1 = 10;
			
			// aapt resource value: 11
			public const int BindingAttributes_Value2 = 11;
			
			// aapt resource value: 12
			public const int BindingAttributes_TabInit = 12;
			
			// aapt resource value: 13
			public const int BindingAttributes_TabPage = 13;
			
			// aapt resource value: 14
			public const int BindingAttributes_Command = 14;
			
			// aapt resource value: { 0x010101e1,0x010102d9,0x7f010012,0x7f010013,0x7f010014,0x7f010015,0x7f010016 }
			public static int[] MenuAttributes = new int[] {
					16843233,
					16843481,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990};
			
			// aapt resource value: 0
			public const int MenuAttributes_android_title = 0;
			
			// aapt resource value: 1
			public const int MenuAttributes_android_showAsAction = 1;
			
			// aapt resource value: 2
			public const int MenuAttributes_Enabled = 2;
			
			// aapt resource value: 3
			public const int MenuAttributes_Checked = 3;
			
			// aapt resource value: 4
			public const int MenuAttributes_Checkable = 4;
			
			// aapt resource value: 5
			public const int MenuAttributes_Click = 5;
			
			// aapt resource value: 6
			public const int MenuAttributes_CustomView = 6;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}

#pragma warning restore 1591
