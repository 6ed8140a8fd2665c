/*
 * Property attribute: whenever a marked automated property changes, the sender is treated as an
 * Element and its layout is invalidated.
 */
using System;

namespace Belrelio.Diagrams
{
	[AttributeUsage(AttributeTargets.Property)]
	public class UpdatesLayoutAttribute : AutomatedPropertyExtensionAttribute
	{
#region Methods

		protected override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
		{
			Element sender2 = sender as Element;

			sender2.InvalidateLayout();
		}
#endregion
	}
}
