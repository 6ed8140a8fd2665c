#pragma warning disable 1591

namespace Belrelio.Diagrams.UI {
	
	
	/// <summary>Ресурс</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public Resource() {
		}
		
		public class Attribute {
			
			public static int Action;
			
			public static int Action1;
			
			public static int Action2;
			
			public static int Action3;
			
			public static int Bind;
			
			public static int Bind1;
			
			public static int Bind2;
			
			public static int Bind3;
			
			public static int Bind4;
			
			public static int Checkable;
			
			public static int Checked;
			
			public static int Click;
			
			public static int Command;
			
			public static int CustomView;
			
			public static int Enabled;
			
			public static int ImageName;
			
			public static int TabInit;
			
			public static int TabPage;
			
			public static int Value;
			
			public static int Value1;
			
			public static int Value2;
			
			public static int font;
			
			public static int radio;
			
			static Attribute() {
				Action = 2130771972;
				Action1 = 2130771973;
				Action2 = 2130771974;
				Action3 = 2130771975;
				Bind = 2130771971;
				Bind1 = 2130771976;
				Bind2 = 2130771977;
				Bind3 = 2130771978;
				Bind4 = 2130771979;
				Checkable = 2130771988;
				Checked = 2130771987;
				Click = 2130771989;
				Command = 2130771985;
				CustomView = 2130771990;
				Enabled = 2130771986;
				ImageName = 2130771968;
				TabInit = 2130771983;
				TabPage = 2130771984;
				Value = 2130771980;
				Value1 = 2130771981;
				Value2 = 2130771982;
				font = 2130771969;
				radio = 2130771970;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			public static int AppBackgroundColor;
			
			public static int BackgroundColor;
			
			public static int BackgroundColorLight;
			
			public static int SplashBackgroundColor;
			
			public static int actionBarBackground;
			
			public static int actionBarHighlight;
			
			public static int actionModeBackground;
			
			public static int actionModeHighlight;
			
			public static int album_list_cover_image_frame;
			
			public static int barDark;
			
			public static int barDarkBorder;
			
			public static int barLight;
			
			public static int barLightBorder;
			
			public static int blackBackground;
			
			public static int blue;
			
			public static int blueBackground;
			
			public static int buttonHighlight;
			
			public static int darkBlueText;
			
			public static int darkButtonText;
			
			public static int darkGrayText;
			
			public static int dialogBoxTitleBackground;
			
			public static int errorText;
			
			public static int feature_popover_bg;
			
			public static int feature_popover_border;
			
			public static int fileListMediumGrayText;
			
			public static int filelistBackground;
			
			public static int filelistItemFocused;
			
			public static int filelistItemPressed;
			
			public static int folderTitleBackground;
			
			public static int folderTitleBackgroundBorder;
			
			public static int galleryChromeBackground;
			
			public static int galleryChromeTransparencyBackgroundDark;
			
			public static int galleryChromeTransparencyBackgroundLight;
			
			public static int galleryItemSelectedOverlay;
			
			public static int grayBlueishText;
			
			public static int grayButtonText;
			
			public static int green;
			
			public static int greenButtonText;
			
			public static int lightBlueBackground;
			
			public static int lightBlueBackground2;
			
			public static int listEmptyText;
			
			public static int localFilelistBackground;
			
			public static int localListEmptyText;
			
			public static int loginButtonText;
			
			public static int loginText;
			
			public static int mediumGrayText;
			
			public static int passcodeBackgroundOverride;
			
			public static int passwordStrength1;
			
			public static int passwordStrength2;
			
			public static int passwordStrength3;
			
			public static int passwordStrength4;
			
			public static int passwordStrengthMeterLit;
			
			public static int passwordStrengthMeterUnlit;
			
			public static int passwordStrengthText;
			
			public static int passwordStrengthUnlitPhone;
			
			public static int photoTabBackground;
			
			public static int red;
			
			public static int redButtonText;
			
			public static int ssLoginText;
			
			public static int ss_passwordStrengthMeterLit;
			
			public static int ss_passwordStrengthMeterUnlit;
			
			public static int ss_passwordStrengthText;
			
			public static int statusBarSeparator;
			
			public static int text;
			
			public static int textFieldStroke;
			
			public static int textHighlight;
			
			public static int titleBarText;
			
			public static int titleBarTextWhite;
			
			public static int tourBoxText;
			
			public static int tourGrayBorder;
			
			public static int tourText;
			
			public static int tourTitleText;
			
			public static int translucentBlackBackground;
			
			public static int translucentFileListMediumGrayText;
			
			public static int translucentWhiteBackground;
			
			public static int translucentWhiteText;
			
			public static int videoIconDetailsBackground;
			
			public static int whiteBackground;
			
			public static int whiteText;
			
			static Color() {
				AppBackgroundColor = 2131165262;
				BackgroundColor = 2131165260;
				BackgroundColorLight = 2131165259;
				SplashBackgroundColor = 2131165261;
				actionBarBackground = 2131165227;
				actionBarHighlight = 2131165226;
				actionModeBackground = 2131165229;
				actionModeHighlight = 2131165228;
				album_list_cover_image_frame = 2131165253;
				barDark = 2131165255;
				barDarkBorder = 2131165256;
				barLight = 2131165257;
				barLightBorder = 2131165258;
				blackBackground = 2131165231;
				blue = 2131165186;
				blueBackground = 2131165188;
				buttonHighlight = 2131165190;
				darkBlueText = 2131165215;
				darkButtonText = 2131165212;
				darkGrayText = 2131165217;
				dialogBoxTitleBackground = 2131165189;
				errorText = 2131165224;
				feature_popover_bg = 2131165234;
				feature_popover_border = 2131165233;
				fileListMediumGrayText = 2131165195;
				filelistBackground = 2131165192;
				filelistItemFocused = 2131165193;
				filelistItemPressed = 2131165194;
				folderTitleBackground = 2131165236;
				folderTitleBackgroundBorder = 2131165237;
				galleryChromeBackground = 2131165198;
				galleryChromeTransparencyBackgroundDark = 2131165200;
				galleryChromeTransparencyBackgroundLight = 2131165199;
				galleryItemSelectedOverlay = 2131165197;
				grayBlueishText = 2131165206;
				grayButtonText = 2131165211;
				green = 2131165185;
				greenButtonText = 2131165209;
				lightBlueBackground = 2131165213;
				lightBlueBackground2 = 2131165214;
				listEmptyText = 2131165196;
				localFilelistBackground = 2131165201;
				localListEmptyText = 2131165202;
				loginButtonText = 2131165208;
				loginText = 2131165205;
				mediumGrayText = 2131165216;
				passcodeBackgroundOverride = 2131165225;
				passwordStrength1 = 2131165246;
				passwordStrength2 = 2131165247;
				passwordStrength3 = 2131165248;
				passwordStrength4 = 2131165249;
				passwordStrengthMeterLit = 2131165244;
				passwordStrengthMeterUnlit = 2131165243;
				passwordStrengthText = 2131165242;
				passwordStrengthUnlitPhone = 2131165245;
				photoTabBackground = 2131165230;
				red = 2131165184;
				redButtonText = 2131165210;
				ssLoginText = 2131165207;
				ss_passwordStrengthMeterLit = 2131165252;
				ss_passwordStrengthMeterUnlit = 2131165251;
				ss_passwordStrengthText = 2131165250;
				statusBarSeparator = 2131165235;
				text = 2131165204;
				textFieldStroke = 2131165191;
				textHighlight = 2131165203;
				titleBarText = 2131165222;
				titleBarTextWhite = 2131165223;
				tourBoxText = 2131165221;
				tourGrayBorder = 2131165220;
				tourText = 2131165218;
				tourTitleText = 2131165219;
				translucentBlackBackground = 2131165239;
				translucentFileListMediumGrayText = 2131165241;
				translucentWhiteBackground = 2131165238;
				translucentWhiteText = 2131165240;
				videoIconDetailsBackground = 2131165254;
				whiteBackground = 2131165187;
				whiteText = 2131165232;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			public static int appStoreInterstitialMargin;
			
			public static int buttonTextSize;
			
			public static int dbx_action_bar_default_height;
			
			public static int dbx_action_bar_icon_vertical_padding;
			
			public static int dbx_action_bar_subtitle_bottom_margin;
			
			public static int dbx_action_bar_subtitle_text_size;
			
			public static int dbx_action_bar_subtitle_top_margin;
			
			public static int dbx_action_bar_title_text_size;
			
			public static int dbx_action_button_min_width;
			
			public static int dbx_dialog_min_width_major;
			
			public static int dbx_dialog_min_width_minor;
			
			public static int dbx_dropdownitem_icon_width;
			
			public static int dbx_dropdownitem_text_padding_left;
			
			public static int dbx_dropdownitem_text_padding_right;
			
			public static int dbx_search_view_preferred_width;
			
			public static int dbx_search_view_text_min_width;
			
			public static int fileChooserButtonLeft;
			
			public static int fileChooserButtonRight;
			
			public static int fileChooserButtonsPadding;
			
			public static int fileChooserPaddingBottom;
			
			public static int fileChooserPaddingLeft;
			
			public static int fileChooserPaddingRight;
			
			public static int fileChooserPaddingTop;
			
			public static int fileChooserTitleText;
			
			static Dimension() {
				appStoreInterstitialMargin = 2131034127;
				buttonTextSize = 2131034126;
				dbx_action_bar_default_height = 2131034112;
				dbx_action_bar_icon_vertical_padding = 2131034113;
				dbx_action_bar_subtitle_bottom_margin = 2131034117;
				dbx_action_bar_subtitle_text_size = 2131034115;
				dbx_action_bar_subtitle_top_margin = 2131034116;
				dbx_action_bar_title_text_size = 2131034114;
				dbx_action_button_min_width = 2131034118;
				dbx_dialog_min_width_major = 2131034124;
				dbx_dialog_min_width_minor = 2131034125;
				dbx_dropdownitem_icon_width = 2131034121;
				dbx_dropdownitem_text_padding_left = 2131034119;
				dbx_dropdownitem_text_padding_right = 2131034120;
				dbx_search_view_preferred_width = 2131034123;
				dbx_search_view_text_min_width = 2131034122;
				fileChooserButtonLeft = 2131034129;
				fileChooserButtonRight = 2131034130;
				fileChooserButtonsPadding = 2131034128;
				fileChooserPaddingBottom = 2131034134;
				fileChooserPaddingLeft = 2131034132;
				fileChooserPaddingRight = 2131034131;
				fileChooserPaddingTop = 2131034133;
				fileChooserTitleText = 2131034135;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			public static int ActionBarAppIcon;
			
			public static int AppIconDemo;
			
			public static int AppIconPro;
			
			public static int ButtonSeparator;
			
			public static int ButtonStates;
			
			public static int CanvasButtonStates;
			
			public static int CheckMark;
			
			public static int Close;
			
			public static int common_bar_light_gray_bottom;
			
			public static int common_btn_green_disabled;
			
			public static int common_btn_green_focused;
			
			public static int common_btn_green_normal;
			
			public static int common_btn_green_pressed;
			
			public static int common_btn_light_gray_disabled;
			
			public static int common_btn_light_gray_focused;
			
			public static int common_btn_light_gray_normal;
			
			public static int common_btn_light_gray_pressed;
			
			public static int common_button_green;
			
			public static int common_button_light_gray;
			
			public static int ContextMenuPanel;
			
			public static int Create;
			
			public static int DocumentTabCloseButtonStates;
			
			public static int DocumentTabStates;
			
			public static int DocumentTreeColorSelector;
			
			public static int DocumentTreeLevelSelector;
			
			public static int Export;
			
			public static int File;
			
			public static int Folder;
			
			public static int FolderIcon;
			
			public static int GalleryBackButton;
			
			public static int Girl;
			
			public static int GrapholiteFile;
			
			public static int GrapholiteIcon;
			
			public static int ic_launcher;
			
			public static int icon_new;
			
			public static int ImageFile;
			
			public static int LevelClosed;
			
			public static int LevelOpened;
			
			public static int MenuButtonRound;
			
			public static int MenuButtonStates;
			
			public static int MenuPanel;
			
			public static int OpenFile;
			
			public static int PageButtonStates;
			
			public static int PageTabStates;
			
			public static int PanelButtonStates;
			
			public static int PanelCanvasButtonStates;
			
			public static int PanelTabButtonStates;
			
			public static int Pdf;
			
			public static int PurchaseDialogBackground;
			
			public static int PurchaseDialogBackground1;
			
			public static int RoundBackButtonStates;
			
			public static int RoundButtonStates;
			
			public static int Save;
			
			public static int SaveAs;
			
			public static int Splash;
			
			public static int SplashImage;
			
			public static int StartButtonStates;
			
			public static int tab_dropbox;
			
			public static int tab_dropbox_inactive;
			
			public static int ToolPanel;
			
			public static int ToolPanelButtonStates;
			
			public static int TreeViewButtonStates;
			
			public static int TrialButtonStates;
			
			public static int UpgradeImage;
			
			public static int VisioFile;
			
			static Drawable() {
				ActionBarAppIcon = 2130837504;
				AppIconDemo = 2130837505;
				AppIconPro = 2130837506;
				ButtonSeparator = 2130837507;
				ButtonStates = 2130837508;
				CanvasButtonStates = 2130837509;
				CheckMark = 2130837510;
				Close = 2130837511;
				common_bar_light_gray_bottom = 2130837512;
				common_btn_green_disabled = 2130837513;
				common_btn_green_focused = 2130837514;
				common_btn_green_normal = 2130837515;
				common_btn_green_pressed = 2130837516;
				common_btn_light_gray_disabled = 2130837517;
				common_btn_light_gray_focused = 2130837518;
				common_btn_light_gray_normal = 2130837519;
				common_btn_light_gray_pressed = 2130837520;
				common_button_green = 2130837521;
				common_button_light_gray = 2130837522;
				ContextMenuPanel = 2130837523;
				Create = 2130837524;
				DocumentTabCloseButtonStates = 2130837525;
				DocumentTabStates = 2130837526;
				DocumentTreeColorSelector = 2130837527;
				DocumentTreeLevelSelector = 2130837528;
				Export = 2130837529;
				File = 2130837530;
				Folder = 2130837531;
				FolderIcon = 2130837532;
				GalleryBackButton = 2130837533;
				Girl = 2130837534;
				GrapholiteFile = 2130837535;
				GrapholiteIcon = 2130837536;
				ic_launcher = 2130837537;
				icon_new = 2130837538;
				ImageFile = 2130837539;
				LevelClosed = 2130837540;
				LevelOpened = 2130837541;
				MenuButtonRound = 2130837542;
				MenuButtonStates = 2130837543;
				MenuPanel = 2130837544;
				OpenFile = 2130837545;
				PageButtonStates = 2130837546;
				PageTabStates = 2130837547;
				PanelButtonStates = 2130837548;
				PanelCanvasButtonStates = 2130837549;
				PanelTabButtonStates = 2130837550;
				Pdf = 2130837551;
				PurchaseDialogBackground = 2130837552;
				PurchaseDialogBackground1 = 2130837553;
				RoundBackButtonStates = 2130837554;
				RoundButtonStates = 2130837555;
				Save = 2130837556;
				SaveAs = 2130837557;
				Splash = 2130837558;
				SplashImage = 2130837559;
				StartButtonStates = 2130837560;
				tab_dropbox = 2130837561;
				tab_dropbox_inactive = 2130837562;
				ToolPanel = 2130837563;
				ToolPanelButtonStates = 2130837564;
				TreeViewButtonStates = 2130837565;
				TrialButtonStates = 2130837566;
				UpgradeImage = 2130837567;
				VisioFile = 2130837568;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public static int ActionBarContent;
			
			public static int ActionBarHome;
			
			public static int ActionBarUp;
			
			public static int AlignBottomButton;
			
			public static int AlignCenterButton;
			
			public static int AlignLeftButton;
			
			public static int AlignMiddleButton;
			
			public static int AlignRightButton;
			
			public static int AlignTopButton;
			
			public static int ArrangeButton;
			
			public static int BottomActionBar;
			
			public static int CategoryLayout;
			
			public static int CheckBox;
			
			public static int ConnectionEndCapComboBox;
			
			public static int ConnectionPanel;
			
			public static int ConnectionStartCapComboBox;
			
			public static int CurrentCategoryComboBox;
			
			public static int DashComboBox;
			
			public static int DesignerView;
			
			public static int DiagramView;
			
			public static int DocumentListView;
			
			public static int DocumentTreeButton;
			
			public static int EditText;
			
			public static int ElementNotes;
			
			public static int ExportButton;
			
			public static int EyeDropperPanel;
			
			public static int FileList;
			
			public static int FillButton;
			
			public static int FillGridView;
			
			public static int FontComboBox;
			
			public static int FontSizeComboBox;
			
			public static int FormContent;
			
			public static int FormProgressBar;
			
			public static int FrameHolder;
			
			public static int FreeHandPanel;
			
			public static int GalleryGrid;
			
			public static int GalleryView;
			
			public static int GridView;
			
			public static int HidePanelButton;
			
			public static int HidePanelOnActionBar;
			
			public static int ImageButton;
			
			public static int ImageName;
			
			public static int ImageView;
			
			public static int ItemImageView;
			
			public static int ItemTextIcon;
			
			public static int ItemTextView;
			
			public static int LayoutButton;
			
			public static int MessageText1;
			
			public static int MessageText2;
			
			public static int ObjectPropButton;
			
			public static int ObstacleButton;
			
			public static int PageListView;
			
			public static int PageOrientationComboBox;
			
			public static int PagePropButton;
			
			public static int Panel;
			
			public static int PanelHolderView;
			
			public static int PaperSizeButton;
			
			public static int ProfileButton;
			
			public static int ProgressBar;
			
			public static int RedoButton;
			
			public static int RegisterButton;
			
			public static int RouteComboBox;
			
			public static int SaveAsButton;
			
			public static int SaveButton;
			
			public static int ScrollView;
			
			public static int SelectButton;
			
			public static int SelectPanel;
			
			public static int ShapePanel;
			
			public static int ShowActionBarButton;
			
			public static int ShowPanelButton;
			
			public static int SignInButton;
			
			public static int SignOutButton;
			
			public static int StencilsButton;
			
			public static int StrokeButton;
			
			public static int StructureButton;
			
			public static int StyleButton1;
			
			public static int StylePickerButton;
			
			public static int Text;
			
			public static int TextBackgroundButton;
			
			public static int TextBox;
			
			public static int TextButton;
			
			public static int TextFillButton;
			
			public static int TextView;
			
			public static int ThemeListView;
			
			public static int ThemeStyleView;
			
			public static int ThemeTextView;
			
			public static int TitleTextView;
			
			public static int ToolboxItemImageView;
			
			public static int ToolboxItemTextView;
			
			public static int TopActionBar;
			
			public static int UndoButton;
			
			public static int UnitComboBox;
			
			public static int UserNameText;
			
			public static int VisibleButton;
			
			public static int ZoomPanel;
			
			public static int customPortPanel;
			
			public static int dbx_bottom_bar;
			
			public static int dbx_bottom_bar_cancel_button;
			
			public static int dbx_bottom_bar_ok_button;
			
			public static int dbx_bottom_space;
			
			public static int dbx_button_bar;
			
			public static int dbx_button_container;
			
			public static int dbx_icon;
			
			public static int dbx_install_main;
			
			public static int dbx_install_sub;
			
			public static int dbx_install_title;
			
			public static int dbx_main_container;
			
			public static int dbx_separator;
			
			public static int dbx_top_space;
			
			public static int docTreeView;
			
			public static int hyperlinkTextBox;
			
			public static int layerButton;
			
			static Id() {
				ActionBarContent = 2131296258;
				ActionBarHome = 2131296257;
				ActionBarUp = 2131296256;
				AlignBottomButton = 2131296331;
				AlignCenterButton = 2131296327;
				AlignLeftButton = 2131296326;
				AlignMiddleButton = 2131296330;
				AlignRightButton = 2131296328;
				AlignTopButton = 2131296329;
				ArrangeButton = 2131296340;
				BottomActionBar = 2131296275;
				CategoryLayout = 2131296354;
				CheckBox = 2131296362;
				ConnectionEndCapComboBox = 2131296320;
				ConnectionPanel = 2131296289;
				ConnectionStartCapComboBox = 2131296319;
				CurrentCategoryComboBox = 2131296351;
				DashComboBox = 2131296318;
				DesignerView = 2131296291;
				DiagramView = 2131296292;
				DocumentListView = 2131296360;
				DocumentTreeButton = 2131296345;
				EditText = 2131296353;
				ElementNotes = 2131296347;
				ExportButton = 2131296283;
				EyeDropperPanel = 2131296303;
				FileList = 2131296304;
				FillButton = 2131296316;
				FillGridView = 2131296288;
				FontComboBox = 2131296322;
				FontSizeComboBox = 2131296323;
				FormContent = 2131296305;
				FormProgressBar = 2131296306;
				FrameHolder = 2131296337;
				FreeHandPanel = 2131296307;
				GalleryGrid = 2131296309;
				GalleryView = 2131296308;
				GridView = 2131296355;
				HidePanelButton = 2131296339;
				HidePanelOnActionBar = 2131296284;
				ImageButton = 2131296259;
				ImageName = 2131296310;
				ImageView = 2131296285;
				ItemImageView = 2131296312;
				ItemTextIcon = 2131296313;
				ItemTextView = 2131296314;
				LayoutButton = 2131296352;
				MessageText1 = 2131296365;
				MessageText2 = 2131296366;
				ObjectPropButton = 2131296341;
				ObstacleButton = 2131296364;
				PageListView = 2131296361;
				PageOrientationComboBox = 2131296334;
				PagePropButton = 2131296342;
				Panel = 2131296338;
				PanelHolderView = 2131296298;
				PaperSizeButton = 2131296333;
				ProfileButton = 2131296280;
				ProgressBar = 2131296348;
				RedoButton = 2131296294;
				RegisterButton = 2131296279;
				RouteComboBox = 2131296321;
				SaveAsButton = 2131296282;
				SaveButton = 2131296281;
				ScrollView = 2131296287;
				SelectButton = 2131296295;
				SelectPanel = 2131296349;
				ShapePanel = 2131296350;
				ShowActionBarButton = 2131296297;
				ShowPanelButton = 2131296296;
				SignInButton = 2131296277;
				SignOutButton = 2131296278;
				StencilsButton = 2131296343;
				StrokeButton = 2131296317;
				StructureButton = 2131296346;
				StyleButton1 = 2131296315;
				StylePickerButton = 2131296344;
				Text = 2131296311;
				TextBackgroundButton = 2131296325;
				TextBox = 2131296358;
				TextButton = 2131296260;
				TextFillButton = 2131296324;
				TextView = 2131296286;
				ThemeListView = 2131296300;
				ThemeStyleView = 2131296299;
				ThemeTextView = 2131296301;
				TitleTextView = 2131296336;
				ToolboxItemImageView = 2131296356;
				ToolboxItemTextView = 2131296357;
				TopActionBar = 2131296359;
				UndoButton = 2131296293;
				UnitComboBox = 2131296335;
				UserNameText = 2131296276;
				VisibleButton = 2131296363;
				ZoomPanel = 2131296367;
				customPortPanel = 2131296290;
				dbx_bottom_bar = 2131296272;
				dbx_bottom_bar_cancel_button = 2131296273;
				dbx_bottom_bar_ok_button = 2131296274;
				dbx_bottom_space = 2131296270;
				dbx_button_bar = 2131296262;
				dbx_button_container = 2131296261;
				dbx_icon = 2131296267;
				dbx_install_main = 2131296268;
				dbx_install_sub = 2131296269;
				dbx_install_title = 2131296264;
				dbx_main_container = 2131296263;
				dbx_separator = 2131296265;
				dbx_top_space = 2131296266;
				docTreeView = 2131296302;
				hyperlinkTextBox = 2131296332;
				layerButton = 2131296271;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public static int dbx_max_action_buttons;
			
			static Integer() {
				dbx_max_action_buttons = 2131099648;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			public static int ActionBar;
			
			public static int ActionBarButton;
			
			public static int app_store_interstitial;
			
			public static int ArrangeView;
			
			public static int bottom_bar_light;
			
			public static int bottom_buttons_light;
			
			public static int BottomActionBar;
			
			public static int CategoryEditorView;
			
			public static int ChangeEMailModel;
			
			public static int ChangePasswordModel;
			
			public static int ChartImage;
			
			public static int ColorPickerView;
			
			public static int ComboBoxElement;
			
			public static int ConnectLayout;
			
			public static int CouponModel;
			
			public static int CustomPortLayout;
			
			public static int DesignerForm;
			
			public static int DocumentTab;
			
			public static int DocumentTheme;
			
			public static int DocumentTreeView;
			
			public static int ExportForm;
			
			public static int EyeDropperLayout;
			
			public static int FileItem;
			
			public static int FilePickerActionBar;
			
			public static int FilePickerForm;
			
			public static int FillPickerView;
			
			public static int Form;
			
			public static int FreeHandLayout;
			
			public static int GalleryForm;
			
			public static int GalleryGroup;
			
			public static int HActionBarButton;
			
			public static int LoginModel;
			
			public static int MenuButton;
			
			public static int MenuItem;
			
			public static int MenuView;
			
			public static int NotesView;
			
			public static int ObjectPropertiesView;
			
			public static int PagePropertiesView;
			
			public static int PageTab;
			
			public static int PanelFrame;
			
			public static int PanelView;
			
			public static int PaperSizeView;
			
			public static int ProfileModel;
			
			public static int Progress;
			
			public static int RecentForm;
			
			public static int RecoverPasswordModel;
			
			public static int RegistrationModel;
			
			public static int SelectLayout;
			
			public static int ShapeLayout;
			
			public static int StencilsView;
			
			public static int StructureView;
			
			public static int StylePickerView;
			
			public static int TextDialog;
			
			public static int TextEditor;
			
			public static int ThemePickerView;
			
			public static int ToolboxCategoryView;
			
			public static int ToolboxItemView;
			
			public static int ToolboxSingleCategoryView;
			
			public static int TopActionBar;
			
			public static int TreeViewElementView;
			
			public static int UpgradeDialog;
			
			public static int UpgradeForm;
			
			public static int UpgradeViewModel;
			
			public static int ZoomLayout;
			
			static Layout() {
				ActionBar = 2130903040;
				ActionBarButton = 2130903041;
				app_store_interstitial = 2130903042;
				ArrangeView = 2130903043;
				bottom_bar_light = 2130903044;
				bottom_buttons_light = 2130903045;
				BottomActionBar = 2130903046;
				CategoryEditorView = 2130903047;
				ChangeEMailModel = 2130903048;
				ChangePasswordModel = 2130903049;
				ChartImage = 2130903050;
				ColorPickerView = 2130903051;
				ComboBoxElement = 2130903052;
				ConnectLayout = 2130903053;
				CouponModel = 2130903054;
				CustomPortLayout = 2130903055;
				DesignerForm = 2130903056;
				DocumentTab = 2130903057;
				DocumentTheme = 2130903058;
				DocumentTreeView = 2130903059;
				ExportForm = 2130903060;
				EyeDropperLayout = 2130903061;
				FileItem = 2130903062;
				FilePickerActionBar = 2130903063;
				FilePickerForm = 2130903064;
				FillPickerView = 2130903065;
				Form = 2130903066;
				FreeHandLayout = 2130903067;
				GalleryForm = 2130903068;
				GalleryGroup = 2130903069;
				HActionBarButton = 2130903070;
				LoginModel = 2130903071;
				MenuButton = 2130903072;
				MenuItem = 2130903073;
				MenuView = 2130903074;
				NotesView = 2130903075;
				ObjectPropertiesView = 2130903076;
				PagePropertiesView = 2130903077;
				PageTab = 2130903078;
				PanelFrame = 2130903079;
				PanelView = 2130903080;
				PaperSizeView = 2130903081;
				ProfileModel = 2130903082;
				Progress = 2130903083;
				RecentForm = 2130903084;
				RecoverPasswordModel = 2130903085;
				RegistrationModel = 2130903086;
				SelectLayout = 2130903087;
				ShapeLayout = 2130903088;
				StencilsView = 2130903089;
				StructureView = 2130903090;
				StylePickerView = 2130903091;
				TextDialog = 2130903092;
				TextEditor = 2130903093;
				ThemePickerView = 2130903094;
				ToolboxCategoryView = 2130903095;
				ToolboxItemView = 2130903096;
				ToolboxSingleCategoryView = 2130903097;
				TopActionBar = 2130903098;
				TreeViewElementView = 2130903099;
				UpgradeDialog = 2130903100;
				UpgradeForm = 2130903101;
				UpgradeViewModel = 2130903102;
				ZoomLayout = 2130903103;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			public static int ApplicationName;
			
			public static int dbx_install;
			
			public static int dbx_install_button_cancel;
			
			public static int dbx_install_button_ok;
			
			public static int dbx_install_main;
			
			public static int dbx_install_sub;
			
			public static int dbx_update;
			
			public static int dbx_update_button_ok;
			
			public static int dbx_update_main;
			
			public static int dbx_update_sub;
			
			public static int library_name;
			
			static String() {
				ApplicationName = 2130968586;
				dbx_install = 2130968579;
				dbx_install_button_cancel = 2130968581;
				dbx_install_button_ok = 2130968580;
				dbx_install_main = 2130968577;
				dbx_install_sub = 2130968578;
				dbx_update = 2130968584;
				dbx_update_button_ok = 2130968585;
				dbx_update_main = 2130968582;
				dbx_update_sub = 2130968583;
				library_name = 2130968576;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public static int AppBaseTheme;
			
			public static int AppTheme;
			
			public static int BottomBar;
			
			public static int BottomBarContainer;
			
			public static int ComboBoxStyle;
			
			public static int CommonButtonGreen;
			
			public static int CommonButtonLightGray;
			
			public static int CustomDialogTheme;
			
			public static int EditNumberStyle;
			
			public static int EditTextStyle;
			
			public static int ErrorLabelStyle;
			
			public static int GrapholiteTheme;
			
			public static int GrapholiteTheme_Splash;
			
			public static int GridRowStyle;
			
			public static int GridStyle;
			
			public static int GroupStyle;
			
			public static int HeaderStyle;
			
			public static int ImageButtonStyle;
			
			public static int Label;
			
			public static int LabelStyle;
			
			public static int LinkStyle;
			
			public static int MetricStyle;
			
			public static int NumberEditStyle;
			
			public static int PGGroupStyle;
			
			public static int PageImageButtonStyle;
			
			public static int PageImageStyle;
			
			public static int PanelImageButtonStyle;
			
			public static int RoundButtonStyle;
			
			public static int SwitchStyle;
			
			public static int TrialButtonStyle;
			
			public static int ValueEditStyle;
			
			public static int ValueStyle;
			
			public static int _CommonButtonBase;
			
			static Style() {
				AppBaseTheme = 2131230720;
				AppTheme = 2131230721;
				BottomBar = 2131230722;
				BottomBarContainer = 2131230723;
				ComboBoxStyle = 2131230749;
				CommonButtonGreen = 2131230725;
				CommonButtonLightGray = 2131230726;
				CustomDialogTheme = 2131230729;
				EditNumberStyle = 2131230733;
				EditTextStyle = 2131230732;
				ErrorLabelStyle = 2131230745;
				GrapholiteTheme = 2131230727;
				GrapholiteTheme_Splash = 2131230728;
				GridRowStyle = 2131230730;
				GridStyle = 2131230741;
				GroupStyle = 2131230734;
				HeaderStyle = 2131230742;
				ImageButtonStyle = 2131230736;
				Label = 2131230731;
				LabelStyle = 2131230744;
				LinkStyle = 2131230746;
				MetricStyle = 2131230752;
				NumberEditStyle = 2131230751;
				PGGroupStyle = 2131230743;
				PageImageButtonStyle = 2131230740;
				PageImageStyle = 2131230738;
				PanelImageButtonStyle = 2131230737;
				RoundButtonStyle = 2131230739;
				SwitchStyle = 2131230747;
				TrialButtonStyle = 2131230735;
				ValueEditStyle = 2131230750;
				ValueStyle = 2131230748;
				_CommonButtonBase = 2131230724;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] ActionBarButtonAttributes;
			
			public static int ActionBarButtonAttributes_ImageName;
			
			public static int ActionBarButtonAttributes_android_src;
			
			public static int ActionBarButtonAttributes_android_text;
			
			public static int[] BButtonAttributes;
			
			public static int BButtonAttributes_android_checkable;
			
			public static int BButtonAttributes_android_checked;
			
			public static int BButtonAttributes_font;
			
			public static int BButtonAttributes_radio;
			
			public static int[] BindingAttributes;
			
			public static int BindingAttributes_Action;
			
			public static int BindingAttributes_Action1;
			
			public static int BindingAttributes_Action2;
			
			public static int BindingAttributes_Action3;
			
			public static int BindingAttributes_Bind;
			
			public static int BindingAttributes_Bind1;
			
			public static int BindingAttributes_Bind2;
			
			public static int BindingAttributes_Bind3;
			
			public static int BindingAttributes_Bind4;
			
			public static int BindingAttributes_Command;
			
			public static int BindingAttributes_TabInit;
			
			public static int BindingAttributes_TabPage;
			
			public static int BindingAttributes_Value;
			
			public static int BindingAttributes_Value1;
			
			public static int BindingAttributes_Value2;
			
			public static int[] MenuAttributes;
			
			public static int MenuAttributes_Checkable;
			
			public static int MenuAttributes_Checked;
			
			public static int MenuAttributes_Click;
			
			public static int MenuAttributes_CustomView;
			
			public static int MenuAttributes_Enabled;
			
			public static int MenuAttributes_android_showAsAction;
			
			public static int MenuAttributes_android_title;
			
			static Styleable() {
				ActionBarButtonAttributes = new int[] {
						16843033,
						16843087,
						2130771968};
				ActionBarButtonAttributes_ImageName = 2;
				ActionBarButtonAttributes_android_src = 0;
				ActionBarButtonAttributes_android_text = 1;
				BButtonAttributes = new int[] {
						16843014,
						16843237,
						2130771969,
						2130771970};
				BButtonAttributes_android_checkable = 1;
				BButtonAttributes_android_checked = 0;
				BButtonAttributes_font = 2;
				BButtonAttributes_radio = 3;
				BindingAttributes = new int[] {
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
				BindingAttributes_Action = 1;
				BindingAttributes_Action1 = 2;
				BindingAttributes_Action2 = 3;
				BindingAttributes_Action3 = 4;
				BindingAttributes_Bind = 0;
				BindingAttributes_Bind1 = 5;
				BindingAttributes_Bind2 = 6;
				BindingAttributes_Bind3 = 7;
				BindingAttributes_Bind4 = 8;
				BindingAttributes_Command = 14;
				BindingAttributes_TabInit = 12;
				BindingAttributes_TabPage = 13;
				BindingAttributes_Value = 9;
				BindingAttributes_Value1 = 10;
				BindingAttributes_Value2 = 11;
				MenuAttributes = new int[] {
						16843233,
						16843481,
						2130771986,
						2130771987,
						2130771988,
						2130771989,
						2130771990};
				MenuAttributes_Checkable = 4;
				MenuAttributes_Checked = 3;
				MenuAttributes_Click = 5;
				MenuAttributes_CustomView = 6;
				MenuAttributes_Enabled = 2;
				MenuAttributes_android_showAsAction = 1;
				MenuAttributes_android_title = 0;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
