/*
 * Properties panel for the selected diagram element, shown inside a PanelControl. It exposes
 * bindable properties and converter factories that the layout uses for its fill, stroke, dash,
 * cap, route, font, alignment and hyperlink controls. The constructor fills the font list and
 * registers bindings that feed CurrentUnit and the two hyperlink properties from the document
 * model. Those hyperlink properties compute their values from DesignerModel in their getters, so
 * their setters only raise change notifications. OnDesignerModelChanged reads two app settings
 * from DesignerForm to show or hide the connection group and the style picker.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.UI;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Android.Widget
{
    public class ObjectPropertiesView : Belrelio.Diagrams.UI.PanelBase
    {
        #region Поля из лайота
        /// <summary>
        /// Both start as ViewStates.Visible, the enum's zero value, and change only when
        /// OnDesignerModelChanged runs with a DesignerForm present.
        /// </summary>
        private ViewStates showConnectionGroup;
        private ViewStates showStylePicker;

		/// <summary>
		/// Each layout accessor calls FindViewById on every read, so nothing is cached, and a read
		/// yields null while the view tree holds no view with that id.
		/// </summary>
		private StyleView styleButton1
		{
			get { return FindViewById<StyleView>(Belrelio.Diagrams.UI.Resource.Id.StyleButton1); }
		}
		private FillButton fillButton
		{
			get { return FindViewById<FillButton>(Belrelio.Diagrams.UI.Resource.Id.FillButton); }
		}
		private FillButton strokeButton
		{
			get { return FindViewById<FillButton>(Belrelio.Diagrams.UI.Resource.Id.StrokeButton); }
		}
		private ComboBox dashComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.DashComboBox); }
		}
		private ComboBox connectionStartCapComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.ConnectionStartCapComboBox); }
		}
		private ComboBox connectionEndCapComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.ConnectionEndCapComboBox); }
		}
		private ComboBox routeComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.RouteComboBox); }
		}
		private ComboBox fontComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.FontComboBox); }
		}
		private ComboBox fontSizeComboBox
		{
			get { return FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.FontSizeComboBox); }
		}
		private FillButton textFillButton
		{
			get { return FindViewById<FillButton>(Belrelio.Diagrams.UI.Resource.Id.TextFillButton); }
		}
		private FillButton textBackgroundButton
		{
			get { return FindViewById<FillButton>(Belrelio.Diagrams.UI.Resource.Id.TextBackgroundButton); }
		}
		private BButton alignLeftButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignLeftButton); }
		}
		private BButton alignCenterButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignCenterButton); }
		}
		private BButton alignRightButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignRightButton); }
		}
		private BButton alignTopButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignTopButton); }
		}
		private BButton alignMiddleButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignMiddleButton); }
		}
		private BButton alignBottomButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.AlignBottomButton); }
		}
		private TextBox hyperlinkTextBox
		{
			get { return FindViewById<TextBox>(Belrelio.Diagrams.UI.Resource.Id.hyperlinkTextBox); }
		}

        #endregion

        private List<string> fonts = new List<string>();
        /// <summary>
        /// Holds the raw short unit name, such as "px", that the binding supplies; CurrentUnit
        /// localizes it when read.
        /// </summary>
        private string currentUnit = "px";

        #region Конструктор и все что с ним связано
        public ObjectPropertiesView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
        {
            //Шрифты
            Fonts = TTFHelper.Fonts.Keys.OrderBy(n => n).ToList();
            // The sorted TTFHelper names come first, then the six generic names are inserted at
            // index 0, so they head the list whatever the sort order.
            Fonts.InsertRange(0, new string[] { "Arial", "Courier New", "Times New Roman", "Serif", "SansSerif", "Monospace" });
			DataContext.AddBinding(this, "CurrentUnit", "DesignerModel.DocumentModel.Page.DrawingMeasureUnit.ShortName");
			// Each hyperlink property is bound to two source paths, the hyperlink property and the
			// tool's active state, because its getter depends on both.
			DataContext.AddBinding(this, "HyperlinkButtonValue", "DesignerModel.DocumentModel.HyperlinkElementProperty.Value");
			DataContext.AddBinding(this, "HyperlinkButtonValue", "DesignerModel.DocumentModel.Tool.IsActive");
			DataContext.AddBinding(this, "HyperlinkButtonEnabled", "DesignerModel.DocumentModel.HyperlinkElementProperty.IsEnabled");
			DataContext.AddBinding(this, "HyperlinkButtonEnabled", "DesignerModel.DocumentModel.Tool.IsActive");

        }

		public ObjectPropertiesView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
        /// <summary>
        /// The comparison is by reference, so assigning the same list instance raises nothing and
        /// in-place edits to the list are not announced.
        /// </summary>
        public List<string> Fonts
        {
            get { return fonts; }
            set
            {
                if (fonts != value)
                {
                    fonts = value;
                    RaisePropertyChanged("Fonts");
                }
            }
        }
		#endregion

		public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.ObjectPropertiesView;
        }

		/// <summary>
		/// False when there is no DesignerModel or while the document's tool is a
		/// ChooseHyperlinkTool; otherwise it follows HyperlinkElementProperty.IsEnabled.
		/// </summary>
		public bool HyperlinkButtonEnabled
		{
			get
			{
				if (DesignerModel != null)
				{
					return !(DesignerModel.DocumentModel.Tool is ChooseHyperlinkTool) &&
						DesignerModel.DocumentModel.HyperlinkElementProperty.IsEnabled;

				}
				else
					return false;
			}
			// The assigned value is discarded; assigning anything only raises a change
			// notification so observers re-read the computed getter.
			set
			{
				RaisePropertyChanged("HyperlinkButtonEnabled");
			}
		}

		/// <summary>
		/// Runs DocumentModel.ChooseHyperlink through a DelegateCommand, and only when a
		/// DocumentModel exists and HyperlinkButtonEnabled currently holds.
		/// </summary>
		public void HyperlinkButtonClick()
		{
			ICommand command = DesignerModel?.DocumentModel == null ? null : new DelegateCommand(DesignerModel.DocumentModel.ChooseHyperlink);
			if (command != null)
			{
				if (HyperlinkButtonEnabled)
					command.Execute(null);
			}
		}

		/// <summary>
		/// Returns the linked element's OutlineName, or a localized prompt while a
		/// ChooseHyperlinkTool is active. It returns an empty string when there is no DesignerModel
		/// or when the value is not an Element.
		/// </summary>
		public object HyperlinkButtonValue
		{
			get
			{
				if (DesignerModel != null)
				{
					if (!(DesignerModel.DocumentModel.Tool is ChooseHyperlinkTool))
					{
						var element = DesignerModel?.DocumentModel?.HyperlinkElementProperty?.Value as Element;
						if (element != null)
						{
							return element.OutlineName;
						}
						else
							return "";
					}
					else
						return LocalizationService.Current["Properties_LinkChooseElementMode"];
				}
				else
					return "";
			}
			// As with HyperlinkButtonEnabled, the value is dropped and only the notification is
			// raised.
			set
			{
				RaisePropertyChanged("HyperlinkButtonValue");
			}
		}

		/// <summary>
		/// The two factories differ only in the flag passed to VisibleConverter, false here and
		/// true below.
		/// </summary>
		public IBindingConverter GetHyperlinkVisible()
		{
			return new VisibleConverter(false);
		}
		public IBindingConverter GetHyperlinkNotVisible()
		{
			return new VisibleConverter(true);
		}

		/// <summary>
		/// Requires DesignerModel and its DocumentModel to be set; the converter is built against
		/// the document theme current at the time of the call.
		/// </summary>
		public IBindingConverter GetStyleConverter()
		{
			return new StyleConverter(DesignerModel.DocumentModel.Document.Theme);
		}

		public IBindingConverter GetDoubleListAdapter()
		{
			return new SimpleListAdapterConverter<double>(null)
			{
				TextSize = AndroidConvert.Dp(15)
			}; ;
		}
		public IBindingConverter GetLinePatterAdapter()
		{
			return new SimpleListAdapterConverter<LinePattern, DashView>();
		}

        #region Capss
        /// <summary>
        /// Start is passed through to LineCapAdapter: GetStartCapsAdapter passes true and
        /// GetEndCapsAdapter passes false.
        /// </summary>
        public class CapsAdapter : IBindingConverter
        {
            public CapsAdapter(bool start)
            {
                Start = start;
            }
            public bool Start
            {
                get;
                private set;
            }

            /// <summary>
            /// The cast requires the bound value to be an IList&lt;LineCap&gt;; any other non-null
            /// type throws InvalidCastException.
            /// </summary>
            public object FromModel(object value, string action)
            {
                return new LineCapAdapter((IList<LineCap>)value, Start);
            }
            public object ToModel(object value, string action)
            {
                throw new System.NotImplementedException();
            }
        }
		public IBindingConverter GetStartCapsAdapter()
		{
			return new CapsAdapter(true);
		}
		public IBindingConverter GetEndCapsAdapter()
		{
			return new CapsAdapter(false);
		}
        #endregion

        #region Routes
        public IBindingConverter GetRoutesAdapter()
		{
			return new SimpleListAdapterConverter<ConnectionRouteType, RouteView>();
		}
		#endregion

		#region Шрифты

		/// <summary>
		/// Wraps a bound list of font names in a FontListAdapter; the value must be an
		/// IList&lt;string&gt;.
		/// </summary>
		public class FontListAdapterConverter : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				return new FontListAdapter((IList<string>)value);
			}
			public object ToModel(object value, string action)
			{
				throw new System.NotImplementedException();
			}
		}
		public IBindingConverter GetFontListAdapter()
		{
			return new FontListAdapterConverter();
		}
		#endregion
		public IBindingConverter GetStringListAdapter()
		{
			return new SimpleListAdapterConverter<string>(null)
			{
				TextSize = AndroidConvert.Dp(15)
			};
		}

		#region Выравнивание текста

		public IBindingConverter GetTextAlignConverter()
		{
			return new EnumConverter<Belrelio.Drawing.TextAlign>();
		}

		public IBindingConverter GetVAlignConverter()
		{
			return new EnumConverter<Belrelio.Drawing.VAlign>();
		}
		#endregion

		/// <summary>
		/// Runs after the base handler. Each GetAppConts result is cast to bool, so it must be a
		/// boxed bool. Without a DesignerForm, both visibilities keep their previous values.
		/// </summary>
		protected override void OnDesignerModelChanged()
        {
            base.OnDesignerModelChanged();
			if (DesignerForm != null)
			{
				if ((bool)DesignerForm.GetAppConts("ShowConnectionGroup"))
					ShowConnectionGroup = ViewStates.Visible;
				else
					ShowConnectionGroup = ViewStates.Gone;

				if ((bool)DesignerForm.GetAppConts("ShowStylePicker"))
					ShowStylePicker = ViewStates.Visible;
				else
					ShowStylePicker = ViewStates.Gone;
			}
        }

		/// <summary>
		/// Notifies only when the state actually changes.
		/// </summary>
		public ViewStates ShowConnectionGroup
		{
			get { return showConnectionGroup; }
			set
			{
				if (showConnectionGroup != value)
				{
					showConnectionGroup = value;
					RaisePropertyChanged("ShowConnectionGroup");
				}
			}
		}

		public ViewStates ShowStylePicker
		{
			get { return showStylePicker; }
			set
			{
				if (showStylePicker != value)
				{
					showStylePicker = value;
					RaisePropertyChanged("ShowStylePicker");
				}
			}
		}

        public IBindingConverter GetHyperlinkConverter()
        {
            return new HyperlinkConverter();
        }
        /// <summary>
        /// Maps a Hyperlink to its Url string and back.
        /// </summary>
        public class HyperlinkConverter : IBindingConverter
        {
            public object FromModel(object value, string action)
            {
                // A null Hyperlink is shown as an empty string.
                if (value != null)
                    return ((Hyperlink)value).Url;
                else
                    return "";
            }

            /// <summary>
            /// Always returns a new Hyperlink, never null. An empty string gives Url "", any other
            /// string is stored as the Url, and a null value yields a Hyperlink whose Url is null.
            /// </summary>
            public object ToModel(object value, string action)
            {
                if ((string)value != "")
                {
                    return new Hyperlink()
                    {
                        Url = (string)value
                    };
                }
                else
                {
                    return new Hyperlink()
                    {
                        Url = ""
                    };
                }
            }
        }

        /// <summary>
        /// The getter localizes the stored short name through the key "MeasureUnit_" + name; for
        /// example, "mm" reads the key "MeasureUnit_mm". Without a DesignerModel it returns the raw
        /// name. The setter compares raw names.
        /// </summary>
        public string CurrentUnit
        {
            get
            {
                if (DesignerModel != null)
                {
                    return DesignerModel.LS["MeasureUnit_" + currentUnit];

                }
                else
                    return currentUnit;
            }
            set
            {
                if (currentUnit != value)
                {
                    currentUnit = value;
                    RaisePropertyChanged("CurrentUnit");
                }
            }
        }
    }
}
