// Stand-in for ActiproSoftware.Windows.Controls.Docking.Serialization.DockSiteLayoutSerializer: saves and restores
// which tool window each ToolWindowContainer of a dock site shows, as XML.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace ActiproSoftware.Windows.Controls.Docking.Serialization
{
	public class DockSiteLayoutSerializer
	{
		/// <summary>
		/// This stub never reads this property. Actipro's serializer records the full window
		/// layout, but this stub saves and restores only each container's SelectedIndex.
		/// </summary>
		public DockSiteSerializationBehavior SerializationBehavior { get; set; }

		public void SaveToStream(Stream stream, DockSite dockSite)
		{
			var root = new XElement("DockSiteLayout",
				Containers(dockSite).Select(c => new XElement("ToolWindowContainer", new XAttribute("SelectedIndex", c.SelectedIndex))));
			root.Save(stream);
		}

		public void LoadFromStream(Stream stream, DockSite dockSite)
		{
			var indexes = XElement.Load(stream).Elements("ToolWindowContainer").Select(e => (int)e.Attribute("SelectedIndex")).ToList();
			var containers = Containers(dockSite).ToList();
			for (int i = 0; i < indexes.Count && i < containers.Count; i++)
				containers[i].SelectedIndex = indexes[i];
		}

		private static IEnumerable<ToolWindowContainer> Containers(DependencyObject parent)
		{
			foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
			{
				if (child is ToolWindowContainer container)
					yield return container;
				foreach (var c in Containers(child))
					yield return c;
			}
		}
	}
}
