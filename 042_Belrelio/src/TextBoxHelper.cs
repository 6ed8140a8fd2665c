/*
 * Attached properties for text input: UpdateOnEnter commits a TextBox binding on Return,
 * IsActiveHyperlink opens a Hyperlink's target with the system handler, and BindPassword with
 * BoundPassword mirrors a PasswordBox's password into a bindable property. The private
 * UpdatingPassword flag marks changes that came from the box, and the change callback detaches its
 * handler while writing the box, so the two flows do not feed each other.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrelio
{
	public static class TextBoxHelper
	{
		public static bool GetUpdateOnEnter(DependencyObject obj)
		{
			return (bool)obj.GetValue(UpdateOnEnterProperty);
		}

		public static void SetUpdateOnEnter(DependencyObject obj, bool value)
		{
			obj.SetValue(UpdateOnEnterProperty, value);
		}

		public static readonly DependencyProperty UpdateOnEnterProperty =
			DependencyProperty.RegisterAttached("UpdateOnEnter", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false, OnUpdateOnEnterChanged));

		/// <summary>
		/// d must be a TextBox; the handler is added or removed as the value flips.
		/// </summary>
		static void OnUpdateOnEnterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tbox = d as TextBox;
			if ((bool)e.NewValue)
				tbox.KeyDown += textBox_KeyDown;
			else
				tbox.KeyDown -= textBox_KeyDown;
		}

		static void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			var tbox = sender as TextBox;
			// Pushes the text to the source without waiting for focus loss; Text must be bound, or
			// GetBindingExpression returns null.
			if (e.Key == Key.Return)
				tbox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
		}

		public static readonly DependencyProperty IsActiveHyperlinkProperty =
			DependencyProperty.RegisterAttached
			(
			"IsActiveHyperlink",
			typeof(bool),
			typeof(TextBoxHelper),
			new PropertyMetadata(OnIsActiveHyperlinkChanged)
			);

		public static bool GetIsActiveHyperlink(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsActiveHyperlinkProperty);
		}

		public static void SetIsActiveHyperlink(DependencyObject obj, bool value)
		{
			obj.SetValue(IsActiveHyperlinkProperty, value);
		}

		static void OnIsActiveHyperlinkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only the value true attaches the handler; anything else detaches it.
			var hlink = d as System.Windows.Documents.Hyperlink;

			// Register or unregister to the click event handler !
			if (object.Equals(e.NewValue, true))
				hlink.RequestNavigate += hyperlink_RequestNavigate;
			else
				hlink.RequestNavigate -= hyperlink_RequestNavigate;
		}

		static void hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			// Hands the absolute URI to the operating system to open and marks the event handled.
			Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
			e.Handled = true;
		}

		public static readonly DependencyProperty BoundPassword = DependencyProperty.RegisterAttached("BoundPassword", typeof(String), typeof(TextBoxHelper), new PropertyMetadata(string.Empty, OnBoundPasswordChanged));
		public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false, OnBindPasswordChanged));
		private static readonly DependencyProperty UpdatingPassword = DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false));

		/// <summary>
		/// Runs on every BoundPassword change, from a binding or from HandlePasswordChanged, and
		/// does nothing unless BindPassword is set.
		/// </summary>
		static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PasswordBox box = d as PasswordBox;
			if (d == null || !GetBindPassword(d))
			{
				return;
			}

			// Désinscrire l'écouteur d'événement
			box.PasswordChanged -= HandlePasswordChanged;

			string newPassword = (String)e.NewValue;

			// A change that came from the box already matches its text, so it is not written back.
			if (!GetUpdatingPassword(box))
			{
				box.Password = newPassword;
			}

			// Inscrire l'écouteur de l'événement
			box.PasswordChanged += HandlePasswordChanged;
		}

		static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
		{
			// on attache ou détache l'écouteur d’événement
			PasswordBox box = dp as PasswordBox;

			if (box == null)
				return;

			// Old and new values decide detaching and attaching separately, so true to false
			// removes the handler.
			bool wasBound = (bool)(e.OldValue);
			bool needToBind = (bool)(e.NewValue);

			if (wasBound)
			{
				box.PasswordChanged -= HandlePasswordChanged;
			}

			if (needToBind)
			{
				box.PasswordChanged += HandlePasswordChanged;
			}
		}

		/// <summary>
		/// On typing, the flag is raised, BoundPassword takes the text and its callback skips the
		/// box, then the flag clears; a two-way binding carries the text on.
		/// </summary>
		private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
		{
			var box = sender as PasswordBox;

			// update target value
			SetUpdatingPassword(box, true);
			SetBoundPassword(box, box.Password);
			SetUpdatingPassword(box, false);
		}

		public static void SetBindPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(BindPassword, value);
		}

		public static bool GetBindPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(BindPassword);
		}

		public static string GetBoundPassword(DependencyObject dp)
		{
			return (string)dp.GetValue(BoundPassword);
		}

		public static void SetBoundPassword(DependencyObject dp, string value)
		{
			dp.SetValue(BoundPassword, value);
		}

		private static bool GetUpdatingPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(UpdatingPassword);
		}

		private static void SetUpdatingPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(UpdatingPassword, value);
		}
	}
}
