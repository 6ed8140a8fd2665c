using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The choreography diagram consists of several choreography parts.
    /// </summary>
    [StoredClass("Bpmn2.Choreography")]
    public class Bpmn2Choreography : RectangleCompositeBlock
    {
        /// <summary>
        /// Builds a choreograpy block with the specified task marker, style name, and participant count.
        /// The participant count indicates the number of participants to draw. If the value is -1 then one
        /// part is created and marked with the Parallel marker.
        /// </summary>
        public static Bpmn2Choreography BuildChoreography(Bpmn2ActivityMarker taskMarker, string styleName, int participantCount,  bool upIsGray, bool downIsGray)
        {
            // The initial 24 by 32 size and font size 2 are defaults before layout; portions
            // rather than absolute heights divide the space.
            var obj = new Bpmn2Choreography { Size = new(24, 32) , StyleName = styleName };
            // The first part is always participant A with portion 1; the task part with portion 3
            // takes the middle.
            obj.Elements.Add(new Bpmn2ChoreographyPart() { Portion = 1, StyleName = styleName, IsGray = upIsGray, Text="Participant A", FontSize = 2});
            obj.Elements.Add(new Bpmn2ChoreographyPart() { Portion = 3, Bpmn2ActivityMarker = taskMarker, StyleName = styleName, Text = "Task", FontSize=2 });
            // The value -1 replaces the lower participants with a single Parallel-marked part.
            if (participantCount == -1)
                obj.Elements.Add(new Bpmn2ChoreographyPart() { Portion = 1, StyleName = styleName, IsGray = downIsGray, Bpmn2ActivityMarker = Bpmn2ActivityMarker.Parallel, Text = "Participants", FontSize = 2 });
            else
            {
                // Any other count below 2, including 0 or negative values other than -1, is raised
                // to 2, so at least one lower participant is always added.
                participantCount = Math.Max(participantCount, 2);
                // Letters start at B for i = 2; for example a count of 4 adds B, C and D.
                for (int i = 2; i <= participantCount; i++)
                    obj.Elements.Add(new Bpmn2ChoreographyPart() { Portion = 1, StyleName = styleName, IsGray = downIsGray, Text = "Participant " + (char)(65 + i - 1), FontSize = 2 });
            }
            // Layout runs before returning so each part gets its bounds from its portion.
            obj.OnLayout();
            return obj;
        }
    }
}
