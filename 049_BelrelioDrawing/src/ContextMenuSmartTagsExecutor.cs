/*
 * Shows smart tags as a context menu: a visitor turns each item, in list order, into a Separator
 * or a MenuItem bound to the item's command, then the menu is placed at the given point and
 * opened.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace Belrelio.Drawing
{
	public class ContextMenuSmartTagsExecutor: ISmartTagExecutor
	{
		public void ShowSmartTagsPopup(IList<SmartTagItem> items, FrameworkElement element, Vector2D position)
		{
			ContextMenu popupMenu = new ContextMenu();
			SmartTagVisitor visitor = new SmartTagVisitor(popupMenu);
			foreach(SmartTagItem item in items)
			    item.Visit(visitor);
			// When the menu unloads, the commands are detached from its menu items so the items no
			// longer reference them.
			popupMenu.Unloaded += (o, e) => {
									        	foreach(var item in popupMenu.Items)
									        	{
									        	    MenuItem menuItem = item as MenuItem;
									        	    if(menuItem != null)
									        	        menuItem.Command = null; 
									        	}
									        };
			// Converts the position from the element's coordinates to the root visual's, and those
			// converted values become the menu offsets.
			position = (Vector2D)element.TransformToVisual(Application.Current.RootVisual).Transform(position);
			popupMenu.HorizontalOffset = position.X;
			popupMenu.VerticalOffset = position.Y;
			popupMenu.IsOpen = true;
		}

		/// <summary>
		/// Adds entries directly to the ContextMenu passed to its constructor.
		/// </summary>
		class SmartTagVisitor: ISmartTagVisitor
		{
			ContextMenu popupMenu;
			
			public SmartTagVisitor(ContextMenu popupMenu)
			{
				this.popupMenu = popupMenu;
			}
			
			public void Visit(SmartTagSeparatorItem item)
			{
				popupMenu.Items.Add(new Separator());
			}
			
			public void Visit(SmartTagCommandItem item)
			{
				ItemCollection itemCollection = popupMenu.Items;
				MenuItem menuItem = new MenuItem();
				menuItem.Header = item.Caption;
				menuItem.Command = item.Command;
				itemCollection.Add(menuItem);
			}
		}
	}
}
