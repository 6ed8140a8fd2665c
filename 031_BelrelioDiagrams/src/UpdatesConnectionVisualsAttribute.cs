using Belrelio.Drawing;
using System;
using System.Linq;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Indicates whether property modifies visuals of connected elements.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class UpdatesConnectionVisualsAttribute : AutomatedPropertyExtensionAttribute
	{
		/// <summary>
		/// When overriden in derived class invoked on 'sender' property changed.
		/// </summary>
		protected override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
		{
			// Assumes the sender is Connectable; any other sender throws here.
			foreach (Connector connector in (sender as Connectable).Connectors)
			{
				// Only slaves that this sender drives are refreshed, and only when they are
				// Elements.
				if (connector.Master == sender && connector.Slave is Element)
				{
					(connector.Slave as Element).Invalidate(InvalidateMode.All);
				}
			}
		}
	}
}
