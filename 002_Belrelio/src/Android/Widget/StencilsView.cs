/*
 * Toolbox panel for choosing a stencil group, browsing its categories and inserting or dragging
 * items onto the diagram. Bindings made at construction tie CurrentToolboxGroup two-way to
 * ToolboxModel.CurrentGroup and build list adapters from the model's groups and categories; a
 * progress indicator stays up until the first non-null group arrives. The chosen group sets
 * Editable: the user-defined group shows one category at a time, and any other group lists all its
 * categories with headers. Each ToolboxCategoryAdapter that is assigned gets click and drag
 * handlers, and the adapter it replaces loses them.
 */
namespace Android.Widget
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belrelio;       
    using Belrelio.Diagrams.UI;
    using Android.Views;
    using Android.Widget;
    using Belrelio.Drawing;
    using Android.Content;
    using Belrelio.Core;
    using Android.Util;
    using Java.Security;

    public class StencilsView : PanelBase
    {
        /// <summary>
        /// True from InitBindings until CurrentToolboxGroup first gets a non-null value; it keeps
        /// HideProgress from running more than once.
        /// </summary>
        private bool inProgress;
             
		public StencilsView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {
            InitBindings();
        }

        private void InitBindings()
        {
            inProgress = true;
            ShowProgress();
            // Two-way, so a group picked in the view is written to ToolboxModel.CurrentGroup, and
            // a model change reaches the CurrentToolboxGroup setter.
            DataContext.AddBinding<StencilsView>(this, o => o.CurrentToolboxGroup, () => ToolboxModel.CurrentGroup, BindingType.TwoWay, null, "", true);
            DataContext.AddBinding<StencilsView>(this, o => o.ToolboxGroupAdapter, () => ToolboxModel.Groups, BindingType.OneWay, () => new ToolGroupConverter(DesignerModel), "", true);
            // Both this and the next binding target ToolboxCategorySingleAdapter, one from the
            // current group's Items and one from the group itself. Each converter wraps the
            // categories in a StyleListAdapter captioned by Caption.
            DataContext.AddBinding<StencilsView>(this, o => o.ToolboxCategorySingleAdapter, () => ToolboxModel.CurrentGroup.Items, BindingType.OneWay, () => new ToolCategoryConverter(DesignerModel), "", true);
            DataContext.AddBinding<StencilsView>(this, o => o.ToolboxCategorySingleAdapter, () => ToolboxModel.CurrentGroup, BindingType.OneWay, () => new ToolCategoryGroupConverter(DesignerModel), "", true);
        }

        private ComboBox currentCategoryComboBox => FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.CurrentCategoryComboBox);
        
        public StencilsView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            InitBindings();
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.StencilsView;
        }

        /// <summary>
        /// Resolved through DesignerForm on every access; the drag handler uses it to start drags.
        /// </summary>
        public DiagramView DiagramView => DesignerForm.DiagramView;

        ToolboxModel toolboxModel;

        public ToolboxModel ToolboxModel
        {
            get { return toolboxModel; }
            set
            {
                if (toolboxModel != value)
                {
                    toolboxModel = value;
                    RaisePropertyChanged( "ToolboxModel");
                }
            }
        }

        /// <summary>
        /// ToolboxModel stays null until this assigns the designer model's ToolboxModel child; it
        /// is the root of every binding path in InitBindings.
        /// </summary>
        protected override void OnDesignerModelChanged()
        {
            base.OnDesignerModelChanged();
            ToolboxModel = DesignerModel.GetChildModel<ToolboxModel>();
        }
        /// <summary>
        /// Visible only while the user-defined group is current; starts as Gone.
        /// </summary>
        ViewStates editable = ViewStates.Gone;
        public ViewStates Editable
        {
            get { return editable; }
            set
            {
                if (editable != value)
                {
                    editable = value;
                    // NotEditable is derived from editable, so both changes are raised together.
                    RaisePropertyChanged("Editable");
                    RaisePropertyChanged("NotEditable");
                }
            }
        }
        /// <summary>
        /// Inverse of Editable: Gone maps to Visible, and any other state maps to Gone.
        /// </summary>
        public ViewStates NotEditable => editable == ViewStates.Gone ? ViewStates.Visible : ViewStates.Gone;
        ListAdapter<ToolboxGroup> toolboxGroupAdapter;
        public ListAdapter<ToolboxGroup> ToolboxGroupAdapter
        {
            get { return toolboxGroupAdapter; }
            set
            {
                if (toolboxGroupAdapter != value)
                {
                    toolboxGroupAdapter = value;
                    RaisePropertyChanged("ToolboxGroupAdapter");
                }
            }
        }
        ToolboxCategory currentToolboxCategory;
        public ToolboxCategory CurrentToolboxCategory
        {
            get { return currentToolboxCategory; }
            set
            {
                if (currentToolboxCategory != value)
                {
                    currentToolboxCategory = value;
                    // The field is set first, so the one-element array reads the new category.
                    // CurrentToolboxGroup is raised too so bindings on the group refresh.
                    ToolboxCategoryAdapter = new ToolboxCategoryAdapter(new [] { CurrentToolboxCategory }, DesignerModel, false);
                    RaisePropertyChanged("CurrentToolboxGroup");
                    RaisePropertyChanged("CurrentToolboxCategory");
                }
            }
        }

        /// <summary>
        /// Setting the adapter to null and back to the same instance makes the category combo box
        /// go through an adapter change each time the panel is navigated to.
        /// </summary>
        public override void NavigateTo()
        {
            base.NavigateTo();
            var view = FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.CurrentCategoryComboBox);
            var a = view.Adapter;
            view.Adapter = null;
            view.Adapter = a;
        }

        ToolboxGroup currentToolboxGroup;
        public ToolboxGroup CurrentToolboxGroup
        {
            get { return currentToolboxGroup; }
            set
            {
                if (currentToolboxGroup != value)
                {
                    // The first non-null group ends the loading state begun in InitBindings; later
                    // changes skip this.
                    if (value != null && inProgress)
                    {
                        inProgress = false;
                        HideProgress();
                    }
                    currentToolboxGroup = value;
                    // Editable is decided before the branches below because they read it, and the
                    // ToolboxCategoryAdapter setter copies it into ShowHeader.
                    Editable = ToolboxModel != null && CurrentToolboxGroup == ToolboxModel.UserDefinedGroup ? ViewStates.Visible : ViewStates.Gone;
                    if (currentToolboxGroup != null)
                    {
                        if (Editable == ViewStates.Visible)
                        {
                            // User-defined group: its first category, or null if it has none, goes
                            // through the property, which builds the single-category adapter.
                            CurrentToolboxCategory = currentToolboxGroup.Items.FirstOrDefault();
                        }
                        else
                        {
                            // Any other group: the field is cleared directly so no single-category
                            // adapter is built, and one adapter lists all of the group's
                            // categories.
                            currentToolboxCategory = null;
                            ToolboxCategoryAdapter = new ToolboxCategoryAdapter(currentToolboxGroup.Items, DesignerModel, true);
                        }
                    }
                    else
                    {
                        // No group: clearing the adapter also detaches the old adapter's handlers.
                        ToolboxCategoryAdapter = null;
                    }
                    RaisePropertyChanged("CurrentToolboxGroup");
                }
            }
        }

        ListAdapter<ToolboxCategory> toolboxCategorySingleAdapter;
        public ListAdapter<ToolboxCategory> ToolboxCategorySingleAdapter
        {
            get { return toolboxCategorySingleAdapter; }
            set
            {
                if (toolboxCategorySingleAdapter != value)
                {
                    toolboxCategorySingleAdapter = value;
                    RaisePropertyChanged("ToolboxCategorySingleAdapter");
                }
            }
        }

        ToolboxCategoryAdapter toolboxCategoryAdapter;
        public ToolboxCategoryAdapter ToolboxCategoryAdapter
        {
            get { return toolboxCategoryAdapter; }
            set
            {
                if (toolboxCategoryAdapter != value)
                {
                    // The old adapter's ItemClick and DragItem are cleared, so a replaced adapter
                    // no longer inserts or drags items.
                    if (toolboxCategoryAdapter != null)
                    {
                        toolboxCategoryAdapter.ItemClick = null;
                        toolboxCategoryAdapter.DragItem = null;
                    }
                    toolboxCategoryAdapter = value;
                    if (toolboxCategoryAdapter != null)
                    {
                        // Headers show only when the group is not the user-defined one.
                        toolboxCategoryAdapter.ShowHeader = Editable == ViewStates.Gone;
                        toolboxCategoryAdapter.ItemClick = (element, pos) =>
                        {
                            // In replace mode a tap calls Replace if the document allows it and
                            // then leaves replace mode; otherwise, including replace mode with an
                            // item that cannot replace, the element is inserted.
                            if (DesignerForm.ReplaceMode && DesignerModel.DocumentModel.CanReplace(element))
                            {
                                DesignerModel.DocumentModel.Replace(element);
                                DesignerForm.ReplaceMode = false;
                            }
                            else
                            {
                                DesignerModel.DocumentModel.Insert(element);
                            }                            
                        };
                        toolboxCategoryAdapter.DragItem = (view, item) =>
                        {
                            // The clip holds only a label string and no MIME types; the item
                            // itself goes through DiagramView.DragToolboxItem, which is set before
                            // StartDrag, and the shadow is drawn from the touched view.
                            var data = new Android.Content.ClipData(new Android.Content.ClipDescription("GrapholiteToolboxItem", new string[] { }),
                                                                    new ClipData.Item("GrapholiteToolboxItem"));
                            View.DragShadowBuilder shadowBuilder = new View.DragShadowBuilder(view);
                            this.DiagramView.DragToolboxItem = item;
                            this.DiagramView.StartDrag(data, shadowBuilder, null, 0);
                        };
                    }
                    RaisePropertyChanged("ToolboxCategoryAdapter");
                }
            }
        }

        /// <summary>
        /// Casts the bound value straight to IList&lt;ToolboxCategory&gt; and wraps it, captioned
        /// by Caption.
        /// </summary>
        public class ToolCategoryConverter : IBindingConverter
        {
            public DesignerModel DesignerModel { get; }

            public ToolCategoryConverter(DesignerModel designerModel)
            {
                DesignerModel = designerModel;
            }
            public object FromModel(object value, string action)
            {
                return new StyleListAdapter<ToolboxCategory>((IList<ToolboxCategory>)value, n => n.Caption, DesignerModel);
            }
            public object ToModel(object value, string action)
            {
                // Conversion runs only from model to view; each of these converters throws in
                // ToModel.
                throw new NotSupportedException();
            }
        }
        public class ToolCategoryGroupConverter : IBindingConverter
        {
            public DesignerModel DesignerModel { get; }

            public ToolCategoryGroupConverter(DesignerModel designerModel)
            {
                DesignerModel = designerModel;
            }
            public object FromModel(object value, string action)
            {
                // Unlike ToolCategoryConverter, this one accepts a null group and returns no
                // adapter for it.
                if (value != null)
                {
                    return new StyleListAdapter<ToolboxCategory>(((ToolboxGroup)value).Items, n => n.Caption, DesignerModel);
                }
                return null;
            }
            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }
        public class ToolGroupConverter : IBindingConverter
        {
            public DesignerModel DesignerModel { get; }

            public ToolGroupConverter(DesignerModel designerModel)
            {
                DesignerModel = designerModel;
            }
            public object FromModel(object value, string action)
            {
                // Same pattern for groups: the value is cast to IList<ToolboxGroup> and captioned
                // by Caption.
                return new StyleListAdapter<ToolboxGroup>((IList<ToolboxGroup>)value, n => n.Caption, DesignerModel);                    
            }
            public object ToModel(object value, string action)
            {
                throw new NotSupportedException();
            }
        }
    }
    
}
