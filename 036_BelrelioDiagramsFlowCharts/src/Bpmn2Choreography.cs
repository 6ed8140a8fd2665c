/*
 * Builds a BPMN choreography shape as a stack of parts. The top band is "Participant A", then a
 * task band with portion 3 carrying the given marker. After that comes either a single
 * parallel-marked "Participants" band or one named band per further participant. Layout runs once,
 * after every part has been added.
 */
using System.Linq;
using Belrelio.Diagrams.AdvancedShapes.Bpmn20;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	using System;
	using AdvancedShapes;
	using Bpmn2Window;
	using Drawing;
	using StyleSample;

	[StoredClass("Bpmn2.Choreography")]
	public class Bpmn2Choreography : RectangleCompositeBlock
	{
		public static Bpmn2Choreography BuildChoreography(Bpmn2ActivityMarker taskMarker, string styleName, int participantCount, 
			bool upIsGray, bool downIsGray)
		{
			var comp = new Bpmn2Choreography
			{
				Size = new Vector2D(24, 32),
				StyleName = styleName
			};
			comp.Elements.Add(new Bpmn2ChoreographyPart
			{
				Portion = 1,
				StyleName = styleName,
				IsGray = upIsGray,
				Text = "Participant A",
				FontSize = 2
			});
			comp.Elements.Add(new Bpmn2ChoreographyPart
			{
				Portion = 3,
				Bpmn2ActivityMarker = taskMarker,
				StyleName = styleName,
				Text = "Task",
				FontSize = 2
			});
			// A participantCount of -1 selects one combined band for many participants instead of
			// separately named bands.
			if (participantCount == -1)
			{
				comp.Elements.Add(new Bpmn2ChoreographyPart
				{
					Portion = 1,
					StyleName = styleName,
					IsGray =  downIsGray,
					Bpmn2ActivityMarker = Bpmn2ActivityMarker.Parallel,
					Text = "Participants",
					FontSize = 2
				});
			}
			else
			{
				// Counts below 2 are raised to 2, so at least one lower band exists. For example,
				// 4 adds "Participant B", "C" and "D" ('A' + i - 1 for i = 2..4).
				participantCount = Math.Max(2, participantCount);
				for (var i = 2; i <= participantCount; i++)
				{
					comp.Elements.Add(new Bpmn2ChoreographyPart
					{
						Portion = 1,
						StyleName = styleName,
						IsGray = downIsGray,
						Text = "Participant " + ((char)('A' + i - 1))
						,
						FontSize = 2
					});
				}
				
			}
			
			comp.OnLayout();
			return comp;
		}
	}
}
