/*
 * Avalonia user control whose constructor loads its paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;

namespace Belrelio.SaaS
{
	/// <summary>
	/// Interaction logic for SubscriptionManagerControl.xaml
	/// </summary>
	public partial class SubscriptionManagerControl : UserControl
	{
		public SubscriptionManagerControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Passing false skips the markup load, so no XAML-defined content is created.
		/// </summary>
		public void InitializeComponent(bool loadXaml = true)
		{
			if (loadXaml)
			{
				AvaloniaXamlLoader.Load(this);
			}
		}
	}
}
