using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
{
	/// <summary>
	/// Generates smart tags UI for chevron group
	/// </summary>
	[SmartTagsProvider (typeof (ChevronGroup))]
	public class ChevronGroupSmartTagsProvider : SmartTagsProvider<ChevronGroup>
	{
		public override void GetSmartTags (Diagrams.FlowCharts.ChevronGroup element, System.Collections.Generic.IList<SmartTagItem> items)
		{
			// The command is put in front of the base smart tags, so "Add element" is listed
			// first.
			items.Add (new SmartTagCommandItem ("Add element", "", () => { CreateChildElement (element); }));

			base.GetSmartTags (element, items);
		}

		/// <summary>
		/// Creates chevron group child element and selects a style to it
		/// in compliance with the last child list element style
		/// </summary>
		/// <param name="element">a chevron group</param>
		private void CreateChildElement (ChevronGroup element)
		{
			// "Node" is used when the group is empty, when the last style does not start with
			// "Node ", or when the text after that prefix is not an integer.
			string style = "Node";

			if (element.Elements.Count > 0)
			{
				CompositeBlockPartBase lastItem = element.Elements[element.Elements.Count - 1];
				if (lastItem.StyleName.StartsWith ("Node "))
				{
					int curIndex;
					// 5 is the length of the "Node " prefix, so only the number after it is
					// parsed.
					if (Int32.TryParse (lastItem.StyleName.Substring (5, lastItem.StyleName.Length - 5), out curIndex))
					{
						// The number cycles through 1 to 8. "Node 3" gives "Node 4", and "Node 8"
						// gives "Node 1".
						curIndex = (curIndex % 8) + 1;
						style = "Node " + curIndex;
					}
				}
			}

			ChevronGroupPart part = element.CreateNewPart ();
			part.StyleName = style;
			element.Elements.Add (part);
		}
	}
}
