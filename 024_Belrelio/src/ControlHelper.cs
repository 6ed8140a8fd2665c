using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrelio
{
  public static class ControlHelper
  {
    #region Attached properties

    /// <summary>
    /// Default command dependency property.
    /// </summary>
    public static readonly DependencyProperty DefaultCommandProperty =
      DependencyProperty.RegisterAttached(
        "DefaultCommand",
        typeof(ICommand),
        typeof(ControlHelper),
        new PropertyMetadata(OnDefaultCommandChanged));

    /// <summary>
    /// Gets the default command.
    /// </summary>
    /// <param name="obj">The object.</param>
    public static ICommand GetDefaultCommand(DependencyObject obj)
    {
      return (ICommand)obj.GetValue(DefaultCommandProperty);
    }

    /// <summary>
    /// Sets the default command.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="value">The value.</param>
    public static void SetDefaultCommand(DependencyObject obj, ICommand value)
    {
      obj.SetValue(DefaultCommandProperty, value);
    }

    /// <summary>
    /// Removing the old handler before adding the new one keeps exactly one KeyUp subscription per
    /// element when the command is replaced; a non-FrameworkElement target throws here.
    /// </summary>
    private static void OnDefaultCommandChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
        (d as FrameworkElement).KeyUp -= new KeyEventHandler(DefaultCommandExtender_KeyUp);

      if (e.NewValue != null)
        (d as FrameworkElement).KeyUp += new KeyEventHandler(DefaultCommandExtender_KeyUp);
    }

    /// <summary>
    /// Escape command dependency property.
    /// </summary>
    public static readonly DependencyProperty EscapeCommandProperty =
      DependencyProperty.RegisterAttached(
        "EscapeCommand",
        typeof(ICommand),
        typeof(ControlHelper),
        new PropertyMetadata(OnEscapeCommandChanged));

    /// <summary>
    /// Gets the escape command.
    /// </summary>
    /// <param name="obj">The object.</param>
    public static ICommand GetEscapeCommand(DependencyObject obj)
    {
      return (ICommand)obj.GetValue(EscapeCommandProperty);
    }

    /// <summary>
    /// Sets the escape command.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="value">The value.</param>
    public static void SetEscapeCommand(DependencyObject obj, ICommand value)
    {
      obj.SetValue(EscapeCommandProperty, value);
    }

    /// <summary>
    /// Called when escape command is changed.
    /// </summary>
    /// <param name="d">The d.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void OnEscapeCommandChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
        (d as FrameworkElement).KeyUp -= new KeyEventHandler(EscapeCommandExtender_KeyUp);

      if (e.NewValue != null)
        (d as FrameworkElement).KeyUp += new KeyEventHandler(EscapeCommandExtender_KeyUp);
    }

    /// <summary>
    /// Double click command dependency property.
    /// </summary>
    public static readonly DependencyProperty DoubleClickCommandProperty =
      DependencyProperty.RegisterAttached(
        "DoubleClickCommand",
        typeof(ICommand),
        typeof(ControlHelper),
        new PropertyMetadata(OnDoubleClickCommandChanged));

    /// <summary>
    /// Gets the double click command.
    /// </summary>
    /// <param name="obj">The object.</param>
    public static ICommand GetDoubleClickCommand(DependencyObject obj)
    {
      return (ICommand)obj.GetValue(DoubleClickCommandProperty);
    }

    /// <summary>
    /// Sets the double click command.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="value">The value.</param>
    public static void SetDoubleClickCommand(DependencyObject obj, ICommand value)
    {
      obj.SetValue(DoubleClickCommandProperty, value);
    }

    /// <summary>
    /// Called when double click command is changed.
    /// </summary>
    /// <param name="d">The d.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void OnDoubleClickCommandChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
        (d as FrameworkElement).MouseLeftButtonDown -=
          new MouseButtonEventHandler(doubleclick_MouseLeftButtonDown);

      if (e.NewValue != null)
        (d as FrameworkElement).MouseLeftButtonDown +=
          new MouseButtonEventHandler(doubleclick_MouseLeftButtonDown);
    }

    private static void doubleclick_MouseLeftButtonDown(object sender,
      MouseButtonEventArgs e)
    {
      // Reacts only to the second click of a double click; the first click passes through
      // untouched.
      if (e.ClickCount == 2)
      {
        ICommand cmd = GetDoubleClickCommand(sender as FrameworkElement);

        // cmd is not null-checked here, unlike in ExecuteCommand.
        if (cmd.CanExecute(null))
        {
          cmd.Execute(null);
        }
      }
    }
    /// <summary>
    /// Enter is handled on KeyUp, so a focused control has already processed the key press.
    /// </summary>
    private static void DefaultCommandExtender_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Enter)
      {
        ICommand cmd = GetDefaultCommand(sender as FrameworkElement);
        ExecuteCommand(cmd, e);
      }
    }

    private static void EscapeCommandExtender_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        ICommand cmd = GetEscapeCommand(sender as FrameworkElement);
        ExecuteCommand(cmd, e);
      }
    }

    /// <summary>
    /// Before running the command, pushes the focused TextBox or PasswordBox value into its binding
    /// source, because those bindings normally update only on lost focus and the command would
    /// otherwise see the stale value.
    /// </summary>
    private static void ExecuteCommand(ICommand cmd, KeyEventArgs e)
    {
      if (cmd != null)
      {
        if (cmd.CanExecute(null))
        {
          Control ctrl = Keyboard.FocusedElement as Control;
          if (ctrl != null)
          {
            System.Windows.Data.BindingExpression binding = null;
            if (ctrl is PasswordBox)
              binding = ctrl.GetBindingExpression(TextBoxHelper.BoundPassword);
            if (ctrl is TextBox)
              binding = ctrl.GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
              binding.UpdateSource();
          }
          cmd.Execute(null);
          e.Handled = true; // This is crucial, otherwise command translates further to the new page
        }
      }
    }
    #endregion Attached properties
  }
}
