#pragma warning disable 1591

namespace VectorArtStudio {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
        
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues() {
            global::Belrelio.Diagrams.UI.Resource.Attribute.Action = global::VectorArtStudio.Resource.Attribute.Action;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Action1 = global::VectorArtStudio.Resource.Attribute.Action1;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Action2 = global::VectorArtStudio.Resource.Attribute.Action2;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Action3 = global::VectorArtStudio.Resource.Attribute.Action3;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Bind = global::VectorArtStudio.Resource.Attribute.Bind;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Bind1 = global::VectorArtStudio.Resource.Attribute.Bind1;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Bind2 = global::VectorArtStudio.Resource.Attribute.Bind2;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Bind3 = global::VectorArtStudio.Resource.Attribute.Bind3;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Bind4 = global::VectorArtStudio.Resource.Attribute.Bind4;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Checkable = global::VectorArtStudio.Resource.Attribute.Checkable;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Checked = global::VectorArtStudio.Resource.Attribute.Checked;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Click = global::VectorArtStudio.Resource.Attribute.Click;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Command = global::VectorArtStudio.Resource.Attribute.Command;
            global::Belrelio.Diagrams.UI.Resource.Attribute.CustomView = global::VectorArtStudio.Resource.Attribute.CustomView;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Enabled = global::VectorArtStudio.Resource.Attribute.Enabled;
            global::Belrelio.Diagrams.UI.Resource.Attribute.ImageName = global::VectorArtStudio.Resource.Attribute.ImageName;
            global::Belrelio.Diagrams.UI.Resource.Attribute.TabInit = global::VectorArtStudio.Resource.Attribute.TabInit;
            global::Belrelio.Diagrams.UI.Resource.Attribute.TabPage = global::VectorArtStudio.Resource.Attribute.TabPage;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Value = global::VectorArtStudio.Resource.Attribute.Value;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Value1 = global::VectorArtStudio.Resource.Attribute.Value1;
            global::Belrelio.Diagrams.UI.Resource.Attribute.Value2 = global::VectorArtStudio.Resource.Attribute.Value2;
            global::Belrelio.Diagrams.UI.Resource.Attribute.font = global::VectorArtStudio.Resource.Attribute.font;
            global::Belrelio.Diagrams.UI.Resource.Attribute.radio = global::VectorArtStudio.Resource.Attribute.radio;
            global::Belrelio.Diagrams.UI.Resource.Color.AppBackgroundColor = global::VectorArtStudio.Resource.Color.AppBackgroundColor;
            global::Belrelio.Diagrams.UI.Resource.Color.BackgroundColor = global::VectorArtStudio.Resource.Color.BackgroundColor;
            global::Belrelio.Diagrams.UI.Resource.Color.BackgroundColorLight = global::VectorArtStudio.Resource.Color.BackgroundColorLight;
            global::Belrelio.Diagrams.UI.Resource.Color.SplashBackgroundColor = global::VectorArtStudio.Resource.Color.SplashBackgroundColor;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ActionBarAppIcon = global::VectorArtStudio.Resource.Drawable.ActionBarAppIcon;
            global::Belrelio.Diagrams.UI.Resource.Drawable.AppIconDemo = global::VectorArtStudio.Resource.Drawable.AppIconDemo;
            global::Belrelio.Diagrams.UI.Resource.Drawable.AppIconPro = global::VectorArtStudio.Resource.Drawable.AppIconPro;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ButtonSeparator = global::VectorArtStudio.Resource.Drawable.ButtonSeparator;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ButtonStates = global::VectorArtStudio.Resource.Drawable.ButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.CanvasButtonStates = global::VectorArtStudio.Resource.Drawable.CanvasButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.CheckMark = global::VectorArtStudio.Resource.Drawable.CheckMark;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Close = global::VectorArtStudio.Resource.Drawable.Close;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ContextMenuPanel = global::VectorArtStudio.Resource.Drawable.ContextMenuPanel;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Create = global::VectorArtStudio.Resource.Drawable.Create;
            global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTabCloseButtonStates = global::VectorArtStudio.Resource.Drawable.DocumentTabCloseButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTabStates = global::VectorArtStudio.Resource.Drawable.DocumentTabStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTreeColorSelector = global::VectorArtStudio.Resource.Drawable.DocumentTreeColorSelector;
            global::Belrelio.Diagrams.UI.Resource.Drawable.DocumentTreeLevelSelector = global::VectorArtStudio.Resource.Drawable.DocumentTreeLevelSelector;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Export = global::VectorArtStudio.Resource.Drawable.Export;
            global::Belrelio.Diagrams.UI.Resource.Drawable.File = global::VectorArtStudio.Resource.Drawable.File;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Folder = global::VectorArtStudio.Resource.Drawable.Folder;
            global::Belrelio.Diagrams.UI.Resource.Drawable.FolderIcon = global::VectorArtStudio.Resource.Drawable.FolderIcon;
            global::Belrelio.Diagrams.UI.Resource.Drawable.GalleryBackButton = global::VectorArtStudio.Resource.Drawable.GalleryBackButton;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Girl = global::VectorArtStudio.Resource.Drawable.Girl;
            global::Belrelio.Diagrams.UI.Resource.Drawable.GrapholiteFile = global::VectorArtStudio.Resource.Drawable.GrapholiteFile;
            global::Belrelio.Diagrams.UI.Resource.Drawable.GrapholiteIcon = global::VectorArtStudio.Resource.Drawable.GrapholiteIcon;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ImageFile = global::VectorArtStudio.Resource.Drawable.ImageFile;
            global::Belrelio.Diagrams.UI.Resource.Drawable.LevelClosed = global::VectorArtStudio.Resource.Drawable.LevelClosed;
            global::Belrelio.Diagrams.UI.Resource.Drawable.LevelOpened = global::VectorArtStudio.Resource.Drawable.LevelOpened;
            global::Belrelio.Diagrams.UI.Resource.Drawable.MenuButtonRound = global::VectorArtStudio.Resource.Drawable.MenuButtonRound;
            global::Belrelio.Diagrams.UI.Resource.Drawable.MenuButtonStates = global::VectorArtStudio.Resource.Drawable.MenuButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.MenuPanel = global::VectorArtStudio.Resource.Drawable.MenuPanel;
            global::Belrelio.Diagrams.UI.Resource.Drawable.OpenFile = global::VectorArtStudio.Resource.Drawable.OpenFile;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PageButtonStates = global::VectorArtStudio.Resource.Drawable.PageButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PageTabStates = global::VectorArtStudio.Resource.Drawable.PageTabStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PanelButtonStates = global::VectorArtStudio.Resource.Drawable.PanelButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PanelCanvasButtonStates = global::VectorArtStudio.Resource.Drawable.PanelCanvasButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PanelTabButtonStates = global::VectorArtStudio.Resource.Drawable.PanelTabButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Pdf = global::VectorArtStudio.Resource.Drawable.Pdf;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PurchaseDialogBackground = global::VectorArtStudio.Resource.Drawable.PurchaseDialogBackground;
            global::Belrelio.Diagrams.UI.Resource.Drawable.PurchaseDialogBackground1 = global::VectorArtStudio.Resource.Drawable.PurchaseDialogBackground1;
            global::Belrelio.Diagrams.UI.Resource.Drawable.RoundBackButtonStates = global::VectorArtStudio.Resource.Drawable.RoundBackButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.RoundButtonStates = global::VectorArtStudio.Resource.Drawable.RoundButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Save = global::VectorArtStudio.Resource.Drawable.Save;
            global::Belrelio.Diagrams.UI.Resource.Drawable.SaveAs = global::VectorArtStudio.Resource.Drawable.SaveAs;
            global::Belrelio.Diagrams.UI.Resource.Drawable.Splash = global::VectorArtStudio.Resource.Drawable.Splash;
            global::Belrelio.Diagrams.UI.Resource.Drawable.SplashImage = global::VectorArtStudio.Resource.Drawable.SplashImage;
            global::Belrelio.Diagrams.UI.Resource.Drawable.StartButtonStates = global::VectorArtStudio.Resource.Drawable.StartButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ToolPanel = global::VectorArtStudio.Resource.Drawable.ToolPanel;
            global::Belrelio.Diagrams.UI.Resource.Drawable.ToolPanelButtonStates = global::VectorArtStudio.Resource.Drawable.ToolPanelButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.TreeViewButtonStates = global::VectorArtStudio.Resource.Drawable.TreeViewButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.TrialButtonStates = global::VectorArtStudio.Resource.Drawable.TrialButtonStates;
            global::Belrelio.Diagrams.UI.Resource.Drawable.UpgradeImage = global::VectorArtStudio.Resource.Drawable.UpgradeImage;
            global::Belrelio.Diagrams.UI.Resource.Drawable.VisioFile = global::VectorArtStudio.Resource.Drawable.VisioFile;
            global::Belrelio.Diagrams.UI.Resource.Id.ActionBarContent = global::VectorArtStudio.Resource.Id.ActionBarContent;
            global::Belrelio.Diagrams.UI.Resource.Id.ActionBarHome = global::VectorArtStudio.Resource.Id.ActionBarHome;
            global::Belrelio.Diagrams.UI.Resource.Id.ActionBarUp = global::VectorArtStudio.Resource.Id.ActionBarUp;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignBottomButton = global::VectorArtStudio.Resource.Id.AlignBottomButton;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignCenterButton = global::VectorArtStudio.Resource.Id.AlignCenterButton;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignLeftButton = global::VectorArtStudio.Resource.Id.AlignLeftButton;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignMiddleButton = global::VectorArtStudio.Resource.Id.AlignMiddleButton;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignRightButton = global::VectorArtStudio.Resource.Id.AlignRightButton;
            global::Belrelio.Diagrams.UI.Resource.Id.AlignTopButton = global::VectorArtStudio.Resource.Id.AlignTopButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ArrangeButton = global::VectorArtStudio.Resource.Id.ArrangeButton;
            global::Belrelio.Diagrams.UI.Resource.Id.BottomActionBar = global::VectorArtStudio.Resource.Id.BottomActionBar;
            global::Belrelio.Diagrams.UI.Resource.Id.CategoryLayout = global::VectorArtStudio.Resource.Id.CategoryLayout;
            global::Belrelio.Diagrams.UI.Resource.Id.CheckBox = global::VectorArtStudio.Resource.Id.CheckBox;
            global::Belrelio.Diagrams.UI.Resource.Id.ConnectionEndCapComboBox = global::VectorArtStudio.Resource.Id.ConnectionEndCapComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.ConnectionPanel = global::VectorArtStudio.Resource.Id.ConnectionPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.ConnectionStartCapComboBox = global::VectorArtStudio.Resource.Id.ConnectionStartCapComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.CurrentCategoryComboBox = global::VectorArtStudio.Resource.Id.CurrentCategoryComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.DashComboBox = global::VectorArtStudio.Resource.Id.DashComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.DesignerView = global::VectorArtStudio.Resource.Id.DesignerView;
            global::Belrelio.Diagrams.UI.Resource.Id.DiagramView = global::VectorArtStudio.Resource.Id.DiagramView;
            global::Belrelio.Diagrams.UI.Resource.Id.DocumentListView = global::VectorArtStudio.Resource.Id.DocumentListView;
            global::Belrelio.Diagrams.UI.Resource.Id.DocumentTreeButton = global::VectorArtStudio.Resource.Id.DocumentTreeButton;
            global::Belrelio.Diagrams.UI.Resource.Id.EditText = global::VectorArtStudio.Resource.Id.EditText;
            global::Belrelio.Diagrams.UI.Resource.Id.ElementNotes = global::VectorArtStudio.Resource.Id.ElementNotes;
            global::Belrelio.Diagrams.UI.Resource.Id.ExportButton = global::VectorArtStudio.Resource.Id.ExportButton;
            global::Belrelio.Diagrams.UI.Resource.Id.EyeDropperPanel = global::VectorArtStudio.Resource.Id.EyeDropperPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.FileList = global::VectorArtStudio.Resource.Id.FileList;
            global::Belrelio.Diagrams.UI.Resource.Id.FillButton = global::VectorArtStudio.Resource.Id.FillButton;
            global::Belrelio.Diagrams.UI.Resource.Id.FillGridView = global::VectorArtStudio.Resource.Id.FillGridView;
            global::Belrelio.Diagrams.UI.Resource.Id.FontComboBox = global::VectorArtStudio.Resource.Id.FontComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.FontSizeComboBox = global::VectorArtStudio.Resource.Id.FontSizeComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.FormContent = global::VectorArtStudio.Resource.Id.FormContent;
            global::Belrelio.Diagrams.UI.Resource.Id.FormProgressBar = global::VectorArtStudio.Resource.Id.FormProgressBar;
            global::Belrelio.Diagrams.UI.Resource.Id.FrameHolder = global::VectorArtStudio.Resource.Id.FrameHolder;
            global::Belrelio.Diagrams.UI.Resource.Id.FreeHandPanel = global::VectorArtStudio.Resource.Id.FreeHandPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.GalleryGrid = global::VectorArtStudio.Resource.Id.GalleryGrid;
            global::Belrelio.Diagrams.UI.Resource.Id.GalleryView = global::VectorArtStudio.Resource.Id.GalleryView;
            global::Belrelio.Diagrams.UI.Resource.Id.GridView = global::VectorArtStudio.Resource.Id.GridView;
            global::Belrelio.Diagrams.UI.Resource.Id.HidePanelButton = global::VectorArtStudio.Resource.Id.HidePanelButton;
            global::Belrelio.Diagrams.UI.Resource.Id.HidePanelOnActionBar = global::VectorArtStudio.Resource.Id.HidePanelOnActionBar;
            global::Belrelio.Diagrams.UI.Resource.Id.ImageButton = global::VectorArtStudio.Resource.Id.ImageButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ImageName = global::VectorArtStudio.Resource.Id.ImageName;
            global::Belrelio.Diagrams.UI.Resource.Id.ImageView = global::VectorArtStudio.Resource.Id.ImageView;
            global::Belrelio.Diagrams.UI.Resource.Id.ItemImageView = global::VectorArtStudio.Resource.Id.ItemImageView;
            global::Belrelio.Diagrams.UI.Resource.Id.ItemTextIcon = global::VectorArtStudio.Resource.Id.ItemTextIcon;
            global::Belrelio.Diagrams.UI.Resource.Id.ItemTextView = global::VectorArtStudio.Resource.Id.ItemTextView;
            global::Belrelio.Diagrams.UI.Resource.Id.LayoutButton = global::VectorArtStudio.Resource.Id.LayoutButton;
            global::Belrelio.Diagrams.UI.Resource.Id.MessageText1 = global::VectorArtStudio.Resource.Id.MessageText1;
            global::Belrelio.Diagrams.UI.Resource.Id.MessageText2 = global::VectorArtStudio.Resource.Id.MessageText2;
            global::Belrelio.Diagrams.UI.Resource.Id.ObjectPropButton = global::VectorArtStudio.Resource.Id.ObjectPropButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ObstacleButton = global::VectorArtStudio.Resource.Id.ObstacleButton;
            global::Belrelio.Diagrams.UI.Resource.Id.PageListView = global::VectorArtStudio.Resource.Id.PageListView;
            global::Belrelio.Diagrams.UI.Resource.Id.PageOrientationComboBox = global::VectorArtStudio.Resource.Id.PageOrientationComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.PagePropButton = global::VectorArtStudio.Resource.Id.PagePropButton;
            global::Belrelio.Diagrams.UI.Resource.Id.Panel = global::VectorArtStudio.Resource.Id.Panel;
            global::Belrelio.Diagrams.UI.Resource.Id.PanelHolderView = global::VectorArtStudio.Resource.Id.PanelHolderView;
            global::Belrelio.Diagrams.UI.Resource.Id.PaperSizeButton = global::VectorArtStudio.Resource.Id.PaperSizeButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ProfileButton = global::VectorArtStudio.Resource.Id.ProfileButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ProgressBar = global::VectorArtStudio.Resource.Id.ProgressBar;
            global::Belrelio.Diagrams.UI.Resource.Id.RedoButton = global::VectorArtStudio.Resource.Id.RedoButton;
            global::Belrelio.Diagrams.UI.Resource.Id.RegisterButton = global::VectorArtStudio.Resource.Id.RegisterButton;
            global::Belrelio.Diagrams.UI.Resource.Id.RouteComboBox = global::VectorArtStudio.Resource.Id.RouteComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.SaveAsButton = global::VectorArtStudio.Resource.Id.SaveAsButton;
            global::Belrelio.Diagrams.UI.Resource.Id.SaveButton = global::VectorArtStudio.Resource.Id.SaveButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ScrollView = global::VectorArtStudio.Resource.Id.ScrollView;
            global::Belrelio.Diagrams.UI.Resource.Id.SelectButton = global::VectorArtStudio.Resource.Id.SelectButton;
            global::Belrelio.Diagrams.UI.Resource.Id.SelectPanel = global::VectorArtStudio.Resource.Id.SelectPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.ShapePanel = global::VectorArtStudio.Resource.Id.ShapePanel;
            global::Belrelio.Diagrams.UI.Resource.Id.ShowActionBarButton = global::VectorArtStudio.Resource.Id.ShowActionBarButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ShowPanelButton = global::VectorArtStudio.Resource.Id.ShowPanelButton;
            global::Belrelio.Diagrams.UI.Resource.Id.SignInButton = global::VectorArtStudio.Resource.Id.SignInButton;
            global::Belrelio.Diagrams.UI.Resource.Id.SignOutButton = global::VectorArtStudio.Resource.Id.SignOutButton;
            global::Belrelio.Diagrams.UI.Resource.Id.StencilsButton = global::VectorArtStudio.Resource.Id.StencilsButton;
            global::Belrelio.Diagrams.UI.Resource.Id.StrokeButton = global::VectorArtStudio.Resource.Id.StrokeButton;
            global::Belrelio.Diagrams.UI.Resource.Id.StructureButton = global::VectorArtStudio.Resource.Id.StructureButton;
            global::Belrelio.Diagrams.UI.Resource.Id.StyleButton1 = global::VectorArtStudio.Resource.Id.StyleButton1;
            global::Belrelio.Diagrams.UI.Resource.Id.StylePickerButton = global::VectorArtStudio.Resource.Id.StylePickerButton;
            global::Belrelio.Diagrams.UI.Resource.Id.Text = global::VectorArtStudio.Resource.Id.Text;
            global::Belrelio.Diagrams.UI.Resource.Id.TextBackgroundButton = global::VectorArtStudio.Resource.Id.TextBackgroundButton;
            global::Belrelio.Diagrams.UI.Resource.Id.TextBox = global::VectorArtStudio.Resource.Id.TextBox;
            global::Belrelio.Diagrams.UI.Resource.Id.TextButton = global::VectorArtStudio.Resource.Id.TextButton;
            global::Belrelio.Diagrams.UI.Resource.Id.TextFillButton = global::VectorArtStudio.Resource.Id.TextFillButton;
            global::Belrelio.Diagrams.UI.Resource.Id.TextView = global::VectorArtStudio.Resource.Id.TextView;
            global::Belrelio.Diagrams.UI.Resource.Id.ThemeListView = global::VectorArtStudio.Resource.Id.ThemeListView;
            global::Belrelio.Diagrams.UI.Resource.Id.ThemeStyleView = global::VectorArtStudio.Resource.Id.ThemeStyleView;
            global::Belrelio.Diagrams.UI.Resource.Id.ThemeTextView = global::VectorArtStudio.Resource.Id.ThemeTextView;
            global::Belrelio.Diagrams.UI.Resource.Id.TitleTextView = global::VectorArtStudio.Resource.Id.TitleTextView;
            global::Belrelio.Diagrams.UI.Resource.Id.ToolboxItemImageView = global::VectorArtStudio.Resource.Id.ToolboxItemImageView;
            global::Belrelio.Diagrams.UI.Resource.Id.ToolboxItemTextView = global::VectorArtStudio.Resource.Id.ToolboxItemTextView;
            global::Belrelio.Diagrams.UI.Resource.Id.TopActionBar = global::VectorArtStudio.Resource.Id.TopActionBar;
            global::Belrelio.Diagrams.UI.Resource.Id.UndoButton = global::VectorArtStudio.Resource.Id.UndoButton;
            global::Belrelio.Diagrams.UI.Resource.Id.UnitComboBox = global::VectorArtStudio.Resource.Id.UnitComboBox;
            global::Belrelio.Diagrams.UI.Resource.Id.UserNameText = global::VectorArtStudio.Resource.Id.UserNameText;
            global::Belrelio.Diagrams.UI.Resource.Id.VisibleButton = global::VectorArtStudio.Resource.Id.VisibleButton;
            global::Belrelio.Diagrams.UI.Resource.Id.ZoomPanel = global::VectorArtStudio.Resource.Id.ZoomPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.customPortPanel = global::VectorArtStudio.Resource.Id.customPortPanel;
            global::Belrelio.Diagrams.UI.Resource.Id.docTreeView = global::VectorArtStudio.Resource.Id.docTreeView;
            global::Belrelio.Diagrams.UI.Resource.Id.hyperlinkTextBox = global::VectorArtStudio.Resource.Id.hyperlinkTextBox;
            global::Belrelio.Diagrams.UI.Resource.Id.layerButton = global::VectorArtStudio.Resource.Id.layerButton;
            global::Belrelio.Diagrams.UI.Resource.Layout.ActionBar = global::VectorArtStudio.Resource.Layout.ActionBar;
            global::Belrelio.Diagrams.UI.Resource.Layout.ActionBarButton = global::VectorArtStudio.Resource.Layout.ActionBarButton;
            global::Belrelio.Diagrams.UI.Resource.Layout.ArrangeView = global::VectorArtStudio.Resource.Layout.ArrangeView;
            global::Belrelio.Diagrams.UI.Resource.Layout.BottomActionBar = global::VectorArtStudio.Resource.Layout.BottomActionBar;
            global::Belrelio.Diagrams.UI.Resource.Layout.CategoryEditorView = global::VectorArtStudio.Resource.Layout.CategoryEditorView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ChangeEMailModel = global::VectorArtStudio.Resource.Layout.ChangeEMailModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.ChangePasswordModel = global::VectorArtStudio.Resource.Layout.ChangePasswordModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.ChartImage = global::VectorArtStudio.Resource.Layout.ChartImage;
            global::Belrelio.Diagrams.UI.Resource.Layout.ColorPickerView = global::VectorArtStudio.Resource.Layout.ColorPickerView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ComboBoxElement = global::VectorArtStudio.Resource.Layout.ComboBoxElement;
            global::Belrelio.Diagrams.UI.Resource.Layout.ConnectLayout = global::VectorArtStudio.Resource.Layout.ConnectLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.CouponModel = global::VectorArtStudio.Resource.Layout.CouponModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.CustomPortLayout = global::VectorArtStudio.Resource.Layout.CustomPortLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.DesignerForm = global::VectorArtStudio.Resource.Layout.DesignerForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTab = global::VectorArtStudio.Resource.Layout.DocumentTab;
            global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTheme = global::VectorArtStudio.Resource.Layout.DocumentTheme;
            global::Belrelio.Diagrams.UI.Resource.Layout.DocumentTreeView = global::VectorArtStudio.Resource.Layout.DocumentTreeView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ExportForm = global::VectorArtStudio.Resource.Layout.ExportForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.EyeDropperLayout = global::VectorArtStudio.Resource.Layout.EyeDropperLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.FileItem = global::VectorArtStudio.Resource.Layout.FileItem;
            global::Belrelio.Diagrams.UI.Resource.Layout.FilePickerActionBar = global::VectorArtStudio.Resource.Layout.FilePickerActionBar;
            global::Belrelio.Diagrams.UI.Resource.Layout.FilePickerForm = global::VectorArtStudio.Resource.Layout.FilePickerForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.FillPickerView = global::VectorArtStudio.Resource.Layout.FillPickerView;
            global::Belrelio.Diagrams.UI.Resource.Layout.Form = global::VectorArtStudio.Resource.Layout.Form;
            global::Belrelio.Diagrams.UI.Resource.Layout.FreeHandLayout = global::VectorArtStudio.Resource.Layout.FreeHandLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.GalleryForm = global::VectorArtStudio.Resource.Layout.GalleryForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.GalleryGroup = global::VectorArtStudio.Resource.Layout.GalleryGroup;
            global::Belrelio.Diagrams.UI.Resource.Layout.HActionBarButton = global::VectorArtStudio.Resource.Layout.HActionBarButton;
            global::Belrelio.Diagrams.UI.Resource.Layout.LoginModel = global::VectorArtStudio.Resource.Layout.LoginModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.MenuButton = global::VectorArtStudio.Resource.Layout.MenuButton;
            global::Belrelio.Diagrams.UI.Resource.Layout.MenuItem = global::VectorArtStudio.Resource.Layout.MenuItem;
            global::Belrelio.Diagrams.UI.Resource.Layout.MenuView = global::VectorArtStudio.Resource.Layout.MenuView;
            global::Belrelio.Diagrams.UI.Resource.Layout.NotesView = global::VectorArtStudio.Resource.Layout.NotesView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ObjectPropertiesView = global::VectorArtStudio.Resource.Layout.ObjectPropertiesView;
            global::Belrelio.Diagrams.UI.Resource.Layout.PagePropertiesView = global::VectorArtStudio.Resource.Layout.PagePropertiesView;
            global::Belrelio.Diagrams.UI.Resource.Layout.PageTab = global::VectorArtStudio.Resource.Layout.PageTab;
            global::Belrelio.Diagrams.UI.Resource.Layout.PanelFrame = global::VectorArtStudio.Resource.Layout.PanelFrame;
            global::Belrelio.Diagrams.UI.Resource.Layout.PanelView = global::VectorArtStudio.Resource.Layout.PanelView;
            global::Belrelio.Diagrams.UI.Resource.Layout.PaperSizeView = global::VectorArtStudio.Resource.Layout.PaperSizeView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ProfileModel = global::VectorArtStudio.Resource.Layout.ProfileModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.Progress = global::VectorArtStudio.Resource.Layout.Progress;
            global::Belrelio.Diagrams.UI.Resource.Layout.RecentForm = global::VectorArtStudio.Resource.Layout.RecentForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.RecoverPasswordModel = global::VectorArtStudio.Resource.Layout.RecoverPasswordModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.RegistrationModel = global::VectorArtStudio.Resource.Layout.RegistrationModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.SelectLayout = global::VectorArtStudio.Resource.Layout.SelectLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.ShapeLayout = global::VectorArtStudio.Resource.Layout.ShapeLayout;
            global::Belrelio.Diagrams.UI.Resource.Layout.StencilsView = global::VectorArtStudio.Resource.Layout.StencilsView;
            global::Belrelio.Diagrams.UI.Resource.Layout.StructureView = global::VectorArtStudio.Resource.Layout.StructureView;
            global::Belrelio.Diagrams.UI.Resource.Layout.StylePickerView = global::VectorArtStudio.Resource.Layout.StylePickerView;
            global::Belrelio.Diagrams.UI.Resource.Layout.TextDialog = global::VectorArtStudio.Resource.Layout.TextDialog;
            global::Belrelio.Diagrams.UI.Resource.Layout.TextEditor = global::VectorArtStudio.Resource.Layout.TextEditor;
            global::Belrelio.Diagrams.UI.Resource.Layout.ThemePickerView = global::VectorArtStudio.Resource.Layout.ThemePickerView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxCategoryView = global::VectorArtStudio.Resource.Layout.ToolboxCategoryView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxItemView = global::VectorArtStudio.Resource.Layout.ToolboxItemView;
            global::Belrelio.Diagrams.UI.Resource.Layout.ToolboxSingleCategoryView = global::VectorArtStudio.Resource.Layout.ToolboxSingleCategoryView;
            global::Belrelio.Diagrams.UI.Resource.Layout.TopActionBar = global::VectorArtStudio.Resource.Layout.TopActionBar;
            global::Belrelio.Diagrams.UI.Resource.Layout.TreeViewElementView = global::VectorArtStudio.Resource.Layout.TreeViewElementView;
            global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeDialog = global::VectorArtStudio.Resource.Layout.UpgradeDialog;
            global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeForm = global::VectorArtStudio.Resource.Layout.UpgradeForm;
            global::Belrelio.Diagrams.UI.Resource.Layout.UpgradeViewModel = global::VectorArtStudio.Resource.Layout.UpgradeViewModel;
            global::Belrelio.Diagrams.UI.Resource.Layout.ZoomLayout = global::VectorArtStudio.Resource.Layout.ZoomLayout;
            global::Belrelio.Diagrams.UI.Resource.String.ApplicationName = global::VectorArtStudio.Resource.String.ApplicationName;
            global::Belrelio.Diagrams.UI.Resource.Style.ComboBoxStyle = global::VectorArtStudio.Resource.Style.ComboBoxStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.CustomDialogTheme = global::VectorArtStudio.Resource.Style.CustomDialogTheme;
            global::Belrelio.Diagrams.UI.Resource.Style.EditNumberStyle = global::VectorArtStudio.Resource.Style.EditNumberStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.EditTextStyle = global::VectorArtStudio.Resource.Style.EditTextStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.ErrorLabelStyle = global::VectorArtStudio.Resource.Style.ErrorLabelStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.GrapholiteTheme = global::VectorArtStudio.Resource.Style.GrapholiteTheme;
            global::Belrelio.Diagrams.UI.Resource.Style.GrapholiteTheme_Splash = global::VectorArtStudio.Resource.Style.GrapholiteTheme_Splash;
            global::Belrelio.Diagrams.UI.Resource.Style.GridRowStyle = global::VectorArtStudio.Resource.Style.GridRowStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.GridStyle = global::VectorArtStudio.Resource.Style.GridStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.GroupStyle = global::VectorArtStudio.Resource.Style.GroupStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.HeaderStyle = global::VectorArtStudio.Resource.Style.HeaderStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.ImageButtonStyle = global::VectorArtStudio.Resource.Style.ImageButtonStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.Label = global::VectorArtStudio.Resource.Style.Label;
            global::Belrelio.Diagrams.UI.Resource.Style.LabelStyle = global::VectorArtStudio.Resource.Style.LabelStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.LinkStyle = global::VectorArtStudio.Resource.Style.LinkStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.MetricStyle = global::VectorArtStudio.Resource.Style.MetricStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.NumberEditStyle = global::VectorArtStudio.Resource.Style.NumberEditStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.PGGroupStyle = global::VectorArtStudio.Resource.Style.PGGroupStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.PageImageButtonStyle = global::VectorArtStudio.Resource.Style.PageImageButtonStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.PageImageStyle = global::VectorArtStudio.Resource.Style.PageImageStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.PanelImageButtonStyle = global::VectorArtStudio.Resource.Style.PanelImageButtonStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.RoundButtonStyle = global::VectorArtStudio.Resource.Style.RoundButtonStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.SwitchStyle = global::VectorArtStudio.Resource.Style.SwitchStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.TrialButtonStyle = global::VectorArtStudio.Resource.Style.TrialButtonStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.ValueEditStyle = global::VectorArtStudio.Resource.Style.ValueEditStyle;
            global::Belrelio.Diagrams.UI.Resource.Style.ValueStyle = global::VectorArtStudio.Resource.Style.ValueStyle;
            global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes;
            global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_ImageName;
            global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_android_src = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_src;
            global::Belrelio.Diagrams.UI.Resource.Styleable.ActionBarButtonAttributes_android_text = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_text;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes = global::VectorArtStudio.Resource.Styleable.BButtonAttributes;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_android_checkable = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checkable;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_android_checked = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checked;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_font = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_font;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BButtonAttributes_radio = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_radio;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes = global::VectorArtStudio.Resource.Styleable.BindingAttributes;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action1;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action2;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Action3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action3;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind1;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind2;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind3;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Bind4 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind4;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Command = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Command;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_TabInit = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabInit;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_TabPage = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabPage;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value1;
            global::Belrelio.Diagrams.UI.Resource.Styleable.BindingAttributes_Value2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value2;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes = global::VectorArtStudio.Resource.Styleable.MenuAttributes;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Checkable = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checkable;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Checked = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checked;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Click = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Click;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_CustomView = global::VectorArtStudio.Resource.Styleable.MenuAttributes_CustomView;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_Enabled = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Enabled;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_android_showAsAction = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_showAsAction;
            global::Belrelio.Diagrams.UI.Resource.Styleable.MenuAttributes_android_title = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_title;
            global::Belrelio.Core.Resource.Attribute.Action = global::VectorArtStudio.Resource.Attribute.Action;
            global::Belrelio.Core.Resource.Attribute.Action1 = global::VectorArtStudio.Resource.Attribute.Action1;
            global::Belrelio.Core.Resource.Attribute.Action2 = global::VectorArtStudio.Resource.Attribute.Action2;
            global::Belrelio.Core.Resource.Attribute.Action3 = global::VectorArtStudio.Resource.Attribute.Action3;
            global::Belrelio.Core.Resource.Attribute.Bind = global::VectorArtStudio.Resource.Attribute.Bind;
            global::Belrelio.Core.Resource.Attribute.Bind1 = global::VectorArtStudio.Resource.Attribute.Bind1;
            global::Belrelio.Core.Resource.Attribute.Bind2 = global::VectorArtStudio.Resource.Attribute.Bind2;
            global::Belrelio.Core.Resource.Attribute.Bind3 = global::VectorArtStudio.Resource.Attribute.Bind3;
            global::Belrelio.Core.Resource.Attribute.Bind4 = global::VectorArtStudio.Resource.Attribute.Bind4;
            global::Belrelio.Core.Resource.Attribute.Checkable = global::VectorArtStudio.Resource.Attribute.Checkable;
            global::Belrelio.Core.Resource.Attribute.Checked = global::VectorArtStudio.Resource.Attribute.Checked;
            global::Belrelio.Core.Resource.Attribute.Click = global::VectorArtStudio.Resource.Attribute.Click;
            global::Belrelio.Core.Resource.Attribute.Command = global::VectorArtStudio.Resource.Attribute.Command;
            global::Belrelio.Core.Resource.Attribute.CustomView = global::VectorArtStudio.Resource.Attribute.CustomView;
            global::Belrelio.Core.Resource.Attribute.Enabled = global::VectorArtStudio.Resource.Attribute.Enabled;
            global::Belrelio.Core.Resource.Attribute.ImageName = global::VectorArtStudio.Resource.Attribute.ImageName;
            global::Belrelio.Core.Resource.Attribute.TabInit = global::VectorArtStudio.Resource.Attribute.TabInit;
            global::Belrelio.Core.Resource.Attribute.TabPage = global::VectorArtStudio.Resource.Attribute.TabPage;
            global::Belrelio.Core.Resource.Attribute.Value = global::VectorArtStudio.Resource.Attribute.Value;
            global::Belrelio.Core.Resource.Attribute.Value1 = global::VectorArtStudio.Resource.Attribute.Value1;
            global::Belrelio.Core.Resource.Attribute.Value2 = global::VectorArtStudio.Resource.Attribute.Value2;
            global::Belrelio.Core.Resource.Attribute.font = global::VectorArtStudio.Resource.Attribute.font;
            global::Belrelio.Core.Resource.Attribute.radio = global::VectorArtStudio.Resource.Attribute.radio;
            global::Belrelio.Core.Resource.Color.BackgroundColor = global::VectorArtStudio.Resource.Color.BackgroundColor;
            global::Belrelio.Core.Resource.Color.BackgroundColorLight = global::VectorArtStudio.Resource.Color.BackgroundColorLight;
            global::Belrelio.Core.Resource.Color.SplashBackgroundColor = global::VectorArtStudio.Resource.Color.SplashBackgroundColor;
            global::Belrelio.Core.Resource.Drawable.CheckMark = global::VectorArtStudio.Resource.Drawable.CheckMark;
            global::Belrelio.Core.Resource.Drawable.Close = global::VectorArtStudio.Resource.Drawable.Close;
            global::Belrelio.Core.Resource.Drawable.ContextMenuPanel = global::VectorArtStudio.Resource.Drawable.ContextMenuPanel;
            global::Belrelio.Core.Resource.Drawable.File = global::VectorArtStudio.Resource.Drawable.File;
            global::Belrelio.Core.Resource.Drawable.Folder = global::VectorArtStudio.Resource.Drawable.Folder;
            global::Belrelio.Core.Resource.Drawable.MenuButtonStates = global::VectorArtStudio.Resource.Drawable.MenuButtonStates;
            global::Belrelio.Core.Resource.Drawable.Save = global::VectorArtStudio.Resource.Drawable.Save;
            global::Belrelio.Core.Resource.Id.ActionBarContent = global::VectorArtStudio.Resource.Id.ActionBarContent;
            global::Belrelio.Core.Resource.Id.ActionBarHome = global::VectorArtStudio.Resource.Id.ActionBarHome;
            global::Belrelio.Core.Resource.Id.ActionBarUp = global::VectorArtStudio.Resource.Id.ActionBarUp;
            global::Belrelio.Core.Resource.Id.EditText = global::VectorArtStudio.Resource.Id.EditText;
            global::Belrelio.Core.Resource.Id.FileList = global::VectorArtStudio.Resource.Id.FileList;
            global::Belrelio.Core.Resource.Id.FormContent = global::VectorArtStudio.Resource.Id.FormContent;
            global::Belrelio.Core.Resource.Id.FormProgressBar = global::VectorArtStudio.Resource.Id.FormProgressBar;
            global::Belrelio.Core.Resource.Id.ImageButton = global::VectorArtStudio.Resource.Id.ImageButton;
            global::Belrelio.Core.Resource.Id.ImageView = global::VectorArtStudio.Resource.Id.ImageView;
            global::Belrelio.Core.Resource.Id.ItemImageView = global::VectorArtStudio.Resource.Id.ItemImageView;
            global::Belrelio.Core.Resource.Id.ItemTextIcon = global::VectorArtStudio.Resource.Id.ItemTextIcon;
            global::Belrelio.Core.Resource.Id.ItemTextView = global::VectorArtStudio.Resource.Id.ItemTextView;
            global::Belrelio.Core.Resource.Id.ProgressBar = global::VectorArtStudio.Resource.Id.ProgressBar;
            global::Belrelio.Core.Resource.Id.TextButton = global::VectorArtStudio.Resource.Id.TextButton;
            global::Belrelio.Core.Resource.Id.TextView = global::VectorArtStudio.Resource.Id.TextView;
            global::Belrelio.Core.Resource.Layout.ActionBar = global::VectorArtStudio.Resource.Layout.ActionBar;
            global::Belrelio.Core.Resource.Layout.ActionBarButton = global::VectorArtStudio.Resource.Layout.ActionBarButton;
            global::Belrelio.Core.Resource.Layout.FileItem = global::VectorArtStudio.Resource.Layout.FileItem;
            global::Belrelio.Core.Resource.Layout.FilePickerActionBar = global::VectorArtStudio.Resource.Layout.FilePickerActionBar;
            global::Belrelio.Core.Resource.Layout.FilePickerForm = global::VectorArtStudio.Resource.Layout.FilePickerForm;
            global::Belrelio.Core.Resource.Layout.Form = global::VectorArtStudio.Resource.Layout.Form;
            global::Belrelio.Core.Resource.Layout.HActionBarButton = global::VectorArtStudio.Resource.Layout.HActionBarButton;
            global::Belrelio.Core.Resource.Layout.MenuItem = global::VectorArtStudio.Resource.Layout.MenuItem;
            global::Belrelio.Core.Resource.Layout.Progress = global::VectorArtStudio.Resource.Layout.Progress;
            global::Belrelio.Core.Resource.Layout.TextDialog = global::VectorArtStudio.Resource.Layout.TextDialog;
            global::Belrelio.Core.Resource.String.library_name = global::VectorArtStudio.Resource.String.library_name;
            global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes;
            global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_ImageName;
            global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_android_src = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_src;
            global::Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_android_text = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_text;
            global::Belrelio.Core.Resource.Styleable.BButtonAttributes = global::VectorArtStudio.Resource.Styleable.BButtonAttributes;
            global::Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checkable = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checkable;
            global::Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checked = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checked;
            global::Belrelio.Core.Resource.Styleable.BButtonAttributes_font = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_font;
            global::Belrelio.Core.Resource.Styleable.BButtonAttributes_radio = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_radio;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes = global::VectorArtStudio.Resource.Styleable.BindingAttributes;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action1;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action2;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Action3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action3;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind1;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind2;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind3;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Bind4 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind4;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Command = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Command;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_TabInit = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabInit;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_TabPage = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabPage;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value1;
            global::Belrelio.Core.Resource.Styleable.BindingAttributes_Value2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value2;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes = global::VectorArtStudio.Resource.Styleable.MenuAttributes;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_Checkable = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checkable;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_Checked = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checked;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_Click = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Click;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_CustomView = global::VectorArtStudio.Resource.Styleable.MenuAttributes_CustomView;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_Enabled = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Enabled;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_android_showAsAction = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_showAsAction;
            global::Belrelio.Core.Resource.Styleable.MenuAttributes_android_title = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_title;
            global::Belrelio.Drawing.Resource.Attribute.Action = global::VectorArtStudio.Resource.Attribute.Action;
            global::Belrelio.Drawing.Resource.Attribute.Action1 = global::VectorArtStudio.Resource.Attribute.Action1;
            global::Belrelio.Drawing.Resource.Attribute.Action2 = global::VectorArtStudio.Resource.Attribute.Action2;
            global::Belrelio.Drawing.Resource.Attribute.Action3 = global::VectorArtStudio.Resource.Attribute.Action3;
            global::Belrelio.Drawing.Resource.Attribute.Bind = global::VectorArtStudio.Resource.Attribute.Bind;
            global::Belrelio.Drawing.Resource.Attribute.Bind1 = global::VectorArtStudio.Resource.Attribute.Bind1;
            global::Belrelio.Drawing.Resource.Attribute.Bind2 = global::VectorArtStudio.Resource.Attribute.Bind2;
            global::Belrelio.Drawing.Resource.Attribute.Bind3 = global::VectorArtStudio.Resource.Attribute.Bind3;
            global::Belrelio.Drawing.Resource.Attribute.Bind4 = global::VectorArtStudio.Resource.Attribute.Bind4;
            global::Belrelio.Drawing.Resource.Attribute.Checkable = global::VectorArtStudio.Resource.Attribute.Checkable;
            global::Belrelio.Drawing.Resource.Attribute.Checked = global::VectorArtStudio.Resource.Attribute.Checked;
            global::Belrelio.Drawing.Resource.Attribute.Click = global::VectorArtStudio.Resource.Attribute.Click;
            global::Belrelio.Drawing.Resource.Attribute.Command = global::VectorArtStudio.Resource.Attribute.Command;
            global::Belrelio.Drawing.Resource.Attribute.CustomView = global::VectorArtStudio.Resource.Attribute.CustomView;
            global::Belrelio.Drawing.Resource.Attribute.Enabled = global::VectorArtStudio.Resource.Attribute.Enabled;
            global::Belrelio.Drawing.Resource.Attribute.ImageName = global::VectorArtStudio.Resource.Attribute.ImageName;
            global::Belrelio.Drawing.Resource.Attribute.TabInit = global::VectorArtStudio.Resource.Attribute.TabInit;
            global::Belrelio.Drawing.Resource.Attribute.TabPage = global::VectorArtStudio.Resource.Attribute.TabPage;
            global::Belrelio.Drawing.Resource.Attribute.Value = global::VectorArtStudio.Resource.Attribute.Value;
            global::Belrelio.Drawing.Resource.Attribute.Value1 = global::VectorArtStudio.Resource.Attribute.Value1;
            global::Belrelio.Drawing.Resource.Attribute.Value2 = global::VectorArtStudio.Resource.Attribute.Value2;
            global::Belrelio.Drawing.Resource.Attribute.font = global::VectorArtStudio.Resource.Attribute.font;
            global::Belrelio.Drawing.Resource.Attribute.radio = global::VectorArtStudio.Resource.Attribute.radio;
            global::Belrelio.Drawing.Resource.Color.BackgroundColor = global::VectorArtStudio.Resource.Color.BackgroundColor;
            global::Belrelio.Drawing.Resource.Color.BackgroundColorLight = global::VectorArtStudio.Resource.Color.BackgroundColorLight;
            global::Belrelio.Drawing.Resource.Color.SplashBackgroundColor = global::VectorArtStudio.Resource.Color.SplashBackgroundColor;
            global::Belrelio.Drawing.Resource.Drawable.CheckMark = global::VectorArtStudio.Resource.Drawable.CheckMark;
            global::Belrelio.Drawing.Resource.Drawable.Close = global::VectorArtStudio.Resource.Drawable.Close;
            global::Belrelio.Drawing.Resource.Drawable.ContextMenuPanel = global::VectorArtStudio.Resource.Drawable.ContextMenuPanel;
            global::Belrelio.Drawing.Resource.Drawable.File = global::VectorArtStudio.Resource.Drawable.File;
            global::Belrelio.Drawing.Resource.Drawable.Folder = global::VectorArtStudio.Resource.Drawable.Folder;
            global::Belrelio.Drawing.Resource.Drawable.MenuButtonStates = global::VectorArtStudio.Resource.Drawable.MenuButtonStates;
            global::Belrelio.Drawing.Resource.Drawable.Save = global::VectorArtStudio.Resource.Drawable.Save;
            global::Belrelio.Drawing.Resource.Id.ActionBarContent = global::VectorArtStudio.Resource.Id.ActionBarContent;
            global::Belrelio.Drawing.Resource.Id.ActionBarHome = global::VectorArtStudio.Resource.Id.ActionBarHome;
            global::Belrelio.Drawing.Resource.Id.ActionBarUp = global::VectorArtStudio.Resource.Id.ActionBarUp;
            global::Belrelio.Drawing.Resource.Id.EditText = global::VectorArtStudio.Resource.Id.EditText;
            global::Belrelio.Drawing.Resource.Id.FileList = global::VectorArtStudio.Resource.Id.FileList;
            global::Belrelio.Drawing.Resource.Id.FillGridView = global::VectorArtStudio.Resource.Id.FillGridView;
            global::Belrelio.Drawing.Resource.Id.FormContent = global::VectorArtStudio.Resource.Id.FormContent;
            global::Belrelio.Drawing.Resource.Id.FormProgressBar = global::VectorArtStudio.Resource.Id.FormProgressBar;
            global::Belrelio.Drawing.Resource.Id.ImageButton = global::VectorArtStudio.Resource.Id.ImageButton;
            global::Belrelio.Drawing.Resource.Id.ImageView = global::VectorArtStudio.Resource.Id.ImageView;
            global::Belrelio.Drawing.Resource.Id.ItemImageView = global::VectorArtStudio.Resource.Id.ItemImageView;
            global::Belrelio.Drawing.Resource.Id.ItemTextIcon = global::VectorArtStudio.Resource.Id.ItemTextIcon;
            global::Belrelio.Drawing.Resource.Id.ItemTextView = global::VectorArtStudio.Resource.Id.ItemTextView;
            global::Belrelio.Drawing.Resource.Id.ProgressBar = global::VectorArtStudio.Resource.Id.ProgressBar;
            global::Belrelio.Drawing.Resource.Id.ScrollView = global::VectorArtStudio.Resource.Id.ScrollView;
            global::Belrelio.Drawing.Resource.Id.TextButton = global::VectorArtStudio.Resource.Id.TextButton;
            global::Belrelio.Drawing.Resource.Id.TextView = global::VectorArtStudio.Resource.Id.TextView;
            global::Belrelio.Drawing.Resource.Layout.ActionBar = global::VectorArtStudio.Resource.Layout.ActionBar;
            global::Belrelio.Drawing.Resource.Layout.ActionBarButton = global::VectorArtStudio.Resource.Layout.ActionBarButton;
            global::Belrelio.Drawing.Resource.Layout.ColorPickerView = global::VectorArtStudio.Resource.Layout.ColorPickerView;
            global::Belrelio.Drawing.Resource.Layout.FileItem = global::VectorArtStudio.Resource.Layout.FileItem;
            global::Belrelio.Drawing.Resource.Layout.FilePickerActionBar = global::VectorArtStudio.Resource.Layout.FilePickerActionBar;
            global::Belrelio.Drawing.Resource.Layout.FilePickerForm = global::VectorArtStudio.Resource.Layout.FilePickerForm;
            global::Belrelio.Drawing.Resource.Layout.Form = global::VectorArtStudio.Resource.Layout.Form;
            global::Belrelio.Drawing.Resource.Layout.HActionBarButton = global::VectorArtStudio.Resource.Layout.HActionBarButton;
            global::Belrelio.Drawing.Resource.Layout.MenuItem = global::VectorArtStudio.Resource.Layout.MenuItem;
            global::Belrelio.Drawing.Resource.Layout.Progress = global::VectorArtStudio.Resource.Layout.Progress;
            global::Belrelio.Drawing.Resource.Layout.TextDialog = global::VectorArtStudio.Resource.Layout.TextDialog;
            global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes;
            global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_ImageName = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_ImageName;
            global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_android_src = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_src;
            global::Belrelio.Drawing.Resource.Styleable.ActionBarButtonAttributes_android_text = global::VectorArtStudio.Resource.Styleable.ActionBarButtonAttributes_android_text;
            global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes = global::VectorArtStudio.Resource.Styleable.BButtonAttributes;
            global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_android_checkable = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checkable;
            global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_android_checked = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_android_checked;
            global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_font = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_font;
            global::Belrelio.Drawing.Resource.Styleable.BButtonAttributes_radio = global::VectorArtStudio.Resource.Styleable.BButtonAttributes_radio;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes = global::VectorArtStudio.Resource.Styleable.BindingAttributes;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action1;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action2;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Action3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Action3;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind1;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind2;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind3 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind3;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Bind4 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Bind4;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Command = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Command;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_TabInit = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabInit;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_TabPage = global::VectorArtStudio.Resource.Styleable.BindingAttributes_TabPage;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value1 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value1;
            global::Belrelio.Drawing.Resource.Styleable.BindingAttributes_Value2 = global::VectorArtStudio.Resource.Styleable.BindingAttributes_Value2;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes = global::VectorArtStudio.Resource.Styleable.MenuAttributes;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Checkable = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checkable;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Checked = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Checked;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Click = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Click;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_CustomView = global::VectorArtStudio.Resource.Styleable.MenuAttributes_CustomView;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_Enabled = global::VectorArtStudio.Resource.Styleable.MenuAttributes_Enabled;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_android_showAsAction = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_showAsAction;
            global::Belrelio.Drawing.Resource.Styleable.MenuAttributes_android_title = global::VectorArtStudio.Resource.Styleable.MenuAttributes_android_title;
            global::Xamarin.InAppBilling.Resource.String.library_name = global::VectorArtStudio.Resource.String.library_name;
        }
        
        public class Attribute {
            
            // aapt resource value: 0x7f010004
            public const int Action = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int Action1 = 2130771973;
            
            // aapt resource value: 0x7f010006
            public const int Action2 = 2130771974;
            
            // aapt resource value: 0x7f010007
            public const int Action3 = 2130771975;
            
            // aapt resource value: 0x7f010003
            public const int Bind = 2130771971;
            
            // aapt resource value: 0x7f010008
            public const int Bind1 = 2130771976;
            
            // aapt resource value: 0x7f010009
            public const int Bind2 = 2130771977;
            
            // aapt resource value: 0x7f01000a
            public const int Bind3 = 2130771978;
            
            // aapt resource value: 0x7f01000b
            public const int Bind4 = 2130771979;
            
            // aapt resource value: 0x7f010014
            public const int Checkable = 2130771988;
            
            // aapt resource value: 0x7f010013
            public const int Checked = 2130771987;
            
            // aapt resource value: 0x7f010015
            public const int Click = 2130771989;
            
            // aapt resource value: 0x7f010011
            public const int Command = 2130771985;
            
            // aapt resource value: 0x7f010016
            public const int CustomView = 2130771990;
            
            // aapt resource value: 0x7f010012
            public const int Enabled = 2130771986;
            
            // aapt resource value: 0x7f010000
            public const int ImageName = 2130771968;
            
            // aapt resource value: 0x7f01000f
            public const int TabInit = 2130771983;
            
            // aapt resource value: 0x7f010010
            public const int TabPage = 2130771984;
            
            // aapt resource value: 0x7f01000c
            public const int Value = 2130771980;
            
            // aapt resource value: 0x7f01000d
            public const int Value1 = 2130771981;
            
            // aapt resource value: 0x7f01000e
            public const int Value2 = 2130771982;
            
            // aapt resource value: 0x7f010001
            public const int font = 2130771969;
            
            // aapt resource value: 0x7f010002
            public const int radio = 2130771970;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public class Boolean {
            
            // aapt resource value: 0x7f070000
            public const int ga_autoActivityTracking = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int ga_reportUncaughtExceptions = 2131165185;
            
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }
        
        public class Color {
            
            // aapt resource value: 0x7f050003
            public const int AppBackgroundColor = 2131034115;
            
            // aapt resource value: 0x7f050001
            public const int BackgroundColor = 2131034113;
            
            // aapt resource value: 0x7f050000
            public const int BackgroundColorLight = 2131034112;
            
            // aapt resource value: 0x7f050002
            public const int SplashBackgroundColor = 2131034114;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int ActionBarAppIcon = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int AppIconDemo = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int AppIconPro = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int ArtSplashImage = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int ButtonSeparator = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int ButtonStates = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int CanvasButtonStates = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int CheckMark = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int Close = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int ContextMenuPanel = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int Create = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int DocumentTabCloseButtonStates = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int DocumentTabStates = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int DocumentTreeColorSelector = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int DocumentTreeLevelSelector = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int Export = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int File = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int Folder = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int FolderIcon = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int GalleryBackButton = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int Girl = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int GrapholiteFile = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int GrapholiteIcon = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int ImageFile = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int LevelClosed = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int LevelOpened = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int MenuButtonRound = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int MenuButtonStates = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int MenuPanel = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int OpenFile = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int PageButtonStates = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int PageTabStates = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int PanelButtonStates = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int PanelCanvasButtonStates = 2130837537;
            
            // aapt resource value: 0x7f020022
            public const int PanelTabButtonStates = 2130837538;
            
            // aapt resource value: 0x7f020023
            public const int Pdf = 2130837539;
            
            // aapt resource value: 0x7f020024
            public const int PurchaseDialogBackground = 2130837540;
            
            // aapt resource value: 0x7f020025
            public const int PurchaseDialogBackground1 = 2130837541;
            
            // aapt resource value: 0x7f020026
            public const int RoundBackButtonStates = 2130837542;
            
            // aapt resource value: 0x7f020027
            public const int RoundButtonStates = 2130837543;
            
            // aapt resource value: 0x7f020028
            public const int Save = 2130837544;
            
            // aapt resource value: 0x7f020029
            public const int SaveAs = 2130837545;
            
            // aapt resource value: 0x7f02002a
            public const int Splash = 2130837546;
            
            // aapt resource value: 0x7f02002b
            public const int SplashImage = 2130837547;
            
            // aapt resource value: 0x7f02002c
            public const int StartButtonStates = 2130837548;
            
            // aapt resource value: 0x7f02002d
            public const int ToolPanel = 2130837549;
            
            // aapt resource value: 0x7f02002e
            public const int ToolPanelButtonStates = 2130837550;
            
            // aapt resource value: 0x7f02002f
            public const int TreeViewButtonStates = 2130837551;
            
            // aapt resource value: 0x7f020030
            public const int TrialButtonStates = 2130837552;
            
            // aapt resource value: 0x7f020031
            public const int UpgradeImage = 2130837553;
            
            // aapt resource value: 0x7f020032
            public const int VisioFile = 2130837554;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public class Id {
            
            // aapt resource value: 0x7f090002
            public const int ActionBarContent = 2131296258;
            
            // aapt resource value: 0x7f090001
            public const int ActionBarHome = 2131296257;
            
            // aapt resource value: 0x7f090000
            public const int ActionBarUp = 2131296256;
            
            // aapt resource value: 0x7f09003e
            public const int AlignBottomButton = 2131296318;
            
            // aapt resource value: 0x7f09003a
            public const int AlignCenterButton = 2131296314;
            
            // aapt resource value: 0x7f090039
            public const int AlignLeftButton = 2131296313;
            
            // aapt resource value: 0x7f09003d
            public const int AlignMiddleButton = 2131296317;
            
            // aapt resource value: 0x7f09003b
            public const int AlignRightButton = 2131296315;
            
            // aapt resource value: 0x7f09003c
            public const int AlignTopButton = 2131296316;
            
            // aapt resource value: 0x7f090047
            public const int ArrangeButton = 2131296327;
            
            // aapt resource value: 0x7f090006
            public const int BottomActionBar = 2131296262;
            
            // aapt resource value: 0x7f090055
            public const int CategoryLayout = 2131296341;
            
            // aapt resource value: 0x7f09005d
            public const int CheckBox = 2131296349;
            
            // aapt resource value: 0x7f090033
            public const int ConnectionEndCapComboBox = 2131296307;
            
            // aapt resource value: 0x7f090014
            public const int ConnectionPanel = 2131296276;
            
            // aapt resource value: 0x7f090032
            public const int ConnectionStartCapComboBox = 2131296306;
            
            // aapt resource value: 0x7f090052
            public const int CurrentCategoryComboBox = 2131296338;
            
            // aapt resource value: 0x7f090031
            public const int DashComboBox = 2131296305;
            
            // aapt resource value: 0x7f090016
            public const int DesignerView = 2131296278;
            
            // aapt resource value: 0x7f090017
            public const int DiagramView = 2131296279;
            
            // aapt resource value: 0x7f09005b
            public const int DocumentListView = 2131296347;
            
            // aapt resource value: 0x7f09004c
            public const int DocumentTreeButton = 2131296332;
            
            // aapt resource value: 0x7f090054
            public const int EditText = 2131296340;
            
            // aapt resource value: 0x7f09004e
            public const int ElementNotes = 2131296334;
            
            // aapt resource value: 0x7f09000e
            public const int ExportButton = 2131296270;
            
            // aapt resource value: 0x7f090022
            public const int EyeDropperPanel = 2131296290;
            
            // aapt resource value: 0x7f090023
            public const int FileList = 2131296291;
            
            // aapt resource value: 0x7f09002f
            public const int FillButton = 2131296303;
            
            // aapt resource value: 0x7f090013
            public const int FillGridView = 2131296275;
            
            // aapt resource value: 0x7f090035
            public const int FontComboBox = 2131296309;
            
            // aapt resource value: 0x7f090036
            public const int FontSizeComboBox = 2131296310;
            
            // aapt resource value: 0x7f090024
            public const int FormContent = 2131296292;
            
            // aapt resource value: 0x7f090025
            public const int FormProgressBar = 2131296293;
            
            // aapt resource value: 0x7f090044
            public const int FrameHolder = 2131296324;
            
            // aapt resource value: 0x7f090026
            public const int FreeHandPanel = 2131296294;
            
            // aapt resource value: 0x7f090028
            public const int GalleryGrid = 2131296296;
            
            // aapt resource value: 0x7f090027
            public const int GalleryView = 2131296295;
            
            // aapt resource value: 0x7f090056
            public const int GridView = 2131296342;
            
            // aapt resource value: 0x7f090046
            public const int HidePanelButton = 2131296326;
            
            // aapt resource value: 0x7f09000f
            public const int HidePanelOnActionBar = 2131296271;
            
            // aapt resource value: 0x7f090003
            public const int ImageButton = 2131296259;
            
            // aapt resource value: 0x7f090029
            public const int ImageName = 2131296297;
            
            // aapt resource value: 0x7f090010
            public const int ImageView = 2131296272;
            
            // aapt resource value: 0x7f09002b
            public const int ItemImageView = 2131296299;
            
            // aapt resource value: 0x7f09002c
            public const int ItemTextIcon = 2131296300;
            
            // aapt resource value: 0x7f09002d
            public const int ItemTextView = 2131296301;
            
            // aapt resource value: 0x7f090053
            public const int LayoutButton = 2131296339;
            
            // aapt resource value: 0x7f090060
            public const int MessageText1 = 2131296352;
            
            // aapt resource value: 0x7f090061
            public const int MessageText2 = 2131296353;
            
            // aapt resource value: 0x7f090048
            public const int ObjectPropButton = 2131296328;
            
            // aapt resource value: 0x7f09005f
            public const int ObstacleButton = 2131296351;
            
            // aapt resource value: 0x7f09005c
            public const int PageListView = 2131296348;
            
            // aapt resource value: 0x7f090041
            public const int PageOrientationComboBox = 2131296321;
            
            // aapt resource value: 0x7f090049
            public const int PagePropButton = 2131296329;
            
            // aapt resource value: 0x7f090045
            public const int Panel = 2131296325;
            
            // aapt resource value: 0x7f09001d
            public const int PanelHolderView = 2131296285;
            
            // aapt resource value: 0x7f090040
            public const int PaperSizeButton = 2131296320;
            
            // aapt resource value: 0x7f09000b
            public const int ProfileButton = 2131296267;
            
            // aapt resource value: 0x7f09004f
            public const int ProgressBar = 2131296335;
            
            // aapt resource value: 0x7f090019
            public const int RedoButton = 2131296281;
            
            // aapt resource value: 0x7f09000a
            public const int RegisterButton = 2131296266;
            
            // aapt resource value: 0x7f090034
            public const int RouteComboBox = 2131296308;
            
            // aapt resource value: 0x7f09000d
            public const int SaveAsButton = 2131296269;
            
            // aapt resource value: 0x7f09000c
            public const int SaveButton = 2131296268;
            
            // aapt resource value: 0x7f090012
            public const int ScrollView = 2131296274;
            
            // aapt resource value: 0x7f09001a
            public const int SelectButton = 2131296282;
            
            // aapt resource value: 0x7f090050
            public const int SelectPanel = 2131296336;
            
            // aapt resource value: 0x7f090051
            public const int ShapePanel = 2131296337;
            
            // aapt resource value: 0x7f09001c
            public const int ShowActionBarButton = 2131296284;
            
            // aapt resource value: 0x7f09001b
            public const int ShowPanelButton = 2131296283;
            
            // aapt resource value: 0x7f090008
            public const int SignInButton = 2131296264;
            
            // aapt resource value: 0x7f090009
            public const int SignOutButton = 2131296265;
            
            // aapt resource value: 0x7f09004a
            public const int StencilsButton = 2131296330;
            
            // aapt resource value: 0x7f090030
            public const int StrokeButton = 2131296304;
            
            // aapt resource value: 0x7f09004d
            public const int StructureButton = 2131296333;
            
            // aapt resource value: 0x7f09002e
            public const int StyleButton1 = 2131296302;
            
            // aapt resource value: 0x7f09004b
            public const int StylePickerButton = 2131296331;
            
            // aapt resource value: 0x7f09002a
            public const int Text = 2131296298;
            
            // aapt resource value: 0x7f090038
            public const int TextBackgroundButton = 2131296312;
            
            // aapt resource value: 0x7f090059
            public const int TextBox = 2131296345;
            
            // aapt resource value: 0x7f090004
            public const int TextButton = 2131296260;
            
            // aapt resource value: 0x7f090037
            public const int TextFillButton = 2131296311;
            
            // aapt resource value: 0x7f090011
            public const int TextView = 2131296273;
            
            // aapt resource value: 0x7f09001f
            public const int ThemeListView = 2131296287;
            
            // aapt resource value: 0x7f09001e
            public const int ThemeStyleView = 2131296286;
            
            // aapt resource value: 0x7f090020
            public const int ThemeTextView = 2131296288;
            
            // aapt resource value: 0x7f090043
            public const int TitleTextView = 2131296323;
            
            // aapt resource value: 0x7f090057
            public const int ToolboxItemImageView = 2131296343;
            
            // aapt resource value: 0x7f090058
            public const int ToolboxItemTextView = 2131296344;
            
            // aapt resource value: 0x7f09005a
            public const int TopActionBar = 2131296346;
            
            // aapt resource value: 0x7f090018
            public const int UndoButton = 2131296280;
            
            // aapt resource value: 0x7f090042
            public const int UnitComboBox = 2131296322;
            
            // aapt resource value: 0x7f090007
            public const int UserNameText = 2131296263;
            
            // aapt resource value: 0x7f09005e
            public const int VisibleButton = 2131296350;
            
            // aapt resource value: 0x7f090062
            public const int ZoomPanel = 2131296354;
            
            // aapt resource value: 0x7f090015
            public const int customPortPanel = 2131296277;
            
            // aapt resource value: 0x7f090021
            public const int docTreeView = 2131296289;
            
            // aapt resource value: 0x7f09003f
            public const int hyperlinkTextBox = 2131296319;
            
            // aapt resource value: 0x7f090005
            public const int layerButton = 2131296261;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public class Integer {
            
            // aapt resource value: 0x7f080000
            public const int ga_dispatchPeriod = 2131230720;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public class Layout {
            
            // aapt resource value: 0x7f030000
            public const int ActionBar = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int ActionBarButton = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int ArrangeView = 2130903042;
            
            // aapt resource value: 0x7f030003
            public const int BottomActionBar = 2130903043;
            
            // aapt resource value: 0x7f030004
            public const int CategoryEditorView = 2130903044;
            
            // aapt resource value: 0x7f030005
            public const int ChangeEMailModel = 2130903045;
            
            // aapt resource value: 0x7f030006
            public const int ChangePasswordModel = 2130903046;
            
            // aapt resource value: 0x7f030007
            public const int ChartImage = 2130903047;
            
            // aapt resource value: 0x7f030008
            public const int ColorPickerView = 2130903048;
            
            // aapt resource value: 0x7f030009
            public const int ComboBoxElement = 2130903049;
            
            // aapt resource value: 0x7f03000a
            public const int ConnectLayout = 2130903050;
            
            // aapt resource value: 0x7f03000b
            public const int CouponModel = 2130903051;
            
            // aapt resource value: 0x7f03000c
            public const int CustomPortLayout = 2130903052;
            
            // aapt resource value: 0x7f03000d
            public const int DesignerForm = 2130903053;
            
            // aapt resource value: 0x7f03000e
            public const int DocumentTab = 2130903054;
            
            // aapt resource value: 0x7f03000f
            public const int DocumentTheme = 2130903055;
            
            // aapt resource value: 0x7f030010
            public const int DocumentTreeView = 2130903056;
            
            // aapt resource value: 0x7f030011
            public const int ExportForm = 2130903057;
            
            // aapt resource value: 0x7f030012
            public const int EyeDropperLayout = 2130903058;
            
            // aapt resource value: 0x7f030013
            public const int FileItem = 2130903059;
            
            // aapt resource value: 0x7f030014
            public const int FilePickerActionBar = 2130903060;
            
            // aapt resource value: 0x7f030015
            public const int FilePickerForm = 2130903061;
            
            // aapt resource value: 0x7f030016
            public const int FillPickerView = 2130903062;
            
            // aapt resource value: 0x7f030017
            public const int Form = 2130903063;
            
            // aapt resource value: 0x7f030018
            public const int FreeHandLayout = 2130903064;
            
            // aapt resource value: 0x7f030019
            public const int GalleryForm = 2130903065;
            
            // aapt resource value: 0x7f03001a
            public const int GalleryGroup = 2130903066;
            
            // aapt resource value: 0x7f03001b
            public const int HActionBarButton = 2130903067;
            
            // aapt resource value: 0x7f03001c
            public const int LoginModel = 2130903068;
            
            // aapt resource value: 0x7f03001d
            public const int MenuButton = 2130903069;
            
            // aapt resource value: 0x7f03001e
            public const int MenuItem = 2130903070;
            
            // aapt resource value: 0x7f03001f
            public const int MenuView = 2130903071;
            
            // aapt resource value: 0x7f030020
            public const int NotesView = 2130903072;
            
            // aapt resource value: 0x7f030021
            public const int ObjectPropertiesView = 2130903073;
            
            // aapt resource value: 0x7f030022
            public const int PagePropertiesView = 2130903074;
            
            // aapt resource value: 0x7f030023
            public const int PageTab = 2130903075;
            
            // aapt resource value: 0x7f030024
            public const int PanelFrame = 2130903076;
            
            // aapt resource value: 0x7f030025
            public const int PanelView = 2130903077;
            
            // aapt resource value: 0x7f030026
            public const int PaperSizeView = 2130903078;
            
            // aapt resource value: 0x7f030027
            public const int ProfileModel = 2130903079;
            
            // aapt resource value: 0x7f030028
            public const int Progress = 2130903080;
            
            // aapt resource value: 0x7f030029
            public const int RecentForm = 2130903081;
            
            // aapt resource value: 0x7f03002a
            public const int RecoverPasswordModel = 2130903082;
            
            // aapt resource value: 0x7f03002b
            public const int RegistrationModel = 2130903083;
            
            // aapt resource value: 0x7f03002c
            public const int SelectLayout = 2130903084;
            
            // aapt resource value: 0x7f03002d
            public const int ShapeLayout = 2130903085;
            
            // aapt resource value: 0x7f03002e
            public const int StencilsView = 2130903086;
            
            // aapt resource value: 0x7f03002f
            public const int StructureView = 2130903087;
            
            // aapt resource value: 0x7f030030
            public const int StylePickerView = 2130903088;
            
            // aapt resource value: 0x7f030031
            public const int TextDialog = 2130903089;
            
            // aapt resource value: 0x7f030032
            public const int TextEditor = 2130903090;
            
            // aapt resource value: 0x7f030033
            public const int ThemePickerView = 2130903091;
            
            // aapt resource value: 0x7f030034
            public const int ToolboxCategoryView = 2130903092;
            
            // aapt resource value: 0x7f030035
            public const int ToolboxItemView = 2130903093;
            
            // aapt resource value: 0x7f030036
            public const int ToolboxSingleCategoryView = 2130903094;
            
            // aapt resource value: 0x7f030037
            public const int TopActionBar = 2130903095;
            
            // aapt resource value: 0x7f030038
            public const int TreeViewElementView = 2130903096;
            
            // aapt resource value: 0x7f030039
            public const int UpgradeDialog = 2130903097;
            
            // aapt resource value: 0x7f03003a
            public const int UpgradeForm = 2130903098;
            
            // aapt resource value: 0x7f03003b
            public const int UpgradeViewModel = 2130903099;
            
            // aapt resource value: 0x7f03003c
            public const int ZoomLayout = 2130903100;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7f040001
            public const int ApplicationName = 2130968577;
            
            // aapt resource value: 0x7f040003
            public const int Grapholite_GrapholiteActivity = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int Grapholite_GrapholiteMainActivity = 2130968580;
            
            // aapt resource value: 0x7f040002
            public const int ga_trackingId = 2130968578;
            
            // aapt resource value: 0x7f040000
            public const int library_name = 2130968576;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public class Style {
            
            // aapt resource value: 0x7f06001a
            public const int ArtGrapholiteTheme = 2131099674;
            
            // aapt resource value: 0x7f06001b
            public const int ArtGrapholiteTheme_Splash = 2131099675;
            
            // aapt resource value: 0x7f060016
            public const int ComboBoxStyle = 2131099670;
            
            // aapt resource value: 0x7f060002
            public const int CustomDialogTheme = 2131099650;
            
            // aapt resource value: 0x7f060006
            public const int EditNumberStyle = 2131099654;
            
            // aapt resource value: 0x7f060005
            public const int EditTextStyle = 2131099653;
            
            // aapt resource value: 0x7f060012
            public const int ErrorLabelStyle = 2131099666;
            
            // aapt resource value: 0x7f060000
            public const int GrapholiteTheme = 2131099648;
            
            // aapt resource value: 0x7f060001
            public const int GrapholiteTheme_Splash = 2131099649;
            
            // aapt resource value: 0x7f060003
            public const int GridRowStyle = 2131099651;
            
            // aapt resource value: 0x7f06000e
            public const int GridStyle = 2131099662;
            
            // aapt resource value: 0x7f060007
            public const int GroupStyle = 2131099655;
            
            // aapt resource value: 0x7f06000f
            public const int HeaderStyle = 2131099663;
            
            // aapt resource value: 0x7f060009
            public const int ImageButtonStyle = 2131099657;
            
            // aapt resource value: 0x7f060004
            public const int Label = 2131099652;
            
            // aapt resource value: 0x7f060011
            public const int LabelStyle = 2131099665;
            
            // aapt resource value: 0x7f060013
            public const int LinkStyle = 2131099667;
            
            // aapt resource value: 0x7f060019
            public const int MetricStyle = 2131099673;
            
            // aapt resource value: 0x7f060018
            public const int NumberEditStyle = 2131099672;
            
            // aapt resource value: 0x7f060010
            public const int PGGroupStyle = 2131099664;
            
            // aapt resource value: 0x7f06000d
            public const int PageImageButtonStyle = 2131099661;
            
            // aapt resource value: 0x7f06000b
            public const int PageImageStyle = 2131099659;
            
            // aapt resource value: 0x7f06000a
            public const int PanelImageButtonStyle = 2131099658;
            
            // aapt resource value: 0x7f06000c
            public const int RoundButtonStyle = 2131099660;
            
            // aapt resource value: 0x7f060014
            public const int SwitchStyle = 2131099668;
            
            // aapt resource value: 0x7f060008
            public const int TrialButtonStyle = 2131099656;
            
            // aapt resource value: 0x7f060017
            public const int ValueEditStyle = 2131099671;
            
            // aapt resource value: 0x7f060015
            public const int ValueStyle = 2131099669;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Styleable {
            
            // aapt resource value: { 0x01010119,0x0101014f,0x7f010000 }
            public static int[] ActionBarButtonAttributes = new int[] {
                    16843033,
                    16843087,
                    2130771968};
            
            // aapt resource value: 2
            public const int ActionBarButtonAttributes_ImageName = 2;
            
            // aapt resource value: 0
            public const int ActionBarButtonAttributes_android_src = 0;
            
            // aapt resource value: 1
            public const int ActionBarButtonAttributes_android_text = 1;
            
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
            
            // aapt resource value: 1
            public const int BindingAttributes_Action = 1;
            
            // aapt resource value: 2
            public const int BindingAttributes_Action1 = 2;
            
            // aapt resource value: 3
            public const int BindingAttributes_Action2 = 3;
            
            // aapt resource value: 4
            public const int BindingAttributes_Action3 = 4;
            
            // aapt resource value: 0
            public const int BindingAttributes_Bind = 0;
            
            // aapt resource value: 5
            public const int BindingAttributes_Bind1 = 5;
            
            // aapt resource value: 6
            public const int BindingAttributes_Bind2 = 6;
            
            // aapt resource value: 7
            public const int BindingAttributes_Bind3 = 7;
            
            // aapt resource value: 8
            public const int BindingAttributes_Bind4 = 8;
            
            // aapt resource value: 14
            public const int BindingAttributes_Command = 14;
            
            // aapt resource value: 12
            public const int BindingAttributes_TabInit = 12;
            
            // aapt resource value: 13
            public const int BindingAttributes_TabPage = 13;
            
            // aapt resource value: 9
            public const int BindingAttributes_Value = 9;
            
            // aapt resource value: 10
            public const int BindingAttributes_Value1 = 10;
            
            // aapt resource value: 11
            public const int BindingAttributes_Value2 = 11;
            
            // aapt resource value: { 0x010101e1,0x010102d9,0x7f010012,0x7f010013,0x7f010014,0x7f010015,0x7f010016 }
            public static int[] MenuAttributes = new int[] {
                    16843233,
                    16843481,
                    2130771986,
                    2130771987,
                    2130771988,
                    2130771989,
                    2130771990};
            
            // aapt resource value: 4
            public const int MenuAttributes_Checkable = 4;
            
            // aapt resource value: 3
            public const int MenuAttributes_Checked = 3;
            
            // aapt resource value: 5
            public const int MenuAttributes_Click = 5;
            
            // aapt resource value: 6
            public const int MenuAttributes_CustomView = 6;
            
            // aapt resource value: 2
            public const int MenuAttributes_Enabled = 2;
            
            // aapt resource value: 1
            public const int MenuAttributes_android_showAsAction = 1;
            
            // aapt resource value: 0
            public const int MenuAttributes_android_title = 0;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
