/*
 * Generates a form by reflection over the public properties of the DataContext and rebuilds it on
 * each DataContext change. Each readable string property gets a label and a bound text box, and
 * each ICommand-typed property gets a button bound to it. The subclasses add nothing and serve as
 * distinct view types for the account models.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// A plain form of a user account model (its DataContext): a labelled text box per public string property
    /// and a button per command.
    /// </summary>
    public abstract class ModelFormControl : UserControl
    {
        protected ModelFormControl()
        {
            DataContextChanged += (s, e) => Build();
        }

        private void Build()
        {
            var panel = new StackPanel { Margin = new Thickness(16), MinWidth = 300 };
            var model = DataContext;
            if (model != null)
            {
                // Writable properties bind two-way; read-only ones bind one-way into a read-only
                // box. A model with Email and Password strings gives two label and box pairs.
                foreach (var property in model.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead))
                {
                    panel.Children.Add(new TextBlock { Text = property.Name });
                    var box = new TextBox { IsReadOnly = !property.CanWrite, Margin = new Thickness(0, 0, 0, 8) };
                    box.SetBinding(TextBox.TextProperty, new Binding(property.Name) { Mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay });
                    panel.Children.Add(box);
                }
                // IsAssignableFrom also matches properties typed as a concrete command class; the
                // property name becomes the button caption.
                foreach (var property in model.GetType().GetProperties().Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType)))
                {
                    var button = new Button { Content = property.Name, Margin = new Thickness(0, 4, 0, 0) };
                    button.SetBinding(Button.CommandProperty, new Binding(property.Name));
                    panel.Children.Add(button);
                }
            }
            // A null DataContext still replaces Content, here with an empty panel.
            Content = panel;
        }
    }
}
