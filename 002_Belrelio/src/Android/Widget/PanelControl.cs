/*
 * Drives the side panel. PanelControl keeps PanelBase pages cached in a FrameLayout and switches
 * between them, with a back stack of page types and title keys. Root pages clear that stack,
 * picker pages push the current page first, and NavigateBack pops it. Four two-way bindings share
 * SelectedFill: ShowFillPicker activates at most one of them, matching its action, and looking up
 * any page other than the fill picker turns them all off. BeginChange and EndChange nest
 * change-tracker operations, and ShowPanel and HidePanel slide the panel frame in and out.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Belrelio;
using System;
using System.Collections.Generic;

using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using Belrelio.Drawing;

namespace Android.Widget
{
	public class PanelControl : Control<PanelView>
	{
		/// <summary>
		/// Stores a localization key, not display text; PanelTitle localizes it on read, and the
		/// back stack stores keys too.
		/// </summary>
		private string panelTitle = "Panels_Arrange";

		private TranslateAnimation showPanelAnimation;
		private TranslateAnimation hidePanelAnimation;

		/// <summary>
		/// ArrangeView is the starting page. backPages and backTitles are pushed, popped and
		/// cleared together, so their entries stay paired.
		/// </summary>
		private Type currentPageType = typeof(ArrangeView);
		private Stack<Type> backPages = new Stack<Type>();
		private Stack<string> backTitles = new Stack<string>();
		private DataContext dataContext;
		private bool showPanelBackButton;

		/// <summary>
		/// dataContext must exist before InitBindings, which registers the fill bindings through
		/// DataContext.
		/// </summary>
		public PanelControl(DesignerForm designerForm) : base(designerForm)
		{
			dataContext = new DataContext(this);
			InitBindings();
			ShowPanelBackButton = false;
			InitAnimations();
			RaisePropertyChanged("DesignerForm");
			RaisePropertyChanged("DesignerModel");
		}

		private void InitAnimations()
		{
			// Slides in from one full width to the right of the view's own position, over 300 ms;
			// the hide animation runs the reverse path.
			showPanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 1.0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f);
			showPanelAnimation.Duration = 300;
			hidePanelAnimation = new TranslateAnimation(Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 1.0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f);
			hidePanelAnimation.Duration = 300;
			// The frame stays Visible during the hide animation and becomes Gone only here, when
			// the animation ends.
			hidePanelAnimation.AnimationEnd += (s, a) => { FindViewById<FrameLayout>(Belrelio.Diagrams.UI.Resource.Id.Panel).Visibility = ViewStates.Gone; };
		}

		public DataContext DataContext
		{
			get { return dataContext; }
		}

		public DesignerForm DesignerForm
		{
			get { return (DesignerForm)Owner; }
		}

		public DesignerModel DesignerModel
		{
			get { return DesignerForm.DesignerModel; }
		}

		public DiagramView DiagramView
		{
			get { return DesignerForm.DiagramView; }
		}

		/// <summary>
		/// Nulling dataContext after disposal keeps a second Dispose(true) from disposing it again.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (dataContext != null)
				{
					dataContext.Dispose();
					dataContext = null;
				}
			}
			base.Dispose(disposing);
		}

		public IBindingConverter GetTextColorConverter()
		{
			return new TextColorConverter();
		}

		public class TextColorConverter : IBindingConverter
		{
			/// <summary>
			/// value is a page Type and action is the binding's parameter string. When action
			/// equals the type's Name, for example "ArrangeView", the BackgroundColor resource is
			/// returned; otherwise white.
			/// </summary>
			public object FromModel(object value, string action)
			{
				if (((Type)value).Name == action)
				{
					return new Android.Graphics.Color(Support.V4.Content.ContextCompat.GetColor(BelrelioApplication.App, Belrelio.Diagrams.UI.Resource.Color.BackgroundColor));
				}
				else
					return Android.Graphics.Color.White;
			}
			public object ToModel(object value, string action)
			{
				throw new NotImplementedException();
			}
		}

		public IBindingConverter GetVisibleConverter()
		{
			return new VisibleConverter(false);
		}

		/// <summary>
		/// The getter needs DesignerModel; the setter compares keys, not localized text.
		/// </summary>
		public string PanelTitle
		{
			get { return DesignerModel.LS[panelTitle]; }
			set
			{
				if (panelTitle != value)
				{
					panelTitle = value;
					RaisePropertyChanged("PanelTitle");
				}
			}
		}

		public bool ShowPanelBackButton
		{
			get { return showPanelBackButton; }
			set
			{
				if (showPanelBackButton != value)
				{
					showPanelBackButton = value;
					RaisePropertyChanged("ShowPanelBackButton");
				}
			}
		}

		/// <summary>
		/// Records whether ShowPanel or HidePanel ran last, so ShowCurrentPanel can reopen the
		/// frame.
		/// </summary>
		private bool panelVisible = false;
		/// <summary>
		/// Toggles based on the inner panel frame's visibility, the same frame ShowPanel and
		/// HidePanel check.
		/// </summary>
		public void ShowHidePanel()
		{
			if (View.FindViewById(Belrelio.Diagrams.UI.Resource.Id.Panel).Visibility == ViewStates.Visible)
				HidePanel();
			else
				ShowPanel();
		}

		/// <summary>
		/// Acts only when the frame is Gone: it becomes Visible at once and then animates in.
		/// </summary>
		public void ShowPanel()
		{
			View panel = View.FindViewById(Belrelio.Diagrams.UI.Resource.Id.Panel);
			if (panel.Visibility == ViewStates.Gone)
			{
				panel.Visibility = ViewStates.Visible;
				panel.StartAnimation(showPanelAnimation);
				panelVisible = true;
			}
		}

		/// <summary>
		/// Only starts the slide-out. Until the end handler sets Gone, the frame is still Visible,
		/// so ShowPanel does nothing during those 300 ms.
		/// </summary>
		public void HidePanel()
		{
			View panel = View.FindViewById(Belrelio.Diagrams.UI.Resource.Id.Panel);
			if (panel.Visibility == ViewStates.Visible)
			{
				panel.StartAnimation(hidePanelAnimation);
				panelVisible = false;
			}
		}

		public Type CurrentPageType
		{
			get { return currentPageType; }
			set
			{
				if (CurrentPageType != value)
				{
					currentPageType = value;
					RaisePropertyChanged("CurrentPageType");
				}
			}
		}

		/// <summary>
		/// Pops a page and its title key; the page being left is not pushed. ShowPanel then sets
		/// the back button from the remaining count, so popping the last entry hides it. Does
		/// nothing on an empty stack.
		/// </summary>
		public void NavigateBack()
		{
			if (backPages.Count > 0)
			{
				Type type = backPages.Pop();
				string title = backTitles.Pop();
				ShowPanel(type, title);
			}
		}

		/// <summary>
		/// Writes the field directly, so no CurrentPageType notification is raised and nothing is
		/// shown until ShowCurrentPanel runs.
		/// </summary>
		public void SetupInitPanel(Type panelType, string title)
		{
			currentPageType = panelType;
			PanelTitle = title;
		}

		/// <summary>
		/// Passes the key already in panelTitle, so the title is unchanged, then reopens the frame
		/// if it was last shown.
		/// </summary>
		public void ShowCurrentPanel()
		{
			ShowPanel(CurrentPageType, panelTitle);
			if (panelVisible)
				ShowPanel();
		}

		/// <summary>
		/// A lookup for any type other than FillPickerView first switches every fill binding off;
		/// this includes HideCurrentPanel's lookup of the page being left. Pages are matched by
		/// exact runtime type among FrameHolder's children and reused. A new page must have a
		/// (Context, PanelControl, IAttributeSet) constructor, since CreateInstance passes those
		/// three arguments.
		/// </summary>
		private PanelBase GetPanel(Type type, bool create = true)
		{
			if (type != typeof(FillPickerView))
				BindingOff();
			FrameLayout frame = FindViewById<FrameLayout>(Belrelio.Diagrams.UI.Resource.Id.FrameHolder);
			for (int i = 0; i < frame.ChildCount; i++)
			{
				if (frame.GetChildAt(i).GetType() == type)
					return (PanelBase)frame.GetChildAt(i);
			}
			if (create)
			{
				PanelBase panel = (PanelBase)Activator.CreateInstance(type, Owner.Activity, this, null);
				frame.AddView(panel);
				return panel;
			}
			else
				return null;
		}

		private void HideCurrentPanel()
		{
			if (CurrentPageType != null)
			{
				PanelBase panel = GetPanel(CurrentPageType, false);
				if (panel != null)
				{
					panel.Visibility = ViewStates.Gone;
					panel.NavigateFrom();
				}
			}
		}

		/// <summary>
		/// HideCurrentPanel must run while CurrentPageType still names the old page, before it is
		/// replaced below. The back button shows whenever the stack is non-empty.
		/// </summary>
		private void ShowPanel(Type showViewType, string title)
		{
			HideCurrentPanel();
			PanelBase panel = GetPanel(showViewType);

			PanelTitle = title;
			CurrentPageType = showViewType;
			ShowPanelBackButton = backPages.Count > 0;

			panel.DesignerForm = DesignerForm;
			panel.Visibility = ViewStates.Visible;
			panel.NavigateTo();
		}

		private void ShowRootPanel(Type showViewType, string title)
		{
			ClearStack();
			ShowPanel(showViewType, title);
		}

		/// <summary>
		/// Pushes the raw key in panelTitle, not the localized PanelTitle, so NavigateBack can
		/// localize it again.
		/// </summary>
		private void PushCurrentPanel()
		{
			backPages.Push(CurrentPageType);
			backTitles.Push(panelTitle);
		}

		private void ShowPickerPanel(Type showViewType, string title)
		{
			PushCurrentPanel();
			ShowPanel(showViewType, title);
		}

		private void ClearStack()
		{
			backTitles.Clear();
			backPages.Clear();
		}

		public void ShowPaperSizePicker(Android.Views.View button)
		{
			ShowPickerPanel(typeof(PaperSizeView), "Properties_PageSize");
		}

		public IBindingConverter GetCheckedConverter()
		{
			return new PageButtonVisibleConverter();
		}

		/// <summary>
		/// True when the page Type's Name equals action, the same test TextColorConverter makes.
		/// </summary>
		public class PageButtonVisibleConverter : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				return ((Type)value).Name == action;
			}
			public object ToModel(object value, string action)
			{
				throw new NotImplementedException();
			}
		}

		public void ShowDocumentTree(Android.Views.View button)
		{
			ShowPanel(typeof(DocumentTreeView), "Panels_ObjectTree");
		}

		public void ShowStructure(Android.Views.View button)
		{
			ShowPanel(typeof(StructureView), "Panels_Layouts");
		}

		public void ShowStylePicker(View button)
		{
			ShowPickerPanel(typeof(StylePickerView), "Panels_Styles");
		}
		public void ShowStyle()
		{
			ShowRootPanel(typeof(StylePickerView), "Panels_Styles");
		}
		public void ShowArrange()
		{
			ShowRootPanel(typeof(ArrangeView), "Panels_Arrange");
		}
		public void ShowElementNotes()
		{
			ShowRootPanel(typeof(NotesView), "Panels_Notes");
		}
		public void ShowObjectProperties()
		{
			ShowRootPanel(typeof(ObjectPropertiesView), "Panels_Properties");
		}

		public void ShowPageProperties()
		{
			ShowRootPanel(typeof(PagePropertiesView), "Panels_PageProperties");
		}

		public void ShowStencils()
		{
			ShowRootPanel(typeof(StencilsView), "Panels_Stencils");
		}

		#region Fill

		private FillPattern selectedFill;

		public FillPattern SelectedFill
		{
			get { return selectedFill; }
			set
			{
				if (selectedFill != value)
				{
					selectedFill = value;
					RaisePropertyChanged("SelectedFill");
				}
			}
		}

		/// <summary>
		/// Bindings are switched after ShowPickerPanel because hiding the current page calls
		/// BindingOff. For example, "stroke" shows "Properties_StrokePicker" with only
		/// strokeBinding active. An unknown action keeps the fill title and leaves all four
		/// inactive.
		/// </summary>
		public void ShowFillPicker(View view, string action)
		{
			string text = "Properties_FillPicker";
			switch (action)
			{
				case "fill":
					text = "Properties_FillPicker";
					break;
				case "stroke":
					text = "Properties_StrokePicker";
					break;
				case "textFill":
					text = "Properties_TextFillPicker";
					break;
				case "textStroke":
					text = "Properties_TextBackgroundPicker";
					break;
			}
			ShowPickerPanel(typeof(FillPickerView), text);
			fillBinding.Active = action == "fill";
			strokeBinding.Active = action == "stroke";
			textFillBinding.Active = action == "textFill";
			textBackgroundBinding.Active = action == "textStroke";
		}

		private void BindingOff()
		{
			fillBinding.Active = false;
			strokeBinding.Active = false;
			textFillBinding.Active = false;
			textBackgroundBinding.Active = false;
		}

		#endregion

		/// <summary>
		/// Nesting depth: only the outermost BeginChange opens a change-tracker operation, and only
		/// the matching EndChange closes it. Begin, Begin, End, End gives one BeginOperation and
		/// one EndOperation, while DiagramView is invalidated on every EndChange.
		/// </summary>
		private int changeCount = 0;
		public void BeginChange()
		{
			if (changeCount == 0)
			{
				DesignerModel.DocumentModel.ChangeTracker.BeginOperation();
			}
			changeCount++;
		}

		public void EndChange()
		{
			changeCount--;
			if (changeCount == 0)
			{
				DesignerModel.DocumentModel.ChangeTracker.EndOperation();
			}
			DiagramView.Invalidate();
		}

		private Binding fillBinding;
		private Binding strokeBinding;
		private Binding textFillBinding;
		private Binding textBackgroundBinding;

		/// <summary>
		/// All four bind SelectedFill two-way, which is why ShowFillPicker and BindingOff keep at
		/// most one of them active.
		/// </summary>
		private void InitBindings()
		{
			fillBinding = DataContext.AddBinding(this, "SelectedFill", "DesignerModel.DocumentModel.FillProperty.Value", BindingType.TwoWay, null, "", false);
			strokeBinding = DataContext.AddBinding(this, "SelectedFill", "DesignerModel.DocumentModel.StrokeProperty.Value", BindingType.TwoWay, null, "", false);
			textFillBinding = DataContext.AddBinding(this, "SelectedFill", "DesignerModel.DocumentModel.TextFillProperty.Value", BindingType.TwoWay, null, "", false);
			textBackgroundBinding = DataContext.AddBinding(this, "SelectedFill", "DesignerModel.DocumentModel.TextBackgroundProperty.Value", BindingType.TwoWay, null, "", false);
		}
		public IBindingConverter GetDoubleConverter()
		{
			return new DoubleConverter();
		}

		/// <summary>
		/// FromModel truncates toward zero, so 12.9 becomes 12 and -2.5 becomes -2. ToModel
		/// unboxes, so the value must already be a boxed double.
		/// </summary>
		public class DoubleConverter : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				return (int)((double)value);
			}

			public object ToModel(object value, string action)
			{
				return (double)value;
			}
		}

		public void ShowGroupEditor(View view)
		{
			ShowPickerPanel(typeof(CategoryEditorView), "ToolboxPanel_StencilsCategories");
		}

		public void ShowThemesGallery(View view)
		{
			ShowPickerPanel(typeof(ThemePickerView), "Panels_Themes");
		}

		public void ShowHideActionBar()
		{
			DesignerForm.ShowHideActionBar();
		}
	}
}
