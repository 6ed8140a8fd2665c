/*
 * Keeps one snap adorner control for each snap segment currently shown for an element.
 * ShowAdorners first removes controls whose segments are missing from the new snap data. It then
 * adds controls only for segments not yet shown, so unchanged segments keep their existing
 * control.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class SnapAdornerManager
	{
		private readonly IContainer container;
		private readonly IDrawingElement element;
		private readonly Dictionary<SnapSegment, AdornerControl> adornerHash = new Dictionary<SnapSegment, AdornerControl>();

		public SnapAdornerManager(IContainer container, IDrawingElement element)
		{
			this.container = container;
			this.element = element;
		}

		public void ShowAdorners(SnapData snapData)
		{
			HideAdorners(snapData);
			foreach (var segment in snapData.SnapSegments)
			{
				if (!adornerHash.ContainsKey(segment))
				{
					adornerHash[segment] = SnapAdorner.AddControl(container, element, segment);
				}
			}
		}

		/// <summary>
		/// With null snap data, Contains is false for every key, so every control is removed.
		/// </summary>
		public void HideAdorners(SnapData snapData = null)
		{
			var removes = new List<KeyValuePair<SnapSegment, AdornerControl>>();
			foreach (var pair in adornerHash)
			{
				if (!Contains(snapData, pair.Key)) removes.Add(pair);
			}

			foreach (var pair in removes)
			{
				SnapAdorner.RemoveContrtol(container, pair.Value);
				adornerHash.Remove(pair.Key);
			}
		}

		private bool Contains(SnapData snapData, SnapSegment segment)
		{
			return snapData != null && snapData.SnapSegments.Contains(segment);
		}
	}
}
