/*
 * Hosts a fill editor with three modes (transparent, solid and gradient) and keeps four linked
 * values in step. These are Fill, the finished pattern; Mode; SelectedFill, the solid color being
 * edited; and Angle. Each public setter acts only on a new value; an internal method then rewrites
 * the related fields directly, not through their setters, and raises property-changed
 * notifications by name for bound views. In gradient mode SelectedFill stands for either the start
 * or the end color, chosen by startColorSelected, and each edit rebuilds a LinearFill from
 * startColor, endColor and angle.
 */
using System;
using System.Collections.Generic;

using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Util;

using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
	public class ColorPickerView : BCustomView
	{
		public ColorPickerView(Android.Content.Context context, IAttributeSet attrs = null) : base(context,attrs) {}

		public LocalizationService LS { get { return LocalizationService.Current; }}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Drawing.Resource.Layout.ColorPickerView;
		}

		/// <summary>
		/// Looked up from the inflated layout on each access.
		/// </summary>
		BScrollView scrollView
		{
			get { return FindViewById<BScrollView>(Belrelio.Drawing.Resource.Id.ScrollView); }
		}

		BGridView fillGridView
		{
			get { return FindViewById<BGridView>(Belrelio.Drawing.Resource.Id.FillGridView); }
		}

		FillPattern fill;

		public Belrelio.Drawing.FillPattern Fill
		{
			get { return fill; } 
			set
			{
				if (fill != value)
				{
					fill = value;
					SetFillInternal();
				}
			}
		}

		/// <summary>
		/// Derives mode and SelectedFill from a new Fill: null or transparent gives Transparent
		/// mode, a SolidFill gives Solid with itself selected, and a LinearFill gives Gradient with
		/// its colors and angle copied and the start color selected. Any other fill type leaves
		/// mode and selection as they were, though the notifications still go out. Mode is set
		/// through its field, so SetModeInternal, with its scroll reset and fill rewrite, does not
		/// run.
		/// </summary>
		void SetFillInternal()
		{
			if (fill == null)
			{
				mode = ColorPickerMode.Transparent;
				selectedFill = FillPattern.Transparent;
			}
			else if (FillPattern.IsFillTransparent(fill))
			{
				mode = ColorPickerMode.Transparent;
				selectedFill = FillPattern.Transparent;
			}
			else if (fill is SolidFill)
			{
				mode = ColorPickerMode.Solid;
				selectedFill = fill;
			}
			else if (fill is LinearFill)
			{
				var gradientFill = fill as LinearFill;
				mode = ColorPickerMode.Gradient;
				startColorSelected = true;
				startColor = gradientFill.StartColor;
				endColor = gradientFill.EndColor;
				angle = gradientFill.Angle;
				selectedFill = new SolidFill(startColor);
				
			}
			this.RaisePropertyChanged("Fill");
			this.RaisePropertyChanged("AllColorPanelVisible");
			this.RaisePropertyChanged("Mode");
			this.RaisePropertyChanged("SelectedFill");
			this.RaisePropertyChanged("Angle");
		}

		public enum ColorPickerMode { Transparent, Solid, Gradient }

		ColorPickerMode mode;
		public ColorPickerMode Mode
		{
			get { return mode; }
			set
			{
				if (mode != value)
				{
					mode = value;
					SetModeInternal();
				}
			}
		}

		/// <summary>
		/// Adapts the current fill to a new mode: Solid keeps a non-transparent SolidFill and
		/// otherwise starts from white. Gradient keeps a LinearFill, turns a solid color C into a
		/// flat gradient from C to C at angle 0, or falls back to a default LinearFill, and in
		/// every case starts by editing the start color.
		/// </summary>
		void SetModeInternal()
		{
			scrollView.ScrollTo(0, 0);
			switch (Mode)
			{
				case ColorPickerMode.Transparent:
					fill = FillPattern.Transparent;
					selectedFill = fill;
					break;
				case ColorPickerMode.Solid:

					if (!(Fill is SolidFill) || Belrelio.Drawing.FillPattern.IsFillTransparent(Fill))
						fill = FillPattern.White;

					selectedFill = fill;
					break;
				case ColorPickerMode.Gradient:
					if (Fill is LinearFill)
					{
						var gr = Fill as LinearFill;
						startColorSelected = true;
						startColor = gr.StartColor;
						endColor = gr.EndColor;
						angle = gr.Angle;
						selectedFill = new SolidFill(startColor);
					}
					else
					{
						var sl = Fill as SolidFill;
						startColorSelected = true;
						if (sl != null && !FillPattern.IsFillTransparent(sl))
						{
							startColor = sl.Color;
							endColor = sl.Color;
							angle = 0;
							fill = new LinearFill(sl.Color, sl.Color, 0);
							selectedFill = new SolidFill(startColor);
						}
						else
						{
							var gr = new LinearFill();
							fill = gr;
							startColor = gr.StartColor;
							endColor = gr.EndColor;
							angle = gr.Angle;
							selectedFill = new SolidFill(startColor);
						}
					}
					break;
			}
			this.RaisePropertyChanged("AllColorPanelVisible");
			this.RaisePropertyChanged("Mode");
			this.RaisePropertyChanged("Fill");
			this.RaisePropertyChanged("SelectedFill");

			
			this.RaisePropertyChanged("Angle");
		}

		FillPattern selectedFill;

		public Belrelio.Drawing.FillPattern SelectedFill
		{
			get { return selectedFill; }
			set
			{
				if (selectedFill != value)
				{
					selectedFill = value; 
					UpdateSelectedFillInternal();
				}
			}
		}

		/// <summary>
		/// A transparent selection forces Transparent mode first, so in gradient mode picking
		/// transparent replaces the whole gradient instead of one of its colors. Otherwise solid
		/// and transparent modes take the selection as the fill, and gradient mode writes its color
		/// into the start or end slot and rebuilds the LinearFill with the current Angle.
		/// </summary>
		void UpdateSelectedFillInternal()
		{	
			if (FillPattern.IsFillTransparent(SelectedFill))
			{
				mode = ColorPickerMode.Transparent;
			}
			switch (Mode)
			{
				case ColorPickerMode.Transparent:
				case ColorPickerMode.Solid:
					fill = SelectedFill;
					break;
				case ColorPickerMode.Gradient:
					if (startColorSelected)
						startColor = (SelectedFill as SolidFill).Color;
					else
						endColor = (SelectedFill as SolidFill).Color;
					fill = new LinearFill(startColor, endColor, Angle);
					break;
			}
			this.RaisePropertyChanged("AllColorPanelVisible");
			this.RaisePropertyChanged("Mode");
			this.RaisePropertyChanged("SelectedFill");
			this.RaisePropertyChanged("Fill");
		}

		double angle;

		public double Angle
		{
			get { return angle; }
			set
			{
				if (angle != value)
				{
					angle = value;
					// Outside gradient mode only the field changes, and entering Gradient mode
					// later overwrites it with the gradient's own angle or 0.
					if (Mode == ColorPickerMode.Gradient)
					{
						fill = new LinearFill(startColor, endColor, Angle);
						this.RaisePropertyChanged("Fill");
					}
					this.RaisePropertyChanged("Angle");
				}
			}
		}

		/// <summary>
		/// The two ends of the gradient being edited, with these defaults until a gradient is
		/// loaded.
		/// </summary>
		Belrelio.Color startColor = Belrelio.Color.Black;
		Belrelio.Color endColor = Belrelio.Color.White;

		/// <summary>
		/// Which gradient end SelectedFill edits: true for startColor, false for endColor.
		/// </summary>
		bool startColorSelected = true;

		/// <summary>
		/// Action "start" picks the start color and any other string picks the end color; that
		/// color is then loaded into SelectedFill so further selections edit it.
		/// </summary>
		public void SetColor(View view, string action)
		{
			startColorSelected = action == "start";
			if (action == "start")
				this.SelectedFill = new SolidFill(startColor);
			else this.SelectedFill = new SolidFill(endColor);
		}

		IList<FillPattern> fills;
		 
		public IList<FillPattern> Fills
		{
			get { return fills; }
			set
			{
				if (fills != value)
				{
					fills = value;
					this.RaisePropertyChanged("Fills");
				}
			}
		}

		IList<FillPattern> gradients;

		public IList<FillPattern> Gradients
		{
			get { return gradients; }
			set
			{
				if (gradients != value)
				{
					gradients = value;
					this.RaisePropertyChanged("Gradients");
				}
			}
		}

		/// <summary>
		/// Builds a new adapter on each read, labelling each mode with the localized string keyed
		/// "FillPattern_" plus the enum name, e.g. "FillPattern_Gradient".
		/// </summary>
		public ListAdapter<ColorPickerMode> ModeAdapter
		{
			get
			{
				return new ListAdapter<ColorPickerMode>(new[] 
				{ 
					ColorPickerMode.Transparent, 
					ColorPickerMode.Solid, 
					ColorPickerMode.Gradient 
				},
				n => LS["FillPattern_" + n.ToString()]);
			}
		}

		/// <summary>
		/// BeginChange and EndChange only raise their notification and change no state.
		/// </summary>
		public void BeginChange()
		{
			this.RaisePropertyChanged("BeginChange");
		}

		public void EndChange()
		{
			this.RaisePropertyChanged("EndChange");
		}

		ModeVisibleConverter modeVisibleConverter = new ModeVisibleConverter();

		/// <summary>
		/// One-way converter: a view is shown only when the bound mode's name equals the action
		/// string, e.g. Gradient with action "Gradient" is Visible and Solid with it is Gone;
		/// converting back throws.
		/// </summary>
		public class ModeVisibleConverter : IBindingConverter
		{
			#region IBindingConverter implementation
			public object FromModel(object value, string action)
			{
				if (((ColorPickerView.ColorPickerMode)value).ToString() == action)
					return ViewStates.Visible;
				return ViewStates.Gone;
			}

			public object ToModel(object value, string action)
			{
				throw new NotSupportedException();
			}
			#endregion
		}

		/// <summary>
		/// Returns the one shared converter instance rather than a new one per call.
		/// </summary>
		public IBindingConverter GetModeVisible()
		{
			return modeVisibleConverter;
		}

		public Android.Views.ViewStates AllColorPanelVisible
		{
			// The color panels are hidden only in transparent mode.
			get{ if(this.Mode == ColorPickerMode.Transparent) return ViewStates.Gone; return ViewStates.Visible;}
		}

		public IBindingConverter GetFillsAdapter()
		{
			// Creates a new converter on each call that presents FillPattern lists with
			// ColorRectView item views.
			return new ListAdapterConverter<Belrelio.Drawing.FillPattern, ColorRectView>();
		}
		
		public void SelectFillFromPallete(BGridView grid)
		{
			// In gradient mode a solid swatch only recolors the gradient end being edited. Any
			// other swatch, or any swatch in other modes, replaces Fill outright and
			// SetFillInternal picks the matching mode, so tapping a gradient in solid mode
			// switches to gradient.
			if (Mode == ColorPickerMode.Gradient && grid.SelectedElement is SolidFill)
				SelectedFill = (FillPattern)grid.SelectedElement;
			else this.Fill = (FillPattern)grid.SelectedElement;
		}
	}
}
