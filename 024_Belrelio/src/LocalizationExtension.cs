/*
 * XAML markup extension that resolves to a binding on the Value property of a LocalizationData
 * object built from Section, Key and Default.
 */
namespace Belrelio
{
  using System;
  using System.Windows.Data;
  using System.Windows.Markup;

  public class LocalizationExtension : MarkupExtension
  {
    public string Section { get; set; }

    public string Key { get; set; }

    public string Default { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      var binding = new Binding("Value");
      binding.Source = new LocalizationData(Section, Key, Default);
      return binding.ProvideValue(serviceProvider);
    }

    public override string ToString()
    {
      // Shows only the fallback text, not the localized value.
      return Default;
    }
  }
}
