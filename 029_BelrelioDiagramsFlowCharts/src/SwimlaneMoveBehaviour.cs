/*
 * When a swimlane starts moving, collects the page elements whose bounding boxes lie inside its
 * own and reports them through GetRelatedElements until the move ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Presents the design-time behaviour of the <see cref="Swimlane" /> object.
	/// </summary>	
	[MoveBehaviour(typeof(Swimlane))]
	public class SwimlaneMoveBehaviour : MoveBehaviour<Swimlane>
	{
		List<IDrawingElement> relatedElements = new List<IDrawingElement>();

		public override void StartTransform()
		{
			base.StartTransform();

			// A fresh list is created instead of calling Clear, so a list handed out by an earlier
			// GetRelatedElements call keeps its contents. The list stays empty when the swimlane
			// has no Page ancestor.
			relatedElements = new List<IDrawingElement>();

			var page = DrawingTreeHelper.GetAncestor<Page>(Element);

			if (page != null)
			{
				var boundingBox = Element.GetBoundingBox();
				
				foreach (var e in page.Elements)
				{
					var r = e.GetBoundingBox();

					if (boundingBox.Contains(r))
						relatedElements.Add(e);
				}
			}
		}

		public override void EndTransform()
		{
			base.EndTransform();

			relatedElements = new List<IDrawingElement>();
		}

		public override IEnumerable<IDrawingElement> GetRelatedElements()
		{
			return relatedElements;
		}
	}
}
