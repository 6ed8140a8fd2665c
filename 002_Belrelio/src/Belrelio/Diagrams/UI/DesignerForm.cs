/*
 * Hosts the diagram editor screen: it builds the editing environment, binds the form to the
 * current document and its tool, and restores or opens a document when the activity is created.
 * Documents arrive from several routes: intents from other apps, the file dialog, gallery
 * templates, saved instance state and a chooser activity result. Each route ends in OpenDocument,
 * which adds a DocumentModel to DesignerModel.DocumentModels and makes it current. Saving first
 * runs CheckBilling, which may show purchase dialogs, and then writes the package through
 * SerializationService. Application state is saved by a repeating timer and on activity stop. The
 * static isFirstStart and CloseGallery flags are shared by every form instance in the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.OS;
using Belrelio.Core;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts.Design;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.Diagrams.Icons;
using Belrelio.Diagrams.Visio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.SaaS;
using System.Reflection;
using System.Threading;
using Belrelio.Drawing.UI;
using Dropins.Chooser.Android;
using Android.Graphics.Drawables;

namespace Belrelio.Diagrams.UI
{
	public class DesignerForm : Form
	{
        /// <summary>
        /// Static, so it is cleared by the first form's OnActivityCreate. Only that first call per
        /// process tries RestoreAppState; later forms go straight to the special-file, gallery or
        /// blank-document path.
        /// </summary>
        private static bool isFirstStart = true;

        private string lastPath = "";
        private IProgressDialog progress;
        /// <summary>
        /// Starts true, so IsTrial reports trial until the bound UserModel.IsTrial sets it false.
        /// The getter also checks the "Licensed" constant.
        /// </summary>
        private bool isTrial = true;
        /// <summary>
        /// Autosave timer created and started in the constructor. Nothing in this class stops it.
        /// </summary>
        private System.Timers.Timer timer;
        private bool showTrialMessage;
        private DataContext dataContext;
        /// <summary>
        /// Keeps the binding that drives CurrentTool from the tool of the current document.
        /// </summary>
        private Binding toolBinding;
        public GrapholiteEnvironment env;
        private DesignerModel designerModel;


        /// <summary>
        /// The order matters. env must exist before DesignerModel is read from it, and
        /// DesignerModel must be set before InitDefaultPath, because GetAppConts resolves constants
        /// through DesignerModel.Container.
        /// </summary>
        public DesignerForm()
        {
            env = CreateGrapholiteEnvironment(this);
            DesignerModel = env.MainModel;
            InitDefaultPath();
            InitAnimations();

            panelHolder = new PanelControl(this);
            // The panel holder is created here, but its view joins the layout only in LoadPanels,
            // once the activity exists.
            panelHolder.SetupInitPanel(typeof(PagePropertiesView), "Panels_PageProperties");

            dataContext = new DataContext(this);
            // When the document's Tool changes, the binding runs the CurrentTool setter, and that
            // setter animates the tool panels.
            toolBinding = dataContext.AddBinding(this, "CurrentTool", "DesignerModel.DocumentModel.Tool");

            // If resolving UserModel throws, the failure is swallowed and UserModel stays null.
            // SignOut therefore uses a null-conditional call.
            try
            {
                UserModel = DesignerModel.Container.Resolve<UserModel>();
            }
            catch
            {

            }

            // IsTrial follows UserModel.IsTrial, and ShowTrialMessage follows IsTrial. A change to
            // the user's trial state therefore reaches ShowTrialMessage through both bindings.
            dataContext.AddBinding(this, "IsTrial", "UserModel.IsTrial");
            dataContext.AddBinding(this, "ShowTrialMessage", "IsTrial");

            // Intents that other apps hand to the application arrive here. The handler is removed
            // again in OnClosed.
            BelrelioApplication.App.OnExecuteAction += App_OnExecuteAction;
            // The saved state goes under the app's personal folder, in a ".ApplicationState"
            // subfolder. SaveState and RestoreState both use this folder.
            DesignerModel.FileModel.STATE_FOLDER = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".ApplicationState");
            timer = new System.Timers.Timer(1000 * 60 * 3);
            timer.AutoReset = true;
            // Fires on a timer thread every 3 minutes (1000 * 60 * 3 = 180000 ms) and repeats
            // because AutoReset is true. The save is posted to the main thread, so open work is
            // written to STATE_FOLDER without user action. It keeps running until the timer is stopped.
            timer.Elapsed += (s, e) => new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    DesignerModel.FileModel.SaveState();
                }
                catch
                {
                }
            });
            timer.Start();
            // Resolved once and kept. The progress dialog is not used elsewhere in this class.
            progress = DesignerModel.Container.Resolve<IProgressDialog>();
        }

        /// <summary>
        /// Blocks on .Result until the license provider has checked both the Save and Export
        /// features. It is true only when that check succeeds.
        /// </summary>
        public bool IsPremium
        {
            get { return designerModel.Container.Resolve<ILicenseProvider>().CheckLicenses(new LicensedFeature[] { DesignerLicensedFeature.Save, DesignerLicensedFeature.Export }).Result; }
        }

        public bool ShowTrialMessage
        {
            // Both parts must be true: the stored flag, which the binding feeds from IsTrial, and
            // the app constant "ShowTrial". The getter throws if the constant is not a bool.
            get { return showTrialMessage && (bool)GetAppConts("ShowTrial"); }
            set
            {
                if (showTrialMessage != value)
                {
                    showTrialMessage = value;
                    RaisePropertyChanged("ShowTrialMessage");
                }
            }
        }

        public bool IsTrial
        {
            // An app constant "Licensed" of true overrides the stored flag. For example, isTrial
            // true with Licensed true gives false.
            get { return isTrial && !(bool)GetAppConts("Licensed"); }
            set
            {
                if (isTrial != value)
                {
                    isTrial = value;
                    RaisePropertyChanged("IsTrial");
                }
            }
        }

        public void ShowTrialDialog()
        {
        }

        /// <summary>
        /// Removing the handler stops intents from reaching a closed form. Without it, the
        /// application event would keep this form alive.
        /// </summary>
        protected override Task OnClosed()
        {
            BelrelioApplication.App.OnExecuteAction -= App_OnExecuteAction;
            return base.OnClosed();
        }

        /// <summary>
        /// sender is expected to be an Intent. View and Edit open the file at the data path. Send
        /// inserts one shared stream as a picture, and SendMultiple inserts each stream in the
        /// list.
        /// </summary>
        private void App_OnExecuteAction(object sender, EventArgs e)
        {
            var intent = sender as Intent;
            switch (intent.Action)
            {
                case Intent.ActionView:
                case Intent.ActionEdit:
                    OpenDiagramInDesigner(intent.Data.Path);
                    break;
                case Intent.ActionSend:
                    // A picture is inserted only when a document is open. A share received while
                    // no document is open is dropped.
                    if (DesignerModel?.DocumentModel != null)
                    {
                        var photoUri = (Android.Net.Uri)intent.GetParcelableExtra(Intent.ExtraStream);
                        InsertPictureToDocument(Activity, photoUri);
                    }
                    break;
                case Intent.ActionSendMultiple:
                    if (DesignerModel?.DocumentModel != null)
                    {
                        var photoUris = intent.Extras.GetParcelableArrayList(Intent.ExtraStream);
                        foreach (var photoUri in photoUris)
                        {
                            InsertPictureToDocument(Activity, (Android.Net.Uri)photoUri);
                        }

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes every form stacked above this one, awaiting each close, until this form is
        /// current or no form is current. Only then does it open the file, so the document appears
        /// in the visible designer.
        /// </summary>
        private async Task OpenDiagramInDesigner(string fileName)
        {
            while (CurrentForm != this && CurrentForm != null)
                await CurrentForm.Close();
            await OpenDiagramFileAsync(fileName);
        }


        public UserModel UserModel { get; }

        /// <summary>
        /// Writes the open documents to STATE_FOLDER. OnActivityStop calls it and swallows any
        /// failure.
        /// </summary>
        public void SaveAppState()
        {
            DesignerModel.FileModel.SaveState();
        }

        /// <summary>
        /// Returns true only when restoring left a current document. OnActivityCreate uses that
        /// result to skip the gallery and the blank-document path.
        /// </summary>
        private bool RestoreAppState()
        {
            DesignerModel.FileModel.RestoreState();
            return DesignerModel.DocumentModel != null;
        }

        public bool SaveEnabled
        {
            get
            {
                // Read from the "CanSave" constant on each access. When it is false, both save
                // paths return false without writing anything.
                return (bool)GetAppConts("CanSave");
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own environment. It runs from the constructor
        /// before any field set later in the constructor.
        /// </summary>
        protected virtual GrapholiteEnvironment CreateGrapholiteEnvironment(DesignerForm form)
        {
            return new GrapholiteEnvironment(form);
        }

        public bool FloorPlans { get; set; }

        /// <summary>
        /// Sets LastPath to "&lt;external storage&gt;/&lt;RootFolder constant&gt;" and creates that
        /// folder if it is missing. If creation throws, LastPath falls back to the storage root
        /// itself.
        /// </summary>
        private void InitDefaultPath()
        {
            LastPath = Android.OS.Environment.ExternalStorageDirectory + "/" + GetAppConts("RootFolder");
            if (!Directory.Exists(LastPath))
            {
                try
                {
                    Directory.CreateDirectory(LastPath);
                }
                catch
                {
                    LastPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                }
            }
        }


        public string LastPath
        {
            get { return lastPath; }
            set
            {
                if (lastPath != value)
                {
                    lastPath = value;
                    RaisePropertyChanged("LastPath");
                }
            }
        }

        Tool currentTool;

        /// <summary>
        /// Setting a different tool slides the old tool's bottom panel out and then the new tool's
        /// panel in, using the shared bottom animations. Only the zoom, shape, select, eyedropper
        /// and custom-port tools have panels; every other tool animates nothing.
        /// </summary>
        public Tool CurrentTool
        {
            get { return currentTool; }
            set
            {
                if (currentTool != value)
                {
                    var doc = DesignerModel.DocumentModel;
                    // No animation runs when no document is open, when there was no previous
                    // tool, or before the form has its activity (a file handed in at a cold start).
                    if (doc != null && currentTool != null && Activity != null)
                    {
                        if (currentTool == doc.ZoomTool)
                            zoomPanel.StartAnimation(hideBottomPanelAnimation);
                        else if (currentTool == doc.ShapeTool)
                            shapePanel.StartAnimation(hideBottomPanelAnimation);
                        else if (currentTool == doc.SelectTool)
                            selectPanel.StartAnimation(hideBottomPanelAnimation);
                        else if (currentTool is EyedropperTool)
                            eyeDropperPanel.StartAnimation(hideBottomPanelAnimation);
                        else if (currentTool is CustomPortTool)
                            customPortPanel.StartAnimation(hideBottomPanelAnimation);
                    }
                    // The field changes between the two checks, so the first block animates the
                    // previous tool and the second animates the new one.
                    currentTool = value;
                    if (doc != null && currentTool != null && Activity != null)
                    {
                        if (currentTool == DesignerModel.DocumentModel.ZoomTool)
                            zoomPanel.StartAnimation(showBottomPanelAnimation);
                        else if (currentTool == doc.ShapeTool)
                            shapePanel.StartAnimation(showBottomPanelAnimation);
                        else if (currentTool == doc.SelectTool)
                            selectPanel.StartAnimation(showBottomPanelAnimation);
                        else if (currentTool is EyedropperTool)
                            eyeDropperPanel.StartAnimation(showBottomPanelAnimation);
                        else if (currentTool is CustomPortTool)
                            customPortPanel.StartAnimation(showBottomPanelAnimation);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old model to the new one, so a replaced
        /// model no longer calls this form. Setting the same model again does nothing.
        /// </summary>
        public DesignerModel DesignerModel
        {
            get { return designerModel; }
            set
            {

                if (designerModel != value)
                {
                    if (designerModel != null)
                    {
                        designerModel.PropertyChanged -= DesignerModel_PropertyChanged;
                    }
                    designerModel = value;
                    if (designerModel != null)
                    {
                        designerModel.PropertyChanged += DesignerModel_PropertyChanged;
                    }
                    RaisePropertyChanged("DesignerModel");
                }
            }
        }

        private void DesignerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override int GetFormLayoutResourceId()
        {
            return Resource.Layout.DesignerForm;
        }

        private bool topActionBarVisible;

        /// <summary>
        /// true slides the top bar down and the bottom bar up into view; false slides both out. The
        /// animations run only on a real change, but PropertyChanged is raised on every set, even
        /// when the value is unchanged.
        /// </summary>
        public bool TopActionBarVisible
        {
            get { return topActionBarVisible; }
            set
            {
                if (topActionBarVisible != value)
                {
                    topActionBarVisible = value;
                    if (topActionBarVisible)
                    {
                        topActionBar.StartAnimation(showTopPanelAnimation);
                        bottomActionBar.StartAnimation(showBottomPanelAnimation);
                    }
                    else
                    {
                        topActionBar.StartAnimation(hideTopPanelAnimation);
                        bottomActionBar.StartAnimation(hideBottomPanelAnimation);
                    }
                }
                RaisePropertyChanged("TopActionBarVisible");
            }
        }

        /// <summary>
        /// Static and shared by every designer form. When it is set and no document is open,
        /// closing the gallery also closes the designer, and the flag is then reset to false.
        /// </summary>
        static bool closeGallery;

        public static bool CloseGallery
        {
            get
            {
                return DesignerForm.closeGallery;
            }
            set
            {
                DesignerForm.closeGallery = value;
            }
        }

        public override void OnActivityRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnActivityRestoreInstanceState(savedInstanceState);
        }

        /// <summary>
        /// Handles a saved bundle that has "OpenForExport" set. A non-empty "FileNameForOpen" opens
        /// that file; an empty one creates a blank document. It returns true whenever the flag was
        /// set, so the caller skips its own startup path.
        /// </summary>
        private bool OpenSpecialFile(Bundle savedInstanceState)
        {
            bool result = false;
            if (savedInstanceState != null && savedInstanceState.GetBoolean("OpenForExport", false))
            {
                var fileName = savedInstanceState.GetString("FileNameForOpen", "");
                if (fileName != "")
                {
                    OpenDiagramFile(fileName);
                    result = true;
                }
                else
                {
                    CreateBlank();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs after the base activity has created the views. It wires the panel and touch
        /// handler, then picks the first document source that applies: restored state (first start
        /// only), then the special file, then the gallery or a blank document. Any exception is
        /// shown as a message instead of crashing creation.
        /// </summary>
        public override void OnActivityCreate(Bundle savedInstanceState)
        {
            base.OnActivityCreate(savedInstanceState);
            selectButton.Typeface = CustomFonts.GetFont("grapholiteicons");
            // LoadPanels needs Activity, because panelHolderView is looked up from it. It cannot
            // run in the constructor.
            LoadPanels();
            diagramView.Touch += diagramView_Touch;
            diagramView.RequestFocus();
            bool restored = false;
            try
            {
                if (isFirstStart)
                {
                    isFirstStart = false;
                    restored = RestoreAppState();
                }

                // OpenSpecialFile runs first and may open a document even when state was restored.
                // The fallback runs only when it returned false and nothing was restored.
                if (!OpenSpecialFile(savedInstanceState) && !restored)
                {
                    if ((bool)GetAppConts("ShowGallery"))
                    {
                        if (DesignerModel.DocumentModel == null)
                        {
                            // With no document open, the gallery opens unless CloseGallery asks
                            // for the designer to close instead.
                            if (!CloseGallery)
                            {
                                CreateDiagram();
                            }
                            else
                            {
                                Close();
                            }
                        }
                        // Reset after use, so the request to close the gallery applies to one
                        // creation only.
                        CloseGallery = false;
                    }
                    else
                    {
                        if (DesignerModel.DocumentModel == null)
                            CreateBlank();
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog is shown without being awaited. If no IMessageDialog resolves, the
                // error is dropped.
                var dlg = DesignerModel.Container.Resolve<IMessageDialog>();
                if (dlg != null)
                    dlg.ShowMessageAsync(ex.Message);
            }
        }

        public virtual void CreateBlank()
        {

        }

		/// <summary>
		/// Saving state here means open work survives the activity being stopped or killed. A
		/// failed save must not stop the base stop handling, so it is swallowed.
		/// </summary>
		public override void OnActivityStop()
		{
            try
            {
                SaveAppState();
            }
            catch
            {
            }
            base.OnActivityStop();
        }

        /// <summary>
        /// Cancels any gesture in progress and detaches the touch handler before disposing the
        /// view. The handler is detached so it does not fire on a disposed view.
        /// </summary>
        public override void OnActivityDestroy()
        {
            if (diagramView != null)
            {
                diagramView.MouseCancel();
                diagramView.Touch -= diagramView_Touch;
                diagramView.Dispose();
            }

			base.OnActivityDestroy();

		}

	    private PanelControl panelHolder;

	    public PanelControl Panel
	    {
            get { return panelHolder; }
	        set
	        {
                if (panelHolder != value)
                {
                    panelHolder = value;
                    RaisePropertyChanged("Panel");
                }
	        }
	    }

		/// <summary>
		/// Adds the panel holder's view into the layout frame and shows the panel set in the
		/// constructor, "Panels_PageProperties".
		/// </summary>
		private void LoadPanels()
		{
		    panelHolderView.AddView(panelHolder.View);
            Panel.ShowCurrentPanel();
		}

        /// <summary>
        /// The first back press only hides a visible action bar. With the bar hidden, back asks
        /// whether to exit.
        /// </summary>
        public override async Task OnActivityBackPressed()
        {
            if (TopActionBarVisible)
            {
                HideActionBar();
                return;
            }
            await AskExitDialog();

        }

        /// <summary>
        /// The form closes only on Yes. No leaves everything as it was.
        /// </summary>
        private async Task AskExitDialog()
        {
            using (var d = new CustomDialog((string)GetAppConts("ApplicationFullName"), LS["Designer_Exit"], DialogButtons.No | DialogButtons.Yes))
            {
                var result = await d.Show();
                if (result == DialogButtons.Yes)
                {
                    await Close();
                }
            }
        }

        /// <summary>
        /// Closes the documents one by one under a wait indicator. Closing is cancelled if any
        /// document is left, which happens when closing one of them did not go through.
        /// </summary>
        protected override async Task OnClosing(System.ComponentModel.CancelEventArgs arg)
        {
            await ExecuteAsync1(LS["Misc_PleaseWait"], async () =>
           {
               await CloseAllDocumentsAsync();
           });
            arg.Cancel = DesignerModel.DocumentModels.Count != 0;
        }

        /// <summary>
        /// True only while CloseAllDocumentsAsync runs. RemoveDiagramModelAsync reads it, so
        /// emptying the list does not open the gallery in the middle of a close-all.
        /// </summary>
        bool closingAll;

        /// <summary>
        /// Runs once per document that was open at the start. Each pass selects index 0 and closes
        /// it, and the loop stops at the first close that leaves the current document unchanged.
        /// For example, with [A,B,C] and a refused close of A, B and C stay open.
        /// </summary>
        private async Task CloseAllDocumentsAsync()
        {
            closingAll = true;
            var docs = DesignerModel.DocumentModels.ToArray();
            foreach (var doc in docs)
            {
                SelectDiagram(0);
                if (!await CloseDiagramAsync()) break;
            }
            closingAll = false;
        }

        /// <summary>
        /// Any touch on the diagram hides the action bar.
        /// </summary>
        void diagramView_Touch(object sender, View.TouchEventArgs e)
        {
            HideActionBar();
            // Handled is false, so the diagram view still receives the touch for drawing and
            // selection.
            e.Handled = false;
        }

        public void DebugMemory()
        {
            MemoryHelper.GCToLog();
        }

        /// <summary>
        /// Shows a popup at the screen position using the items as given. The chosen item's command
        /// runs with its parameter only when the menu reports a selection, the result is a
        /// MenuItemCommand, and that item has a command.
        /// </summary>
        public async Task ShowContextMenu(IList<MenuItemBase> items, Vector2D pos, bool showCheckmark, bool showImage)
		{
			using (CustomPopupMenu menu = new CustomPopupMenu(this))
			{
				menu.Adapter = new MenuAdapter(items)
				{
					ShowCheckmark = showCheckmark,
					ShowImage = showImage
				};
				if (await menu.Show((float)pos.X, (float)pos.Y))
				{
					var cmd = menu.Result as MenuItemCommand;
					if (cmd != null)
					{
						if (cmd.Command != null)
							cmd.Command.Execute(cmd.CommandParameter);
					}
				}
			}
		}

        public IBindingConverter GetNotConverter()
        {
            return new NotConverter();
        }

        /// <summary>
        /// Builds checkable toggles for the eyedropper options, each reading its check state
        /// through a getter lambda. The separate fill, stroke, text-fill and text-property toggles
        /// can run only while ApplyWholeStyle is off.
        /// </summary>
        public async Task ShowEyedropperOptions(View view)
        {
			var LS = DesignerModel.LS;
			var list = new List<MenuItemBase>();
			// Casts the current tool. This requires the eyedropper to be the active tool when the
			// menu opens.
			var doc = (EyedropperTool)DesignerModel.DocumentModel.Tool;


			list.Add(new MenuItemCommand(LS["ToolPanels_ApplyWholeStyle"], new MenuCommand(o => doc.ApplyWholeStyle = !doc.ApplyWholeStyle), null, () => doc.ApplyWholeStyle) { Checkable = true } );
			list.Add(new MenuSeparator());
			list.Add(new MenuItemCommand(LS["ToolPanels_ApplyFill"], new MenuCommand(o => doc.ApplyFill = !doc.ApplyFill) { CanExecuteCommand = () => !doc.ApplyWholeStyle }, null, () => doc.ApplyFill ) { Checkable = true });
			list.Add(new MenuItemCommand(LS["ToolPanels_ApplyStroke"], new MenuCommand(o => doc.ApplyStroke = !doc.ApplyStroke) { CanExecuteCommand = () => !doc.ApplyWholeStyle }, null, () => doc.ApplyStroke) { Checkable = true });
            list.Add(new MenuItemCommand(LS["ToolPanels_ApplyTextFill"], new MenuCommand(o => doc.ApplyTextFill = !doc.ApplyTextFill) { CanExecuteCommand = () => !doc.ApplyWholeStyle }, null, () => doc.ApplyTextFill) { Checkable = true });
            list.Add(new MenuItemCommand(LS["ToolPanels_ApplyTextProperties"], new MenuCommand(o => doc.ApplyTextProperties = !doc.ApplyTextProperties) { CanExecuteCommand = () => !doc.ApplyWholeStyle }, null, () => doc.ApplyTextProperties) { Checkable = true });

            // GetLocationOnScreen fills the array with x and y, so the menu opens at the top-left
            // corner of the view.
            var pos = new int[2];
			view.GetLocationOnScreen(pos);

            await ShowContextMenu(list, new Vector2D(pos[0], pos[1]), true, false);


		}


		public Belrelio.LocalizationService LS => Belrelio.LocalizationService.Current;

		/// <summary>
		/// The popup hosts a menu view whose picture, capture and drawing entries call back into
		/// this form. CloseAction is set after the popup exists, so an entry can close the popup
		/// that contains it.
		/// </summary>
		public async Task ShowMenu(View view)
        {
            var pos = new int[2];
            view.GetLocationOnScreen(pos);

            var menuView = new Android.Widget.MenuView(Activity, DesignerModel);
            menuView.InsertPictureAction = InsertPicture;
            menuView.CapturePictureAction = CapturePicture;
            menuView.InsertDrawingAction = InsertDrawing;

            using (CustomPopupWindow menu = new CustomPopupWindow(this, menuView))
            {
                menuView.CloseAction = (() => menu.CloseDialog());
                await menu.Show(view);
            }

        }

        /// <summary>
        /// Assigns the document's DefaultTool directly, whereas SwitchToManipulateTool goes through
        /// SetTool. Either way the CurrentTool binding then updates the panels.
        /// </summary>
        public void BackToDefaultTool()
        {
            DesignerModel.DocumentModel.Tool = DesignerModel.DocumentModel.DefaultTool;
        }


        private void InsertPicture()
        {
            InsertPictureAsync();
        }

        private void InsertDrawing()
        {
            InsertDrawingAsync();
        }

        /// <summary>
        /// Standard edit commands come from the document's command table, each with an icon glyph
        /// string. The Replace toggle is added only when exactly one element is selected; clicking
        /// it flips ReplaceMode and closes the menu.
        /// </summary>
        private List<MenuItemBase> BuildSmartMenu()
        {
            var LS = DesignerModel.LS;
            List<MenuItemBase> items = new List<MenuItemBase>();
            var doc = DesignerModel.DocumentModel;
            items.Add(new MenuItemCommand(LS["Menu_Copy"], doc.Commands["Copy"], null, null, "\xE004"));
            items.Add(new MenuItemCommand(LS["Menu_Cut"], doc.Commands["Cut"], null, null, "\xE005"));
            items.Add(new MenuItemCommand(LS["Menu_Paste"], doc.Commands["Paste"], null, null, "\xE010"));
            items.Add(new MenuItemCommand(LS["Menu_PasteInPlace"], doc.Commands["PasteInPlace"], null, null, "\xE012"));
            items.Add(new MenuItemCommand(LS["Menu_PasteFormat"], doc.Commands["PasteFormat"], null, null, "\xE011"));
            items.Add(new MenuItemCommand(LS["Menu_Undo"], doc.Commands["Undo"], null, null, "\xE01C"));
            items.Add(new MenuItemCommand(LS["Menu_Redo"], doc.Commands["Redo"], null, null, "\xE016"));
            if (doc.SelectionService.Selection.Count == 1)
                items.Add(new MenuItemCommand(LS["ToolboxPanel_Replace"], new MenuCommand(p => ReplaceMode = !ReplaceMode), null, () => ReplaceMode) { Checkable = true, CloseOnClick = true });

			return items;
		}

		public bool ReplaceMode { get; set; }

		/// <summary>
		/// Appends the shape's smart-tag items after the edit commands. The separator is added only
		/// when there is at least one smart-tag item, so an empty list adds nothing.
		/// </summary>
		public async Task ShowSmartMenu (IList<Belrelio.Drawing.SmartTagItem> items, Vector2D pos)
		{
			var smartList = BuildSmartMenu();
			if (items.Count > 0)
			{
				smartList.Add(new MenuSeparator());
				foreach (var item in items)
				{
					smartList.Add(SmartTagItemConverterVisitor.Convert(item));
				}
			}
			await ShowContextMenu(smartList, pos, true, true);
		}

	    private TranslateAnimation showTopPanelAnimation;
	    private TranslateAnimation hideTopPanelAnimation;
	    private TranslateAnimation showBottomPanelAnimation;
	    private TranslateAnimation hideBottomPanelAnimation;

	    /// <summary>
	    /// All four animations move by the view's own height over 300 ms. Show animations start one
	    /// height off-screen (-1 above for the top bar, +1 below for the bottom panels) and end at
	    /// 0; hide animations do the reverse.
	    /// </summary>
	    private void InitAnimations()
	    {
            showTopPanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, -1, Dimension.RelativeToSelf, 0);
            showTopPanelAnimation.Duration = 300;

            hideTopPanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, -1);
            hideTopPanelAnimation.Duration = 300;

            showBottomPanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 1, Dimension.RelativeToSelf, 0);
            showBottomPanelAnimation.Duration = 300;

            hideBottomPanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 1);
            hideBottomPanelAnimation.Duration = 300;
        }

        /// <summary>
        /// Select-all, nodes-only and connections-only come from document commands. Select-none
        /// clears the selection service directly.
        /// </summary>
        public async Task ShowSelectMenu(View view)
        {
            var pos = new int[2];
            view.GetLocationOnScreen(pos);
			List<MenuItemBase> items = new List<MenuItemBase>();
			var LS = DesignerModel.LS;
			var doc = DesignerModel.DocumentModel;
			items.Add(new MenuItemCommand(LS["ToolPanels_SelectAll"], doc.Commands["SelectAll"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_SelectNodes"], doc.Commands["SelectNodes"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_SelectConnections"], doc.Commands["SelectConnections"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_SelectNone"], new MenuCommand(o => doc.SelectionService.Clear())));
            Vector2D posView = new Vector2D(pos[0], pos[1]);
            await ShowContextMenu(items, posView, false, false);
        }

        /// <summary>
        /// Commands come from the current document's PathShapeService, so this needs an open
        /// document.
        /// </summary>
        public async Task ShowShapeMenu(View view)
        {
			List<MenuItemBase> items = new List<MenuItemBase>();
			var doc = DesignerModel.DocumentModel.LocalContainer.Resolve<PathShapeService>();
			items.Add(new MenuItemCommand(LS["ToolPanels_Symmetric"], doc.Commands["SetSymmetricMode"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Smooth"], doc.Commands["SetSmoothMode"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Independent"], doc.Commands["SetIndependentMode"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Straight"], doc.Commands["SetSegmentMode"]));

			var pos = new int[2];
			view.GetLocationOnScreen(pos);
			Vector2D posView = new Vector2D(pos[0], pos[1]);
			await ShowContextMenu(items, posView, false, false);
		}

		/// <summary>
		/// Offers the combining operations of the same PathShapeService, opened at the view's
		/// screen position.
		/// </summary>
		public async Task ShowPointTypeMenu(View view)
		{
			List<MenuItemBase> items = new List<MenuItemBase>();
			var doc = DesignerModel.DocumentModel.LocalContainer.Resolve<PathShapeService>();
			items.Add(new MenuItemCommand(LS["ToolPanels_Compound"], doc.Commands["Joint"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Union"], doc.Commands["Union"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Intersect"], doc.Commands["Intersect"]));
			items.Add(new MenuItemCommand(LS["ToolPanels_Substract"], doc.Commands["Substract"]));

			var pos = new int[2];
			view.GetLocationOnScreen(pos);
			Vector2D posView = new Vector2D(pos[0], pos[1]);
			await ShowContextMenu(items, posView, false, false);
		}

		public void SwitchToManipulateTool()
		{
			DesignerModel.DocumentModel.SetTool(DesignerModel.DocumentModel.DefaultTool);
		}

        public DiagramView DiagramView { get { return diagramView; } }

        /// <summary>
        /// Makes the document at that index in DocumentModels current. The index must be inside the
        /// list.
        /// </summary>
        private void SelectDiagram(int pos)
        {
            DesignerModel.DocumentModel = DesignerModel.DocumentModels[pos];
        }

        public void ShowHideActionBar()
        {
            TopActionBarVisible = !TopActionBarVisible;
        }

        public void ShowActionBar()
        {
            TopActionBarVisible = true;
        }

        public void HideActionBar()
        {
            TopActionBarVisible = false;
        }

        public async Task ExportDiagram()
        {
            using (var exp = new ExportForm(this, DesignerModel))
                await exp.ShowModal();
        }


        /// <summary>
        /// Same as CreateDiagram, except the gallery shows a back button and, without a gallery, a
        /// blank document is created even while a close is in progress.
        /// </summary>
        public void CreateDiagram1()
        {
            if ((bool)GetAppConts("ShowGallery"))
            {
                var f = new GalleryForm(this, DesignerModel);
                f.ShowBackButton = true;
                f.Closed += (s, a) =>
                {
                    if (DesignerModel.DocumentModel == null && CloseGallery)
                        CloseDesignerAsync();
                };
                f.OpenTemplateFile = OpenTemplateDiagramAsync;
                f.OpenDocument = OpenDocumentAsync;
                f.OpenFile = OpenDiagramFileAsync;
                f.Show();
            }
            else
            {
                CreateBlank();
            }
        }

        /// <summary>
        /// True only while CloseDiagramAsync awaits CloseDocument. It lets CreateDiagram close the
        /// form instead of creating a blank document during that window.
        /// </summary>
        private bool inClosing;

        /// <summary>
        /// With the gallery enabled, it opens the gallery wired to the template, document and file
        /// openers. Closing the gallery closes the designer only when no document is open and
        /// CloseGallery is set.
        /// </summary>
        public void CreateDiagram()
        {
            if ((bool)GetAppConts("ShowGallery"))
            {
                var f = new GalleryForm(this, DesignerModel);
                f.Closed += (s, a) =>
                {
                    if (DesignerModel.DocumentModel == null && CloseGallery)
                        CloseDesignerAsync();
                };
                f.OpenTemplateFile = OpenTemplateDiagramAsync;
                f.OpenDocument = OpenDocumentAsync;
                f.OpenFile = OpenDiagramFileAsync;
                f.Show();
            }
            else
            {
                // Inside a document close, with no gallery, the form is closed rather than
                // creating a blank document to replace the one just closed.
                if (!inClosing)
                    CreateBlank();
                else
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// CloseGallery is reset after the close, so the next gallery starts without the close
        /// request.
        /// </summary>
        private async Task CloseDesignerAsync()
        {
            await Close();
            CloseGallery = false;
        }

        /// <summary>
        /// The gallery passes a ready Document. The title serves as the document name, and the
        /// empty path leaves it without a file to save over.
        /// </summary>
        private async Task OpenDocumentAsync(string title, Document document)
        {
            await OpenDocumentAsync(title, title, document, "");
        }

        /// <summary>
        /// Every call resolves IApplicationConstants from the container and indexes it by name.
        /// Callers cast the result, for example (bool) or (string), so the constant must hold that
        /// type.
        /// </summary>
        public object GetAppConts(string name)
        {
			return (DesignerModel.Container.Resolve<IApplicationConstants>())[name];                
        }

        /// <summary>
        /// Chooses a reader by extension. .vdx and .vsdx go through VisioImporter, .svg through
        /// SvgFileOpenFilter, and anything else through the native package reader. Each successful
        /// open adds the file to the recent list.
        /// </summary>
        public void OpenDiagramFile(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            if (ext == ".vdx" || ext == ".vsdx")
            {
                using (var fileStream = File.OpenRead(fileName))
                {
                    // The whole file is copied into memory and the copy is rewound before import.
                    // The capacity is the file length, so it must fit in an int.
                    MemoryStream memoryStream = new MemoryStream((int)fileStream.Length);
                    fileStream.CopyTo(memoryStream);
                    memoryStream.Position = 0;

                    var importer = new VisioImporter(new Belrelio.Drawing.DrawingContext());
                    Document document = null;
                    if (ext == ".vdx")
                        document = importer.ImportVdx(memoryStream);
                    else
                        document = importer.ImportVsdx(memoryStream);
                    OpenDocument(Path.GetFileName(fileName), Path.GetFileNameWithoutExtension(fileName), document, fileName);
                }
                AddRecentFile(fileName);
                return;
            }
            if (ext == ".svg")
            {
                using (var fileStream = File.OpenRead(fileName))
                {
                    var filter = new SvgFileOpenFilter(() => new Belrelio.Drawing.DrawingContext());
                    var document = filter.ReadFromStream(fileStream);
                    OpenDocument(Path.GetFileName(fileName), Path.GetFileNameWithoutExtension(fileName), document, fileName);
                    AddRecentFile(fileName);
                }
                return;
            }

            // Any other extension, including the app's own, is read as a native package, and the
            // title is the file name without its extension.
            using (var fileStream = File.OpenRead(fileName))
            {
                OpenDocumentStream(fileStream, Path.GetFileNameWithoutExtension(fileName), fileName);
            }
            AddRecentFile(fileName);
        }

        /// <summary>
        /// Opens a downloaded stream named by its link. Only the native extension and .vdx/.vsdx
        /// are handled; any other extension falls through and no document is opened.
        /// </summary>
        private void OpenDiagramStream(Stream stream, string fileName)
        {
            var ext = Path.GetExtension(fileName);
            // Buffers the stream in memory and rewinds it before reading. The initial capacity
            // comes from stream.Length, so the source stream must report a length.
            MemoryStream ms = new MemoryStream((int)stream.Length);
            stream.CopyTo(ms);
            ms.Position = 0;

            if (ext == (string)GetAppConts("FileExtension"))
            {
                OpenDocumentStream(ms, Path.GetFileNameWithoutExtension(fileName), fileName);
                AddRecentFile(fileName);
                return;
            }
            if (ext == ".vdx" || ext == ".vsdx")
            {
                var importer = new VisioImporter(new Belrelio.Drawing.DrawingContext());
                Document document = null;
                if (ext == ".vdx")
                    document = importer.ImportVdx(ms);
                else
                    document = importer.ImportVsdx(ms);
                OpenDocument(Path.GetFileName(fileName), Path.GetFileNameWithoutExtension(fileName), document, fileName);
                AddRecentFile(fileName);
            }
        }

		/// <summary>
		/// Runs the open behind a wait indicator and passes "File is corrupt" as the message for a
		/// failed open.
		/// </summary>
		private async Task OpenDiagramFileAsync(string fileName)
		{
            await ExecuteAsync(LS["Misc_PleaseWait"], () => OpenDiagramFile(fileName), "File is corrupt");
		}

        /// <summary>
        /// For request code 123 with an OK result, the returned link is downloaded and opened as a
        /// diagram. The pending dropboxOpenResult, if any, is then completed with whether the
        /// result was OK.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 123)
            {
                if (resultCode == Result.Ok)
                {
                    var result = new DBChooser.Result(data);
                    var link = result.Link.ToString();
                    // The download runs synchronously inside this callback. The link string also
                    // serves as the file name, so its extension picks the reader.
                    using (Stream stream = HttpWebRequest.Create(new Uri(link)).GetResponse().GetResponseStream())
                        OpenDiagramStream(stream, link);
                }
                if (dropboxOpenResult != null)
                    dropboxOpenResult.SetResult(resultCode == Result.Ok);
            }
        }

        /// <summary>
        /// Computes the same "&lt;external storage&gt;/&lt;RootFolder&gt;" path as InitDefaultPath,
        /// without creating the folder or falling back.
        /// </summary>
        private string HomeFolder
        {
            get
            {
                return Android.OS.Environment.ExternalStorageDirectory + "/" + GetAppConts("RootFolder");
            }
        }
        public async Task ShowError(Exception ex)
        {
            using (var d = new CustomDialog((string)GetAppConts("ApplicationName"), ex.Message, DialogButtons.OK))
                await d.Show();
        }

		/// <summary>
		/// Opens the platform file dialog filtered to the native extension plus vdx, vsdx and svg.
		/// It returns true when a file was picked and the open was attempted, and false when the
		/// dialog was cancelled.
		/// </summary>
		public async Task<bool> OpenDiagramDialogAsync()
		{
            var fileSystem = DesignerModel.Container.Resolve<IFileSystemProvider>();
            // Strips leading asterisks and then the first remaining character. For example,
            // "*.ext" becomes ".ext" and then "ext", giving the filter "ext,vdx,vsdx,svg".
            var extensions = string.Join(",", new string[] { ((string)GetAppConts("FileExtension")).TrimStart('*').Substring(1), "vdx", "vsdx", "svg" });
            var file = await fileSystem.ShowOpenDialog(extensions);
            if (file != null)
            {
                await OpenDiagramFileAsync(file.Path);
                return true;
            }
            return false;
        }

		/// <summary>
		/// Keeps the recent files as one comma-joined string in private shared preferences. The new
		/// name goes first and its first earlier copy is removed. For example, "a,b,c" plus b gives
		/// [b,a,b,c], and dropping the copy at index 2 leaves "b,a,c". With an empty list the
		/// result is just "b".
		/// </summary>
		public void AddRecentFile(string fileName)
		{
			using (ISharedPreferences preference = Application.Context.GetSharedPreferences("GrapholiteDiagrams", FileCreationMode.Private))
			{
				List<string> files = new List<string>();
				var fileList = preference.GetString("RecentFiles", "");
				if (fileList != "")
				{
					files = fileList.Split(',').ToList();
				}
				files.Insert(0, fileName);
				for (int i = 1; i < files.Count; i++)
				{
					if (files[i] == fileName)
					{
						files.RemoveAt(i);
						break;
					}
				}
				using (ISharedPreferencesEditor editor = preference.Edit())
				{
					editor.PutString("RecentFiles", string.Join(",", files.ToArray()));
					editor.Commit();
				}
			}
		}

		/// <summary>
		/// inClosing is true only while CloseDocument is awaited. The result is true when the
		/// current document changed, meaning the close took effect; a close that was refused leaves
		/// the same document and returns false.
		/// </summary>
		public async Task<bool> CloseDiagramAsync()
		{
            var doc = DesignerModel.DocumentModel;
            inClosing = true;
			await DesignerModel.FileModel.CloseDocument(DesignerModel.DocumentModel, true);
            inClosing = false;
			return doc != DesignerModel.DocumentModel;
		}

        /// <summary>
        /// Logs the offer with the document type name. Upgrade then opens UpgradeForm, and only
        /// when that form returns true is the store page opened and logged. Cancel does nothing.
        /// </summary>
        private async Task ShowDemoDialog()
        {
            AnalyticsService.Current.TrackEvent("BuyDialogFromSave", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, "", 0);
            using (var d = new CustomDialog((string)GetAppConts("ApplicationName"), LS["License_SaveDisabled"], DialogButtons.Cancel | DialogButtons.Upgrade))
            {
                var result = await d.Show();
                if (result == DialogButtons.Upgrade)
                {
                    // The upgrade form: upgrade now goes on to the pro app's page, continue free goes back.
                    using (var upgrade = new UpgradeForm(this))
                        if (!await upgrade.ShowModal())
                            return;
					var hyper = DesignerModel.Container.Resolve<IHyperlinkExecutor>();
                    AnalyticsService.Current.TrackEvent("GotoProFromSave", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, "", 0);
                    hyper.Navigate(new Hyperlink(){Url = "https://play.google.com/store/apps/details?id=com.example.diagramspro"});
                }
            }
        }

        /// <summary>
        /// Returns the purchase result when Buy is chosen and false for Close. Any other outcome
        /// returns true, which ends CheckBilling's repeat loop.
        /// </summary>
        private async Task<bool> ShowBillingDialog()
        {
            using (var d = new CustomDialog(GetAppConts("ApplicationFullName") as string, LS["License_UpgradeText"], DialogButtons.NotNow | DialogButtons.Buy))
            {
                d.Timeout = 5;
                switch (await d.Show())
                {
                    case DialogButtons.Buy:
                        return await Buy();

                    case DialogButtons.Close:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the billing processor for the product SKU with the billing key. On success it sets
        /// the "Licensed" and "CanExport" constants in the running app, so later IsTrial and
        /// licensing checks see the purchase.
        /// </summary>
        private async Task<bool> Buy()
        {
            using (BillingProcessor bill = new BillingProcessor(this))
            {
                var appConst = (ApplicationConstants)DesignerModel.Container.Resolve<IApplicationConstants>();
                bill.BillingKey = (string)appConst["BillingKey"];
                if (await bill.BuyProduct((string)GetAppConts("ProductSku"), false))
                {
                    appConst["Licensed"] = true;
                    appConst["CanExport"] = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the login model modally through the navigation service. If no service resolves,
        /// nothing is shown.
        /// </summary>
        public async Task SignIn()
        {
            var nav = DesignerModel.Container.Resolve<IUINavigationService>();
            if (nav != null)
            {
                await nav.ShowModal(new LoginModel(DesignerModel.Container));
            }
        }

        /// <summary>
        /// Logs out when a user model exists and returns a completed task, so callers can await it
        /// like the other account actions.
        /// </summary>
        public Task SignOut()
        {
            UserModel?.Logout();
            return Task.FromResult(0);
        }

        public async Task Register()
        {
            var nav = DesignerModel.Container.Resolve<IUINavigationService>();
            if (nav != null)
            {
                await nav.ShowModal(new RegistrationModel(DesignerModel.Container));
            }
        }

        public async Task Profile()
        {
            var nav = DesignerModel.Container.Resolve<IUINavigationService>();
            if (nav != null)
            {
                await nav.ShowModal(new ProfileModel(DesignerModel.Container));
            }
        }

		/// <summary>
		/// Runs the billing checks before saving. The save then goes ahead whatever they returned,
		/// and only the "CanSave" constant decides whether anything is written.
		/// </summary>
		public async Task<bool> SaveDiagram()
		{
            await CheckBilling();
            return await SaveDiagramNoBilling();
        }

        protected async Task<bool> SaveDiagramNoBilling()
        {
            if (SaveEnabled)
            {
                var doc = DesignerModel.DocumentModel;
                // A document with no file source, or whose source does not carry the native
                // extension (for example an imported .vsdx or a template with an empty path), goes
                // through Save As. Only native files are written back to their own path.
                if (doc.FileSource == null || doc.FileSource == null || Path.GetExtension(doc.FileSource.FullName) != (string)GetAppConts("FileExtension"))
                    return await SaveDiagramAsNoBilling();
                var fileName = doc.FileSource.Path;
                await SaveCurrentDiagramAsync(fileName);
                return true;
            }
            return false;
        }

        protected async Task<bool> SaveDiagramAsNoBilling()
        {
            if (SaveEnabled)
            {
                var fileSystem = DesignerModel.Container.Resolve<IFileSystemProvider>();
                // Trailing asterisks are cut from the title for the suggested name. For example,
                // "Plan*" becomes "Plan".
                var name = DesignerModel.DocumentModel.Title.TrimEnd('*');
                // Drops the first character of the extension constant. For example, ".ext" becomes
                // "ext" for both the filter and the default extension.
                var documentExt = $"{((string)GetAppConts("FileExtension")).Substring(1)}";
                var file = await fileSystem.ShowSaveDialog(documentExt, name, documentExt, null);
                if (file != null)
                {
                    await SaveCurrentDiagramAsync(file.Path);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs three independent steps. First, when unlicensed and the buy-pro dialog is off, it
        /// tries a purchase with the second flag true. Next, while still unlicensed and
        /// "ShowWaitDialog" is set, it repeats the billing dialog until that returns true. Last, it
        /// shows the demo dialog whenever "ShowBuyProDialog" is set.
        /// </summary>
        private async Task CheckBilling()
        {
            if (!(bool)GetAppConts("Licensed") && !(bool)GetAppConts("ShowBuyProDialog"))
            {

                using (BillingProcessor bp = new BillingProcessor(this))

                {
                    var appConst = (ApplicationConstants)DesignerModel.Container.Resolve<IApplicationConstants>();

                    bp.BillingKey = (string)appConst["BillingKey"];
                    if (await bp.BuyProduct((string)GetAppConts("ProductSku"), true))
                    {
                        appConst["Licensed"] = true;
                        appConst["CanExport"] = true;
                    }
                }
            }

            // Re-reads "Licensed", so a purchase made in the first step skips the wait loop.
            if (!(bool)GetAppConts("Licensed") && (bool)GetAppConts("ShowWaitDialog"))
            {
                bool res = false;
                do
                {
                    res = await ShowBillingDialog();
                } while (!res);
            }

            if ((bool)GetAppConts("ShowBuyProDialog"))
            {
                await ShowDemoDialog();

            }
        }

        public async Task<bool> SaveDiagramAs()
        {
            await CheckBilling();
            return await SaveDiagramAsNoBilling();
        }

        /// <summary>
        /// Forces the native extension onto the name and writes the document package into a new or
        /// truncated file. It then records the file as recent, clears the modified flag and points
        /// the document's source and name at the saved file.
        /// </summary>
        private void SaveCurrentDiagram(string fileName)
		{
			if (Path.GetExtension(fileName) != (string)GetAppConts("FileExtension"))
			{
				// Keeps the folder and base name and swaps the extension. For example,
				// "/x/plan.txt" with ".ext" becomes "/x/plan.ext".
				fileName = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), Path.GetFileNameWithoutExtension(fileName) + (string)GetAppConts("FileExtension"));
			}
			using (FileStream fileStream = File.Create(fileName))
			{
				DesignerModel.Container.Resolve<SerializationService>().WriteToPackage(DesignerModel.DocumentModel.Document, fileStream);
                fileStream.Close();
			}

			// These updates run only after the write succeeded, so a failed write leaves the
			// document marked modified with its old source.
			AddRecentFile(fileName);
			DesignerModel.DocumentModel.IsDocumentModified = false;
			DesignerModel.DocumentModel.FileSource = new LocalFile(fileName);
			DesignerModel.DocumentModel.DocumentName = Path.GetFileNameWithoutExtension(fileName);
		    AnalyticsService.Current.TrackEvent("Save", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, "", 0);
		}

		private async Task SaveCurrentDiagramAsync(string fileName)
		{
			await ExecuteAsync(LS["Misc_PleaseWait"], () => SaveCurrentDiagram(fileName));
		}

		/// <summary>
		/// Removes the current document and selects the one that moved into its index, or the new
		/// last one, or null when the list is empty. For example, [A,B,C] with B current gives
		/// [A,C] and C; with C current it gives [A,B] and B.
		/// </summary>
		private void RemoveDiagramModel()
		{
			var designerModel = DesignerModel;
			if (designerModel.DocumentModels.Count > 0)
			{
				int pos = designerModel.DocumentModels.IndexOf(designerModel.DocumentModel);
				DesignerModel.DocumentModels.Remove(designerModel.DocumentModel);
				if (pos < designerModel.DocumentModels.Count)
				{
					designerModel.DocumentModel = designerModel.DocumentModels[pos];
				}
				else if (designerModel.DocumentModels.Count > 0)
				{
					designerModel.DocumentModel = designerModel.DocumentModels[designerModel.DocumentModels.Count - 1];
				}
                else
                    designerModel.DocumentModel = null;
			}
		}

		/// <summary>
		/// After removal, an empty list either reopens the gallery (unless a close-all is running)
		/// or, without a gallery, closes the designer.
		/// </summary>
		private async Task RemoveDiagramModelAsync()
		{
			await ExecuteAsync(LS["Misc_PleaseWait"], () => RemoveDiagramModel());
			if ((bool)GetAppConts("ShowGallery"))
			{
				if (DesignerModel.DocumentModel == null && !closingAll)
				{
					CreateDiagram();
				}
			}
			else
			{
				if (DesignerModel.DocumentModel == null)
					await CloseDesignerAsync();
			}
		}

		private void OpenTemplateDiagram(string title, string fileName)
		{
            // Templates are embedded resources named
            // "Belrelio.Diagrams.UI.GalleryDiagrams.<name>.grl". An empty path means the document
            // has no file source, so its first save goes through Save As.
            var stream = typeof(DesignerForm).Assembly.GetManifestResourceStream("Belrelio.Diagrams.UI.GalleryDiagrams." + fileName + ".grl");
			OpenDocumentStream(stream, title, "");
		}

		private async Task OpenTemplateDiagramAsync(string title, string fileName)
		{
			await ExecuteAsync(LS["Misc_PleaseWait"], () => OpenTemplateDiagram(title, fileName));
		}

		/// <summary>
		/// Reads a native package into a Document and opens it using the title as both title and
		/// name. path becomes its file source, and may be empty.
		/// </summary>
		public void OpenDocumentStream(Stream stream, string title, string path)
		{
			Document document = (Document)DesignerModel.Container.Resolve<SerializationService>().ReadFromPackage(stream);
            OpenDocument(title, title, document, path);
		}

		public async Task OpenDocumentStreamAsync(Stream stream, string title, string path)
		{
			await ExecuteAsync(LS["Misc_PleaseWait"], () => OpenDocumentStream(stream, title, path));
		}

		/// <summary>
		/// The document name is the last path segment of fileName. The new model is added to
		/// DocumentModels before it becomes current, so tab lists that bind to the collection
		/// already contain it.
		/// </summary>
		protected void OpenDocument(string title, string fileName, Document document, string path)
		{
			var fn = Path.GetFileName(fileName);
			DocumentModel newDocumentModel = new DocumentModel(DesignerModel.Container, document, fn);
			newDocumentModel.DocumentName = fn;
			// An empty path still creates a LocalFile, and SaveDiagramNoBilling later sends such a
			// document to Save As because its extension does not match.
			newDocumentModel.FileSource = new LocalFile(path);
			DesignerModel.DocumentModels.Add(newDocumentModel);
			DesignerModel.DocumentModel = newDocumentModel;
		}

		private async Task OpenDocumentAsync(string title, string fileName, Document document, string path)
		{
			await ExecuteAsync(LS["Misc_PleaseWait"], () => OpenDocument(title, fileName, document, path));
		}


		public void CapturePicture()
		{
			CapturePictureAsync();
		}


		/// <summary>
		/// Inserts the captured picture bytes into the current document. A cancelled capture
		/// returns null and inserts nothing.
		/// </summary>
		public async Task CapturePictureAsync()
		{
            var fileSystem = DesignerModel.Container.Resolve<IFileSystemProvider>();
            byte[] data = await fileSystem.CapturePicture();
            if (data != null)
                DesignerModel.DocumentModel.InsertPicture(data);
        }

        /// <summary>
        /// Completed by OnActivityResult for request code 123 with true for an OK result. Nothing
        /// in this class assigns it, so that step is skipped while it is null.
        /// </summary>
        TaskCompletionSource<bool> dropboxOpenResult;

        /// <summary>
        /// Asks any app that answers "image/svg" for content. The returned URI goes to
        /// InsertPictureToDocument, and a null result inserts nothing.
        /// </summary>
        public async Task InsertDrawingAsync()
        {
            var intent = new Intent();
            intent.SetType("image/svg");

            intent.SetAction(Intent.ActionGetContent);
            var data = await ShowActivity(intent);
            if (data != null)
            {
                InsertPictureToDocument(Activity, data.Data);
            }
        }

        public async Task InsertPictureAsync()
		{
            var intent = new Intent();
			intent.SetType("image/*");

			intent.SetAction(Intent.ActionGetContent);
            var data = await ShowActivity(intent);
            if (data != null)
            {
                InsertPictureToDocument(Activity, data.Data);
            }
		}

        /// <summary>
        /// Copies the content into memory first. A URI path ending in ".svg" is inserted as vector
        /// content from the rewound stream; anything else is inserted as picture bytes. It needs a
        /// current document.
        /// </summary>
        private void InsertPictureToDocument(Activity activity, Android.Net.Uri photoUri)
        {
            if (photoUri != null)
            {
                using (var stream = activity.ContentResolver.OpenInputStream(photoUri))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        ms.Position = 0;
                        if (!photoUri.Path.EndsWith(".svg"))
                        {
                            DesignerModel.DocumentModel.InsertPicture(ms.ToArray());
                        }
                        else
                            DesignerModel.DocumentModel.InsertSvg(ms, new Belrelio.Drawing.HitTestContext());
                    }
                }
            }
        }

        public IBindingConverter GetRedoConverter()
        {
            return new RedoConverter();
        }

        /// <summary>
        /// Maps true to Visible and false to Invisible, so the view keeps its space while hidden.
        /// Binding back is not supported.
        /// </summary>
        public class RedoConverter : IBindingConverter
        {
            public object FromModel(object value, string action)
            {
                return (bool)value ? ViewStates.Visible : ViewStates.Invisible;
            }

            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }

        public IBindingConverter GetTextColorConverter()
        {
            return new TextColorConverter();
        }

        public IBindingConverter GetNotTextColorConverter()
        {
            return new TextColorConverter(true);
        }

        /// <summary>
        /// Maps true to black and false to white text; inverse flips the input first. For example,
        /// with inverse, false gives black.
        /// </summary>
        public class TextColorConverter : IBindingConverter
        {
            private bool inverse;

            public TextColorConverter(bool inverse = false)
            {
                this.inverse = inverse;
            }

            public object FromModel(object value, string action)
            {
                if (inverse)
                    value = !(bool)value;
                return (bool)value ? global::Android.Graphics.Color.Black : global::Android.Graphics.Color.White;
            }

            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }

		/// <summary>
		/// Negates a bool in both directions, so the bound value always comes back as the opposite.
		/// </summary>
		public class NotConverter : IBindingConverter
		{
            public object FromModel(object value, string action)
            {
                return !(bool)value;
            }

            public object ToModel(object value, string action)
            {
                return !(bool)value;
            }
		}

		public IBindingConverter GetToolConverter()
		{
			return new ToolConverter(DesignerModel);
		}

		/// <summary>
		/// Maps the active tool to a one-letter string by identity against the current document's
		/// tools, or by type for the eyedropper, recognize and custom-port tools. The checks run in
		/// order, so the first match wins and DefaultTool is tested first.
		/// </summary>
		public class ToolConverter : IBindingConverter
		{
			private DesignerModel designerModel;

			public ToolConverter(DesignerModel designerModel)
			{
				this.designerModel = designerModel;
			}

			public object FromModel(object value, string action)
			{
				var tool = (Tool)value;
				var doc = designerModel.DocumentModel;
				if (tool == doc.DefaultTool)
					return "o";
				if (tool == doc.SelectTool)
					return "r";
				if (tool is EyedropperTool)
					return "k";
				if (tool == doc.ZoomTool)
					return "v";
				if (tool is RecognizeTool)
					return "i";
				if (tool == doc.PanTool)
					return "p";
				if (tool == doc.TextLabelTool)
					return "t";
				if (tool == doc.FreeHandTool)
					return "l";
				if (tool == doc.ShapeTool)
					return "s";
				if (tool == doc.RectangleTool)
					return "q";
				if (tool == doc.EllipseTool)
					return "j";
				if (tool == doc.LineTool)
					return "n";
				if (tool is CustomPortTool)
					return "h";
				// Any tool not listed falls back to the DefaultTool string.
				return "o";
			}

			public object ToModel(object value, string action)
			{
				return null;
			}
		}

		public IBindingConverter GetRouteTypeConverter()
		{
            return new EnumConverter<ConnectionRouteType>();
		}

        public IBindingConverter GetDocumentTabAdapter()
        {
            return new DocumentTabConverter(this);
        }

        /// <summary>
        /// Wraps the document list in a tab adapter. Each tab's close button makes that document
        /// current and then runs the normal close, so the close and its prompts apply to the tapped
        /// tab.
        /// </summary>
        public class DocumentTabConverter : IBindingConverter
        {
            public DocumentTabConverter(DesignerForm form)
            {
                Form = form;
            }

            public DesignerForm Form { get; private set; }

            public object FromModel(object value, string action)
            {
                return new DocumentTabAdapter((IList<DocumentModel>)value)
                {
                    CloseClick = pos => CloseClick(pos)
                };
            }

            private async Task CloseClick(int pos)
            {
                Form.SelectDiagram(pos);
                await Form.CloseDiagramAsync();
            }

            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }

        public IBindingConverter GetPageTabAdapter()
        {
            return new PageTabConverter();
        }

        /// <summary>
        /// Wraps the page list in a tab adapter for display. Binding back is not supported.
        /// </summary>
        public class PageTabConverter : IBindingConverter
        {
            public object FromModel(object value, string action)
            {
                return new PageTabAdapter((IList<Page>)value);
            }

            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Turns one smart-tag item into a menu item through the visitor: separators become menu
        /// separators, and command items keep their caption and command.
        /// </summary>
        private class SmartTagItemConverterVisitor : ISmartTagVisitor
        {
            public static MenuItemBase Convert(SmartTagItem item)
            {
                var visitor = new SmartTagItemConverterVisitor();
                item.Visit(visitor);
                return visitor.MenuCommand;
            }

            public MenuItemBase MenuCommand { get; private set; }

            public void Visit(SmartTagSeparatorItem item)
            {
                MenuCommand = new MenuSeparator();
            }

            public void Visit(SmartTagCommandItem item)
            {
                MenuCommand = new MenuItemCommand(item.Caption, item.Command);
            }
        }

        /// <summary>
        /// Each of these view properties calls FindViewById on every access, so each needs a live
        /// Activity and finds nothing until the layout is inflated.
        /// </summary>
        private RelativeLayout designerView
        {
            get { return Activity.FindViewById<RelativeLayout>(Resource.Id.DesignerView); }
        }

        private DiagramView diagramView
        {
            get { return Activity.FindViewById<DiagramView>(Resource.Id.DiagramView); }
        }

        private BButton undoButton
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.UndoButton); }
        }

        private BButton redoButton
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.RedoButton); }
        }

        private BButton selectButton
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.SelectButton); }
        }

        private BButton showPanelButton
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.ShowPanelButton); }
        }

        private BButton showActionBarButton
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.ShowActionBarButton); }
        }

        private FrameLayout panelHolderView
        {
            get { return Activity.FindViewById<FrameLayout>(Resource.Id.PanelHolderView); }
        }

        private BLinearLayout selectPanel
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.SelectPanel); }
        }

        private BLinearLayout zoomPanel
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.ZoomPanel); }
        }

        private BLinearLayout shapePanel
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.ShapePanel); }
        }

        private BLinearLayout customPortPanel
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.customPortPanel); }
        }

        private BLinearLayout eyeDropperPanel
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.EyeDropperPanel); }
        }

        private BLinearLayout topActionBar
        {
            get { return Activity.FindViewById<BLinearLayout>(Resource.Id.TopActionBar); }
        }

        private HListView documentListView
        {
            get { return Activity.FindViewById<HListView>(Resource.Id.DocumentListView); }
        }

        private HListView pageListView
        {
            get { return Activity.FindViewById<HListView>(Resource.Id.PageListView); }
        }

        private BRelativeLayout bottomActionBar
        {
            get { return Activity.FindViewById<BRelativeLayout>(Resource.Id.BottomActionBar); }
        }

        private BTextView userNameText
        {
            get { return Activity.FindViewById<BTextView>(Resource.Id.UserNameText); }
        }

        private ActionBarButton signInButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.SignInButton); }
        }

        private ActionBarButton signOutButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.SignOutButton); }
        }

        private ActionBarButton registerButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.RegisterButton); }
        }

        private ActionBarButton profileButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.ProfileButton); }
        }

        private ActionBarButton saveButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.SaveButton); }
        }

        private ActionBarButton saveAsButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.SaveAsButton); }
        }

        private ActionBarButton exportButton
        {
            get { return Activity.FindViewById<ActionBarButton>(Resource.Id.ExportButton); }
        }

        private BButton hidePanelOnActionBar
        {
            get { return Activity.FindViewById<BButton>(Resource.Id.HidePanelOnActionBar); }
        }
    }
}
