// Stand-in for ActiproSoftware.Windows.Controls.PopupButton: a button that opens its PopupContent in a popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ActiproSoftware.Windows.Controls
{
	public class PopupButton : ToggleButton
	{
		public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(object), typeof(PopupButton));

		public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupButton),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PopupButton)d).popup.IsOpen = (bool)e.NewValue));

		private readonly Popup popup;

		public PopupButton()
		{
			popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
			popup.Closed += (s, e) => IsPopupOpen = false;
		}

		public object PopupContent
		{
			get { return GetValue(PopupContentProperty); }
			set { SetValue(PopupContentProperty, value); }
		}

		public bool IsPopupOpen
		{
			get { return (bool)GetValue(IsPopupOpenProperty); }
			set { SetValue(IsPopupOpenProperty, value); }
		}

		protected override void OnClick()
		{
			base.OnClick();
			popup.Child = PopupContent as UIElement ?? new ContentControl { Content = PopupContent };
			IsPopupOpen = true;
		}
	}
}
