/*
 * Draws a BPMN 2 data block by drawing the inherited shape first and then letting the stored
 * Bpmn2DataType pick which markers go over it. A static helper turns a data type into its enum
 * name for use as a caption.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// BPMN2 data.
    /// </summary>
    [StoredClass("Bpmn2.Data")]
    public class Bpmn2Data : BpmnDataBase
    {
        /// <summary>Автоматически реализуемый тип данных.</summary>
        public static readonly AutomatedPropertyKey Bpmn2DataTypePropertyKey = new AutomatedPropertyKey();
        /// <summary>Gets or sets BPMN 2 data type.</summary>
        [AutomatedProperty(DefaultValue = Bpmn2DataType.Object, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2DataType Bpmn2DataType
        {
            get => (Bpmn2DataType)GetValue(Bpmn2DataTypePropertyKey);
            set => SetValue(Bpmn2DataTypePropertyKey, value);
        }

        /// <inheritdoc/>
        protected override void DrawContent(IDrawingContext context)
        {
            // The shape is drawn before the switch, so the input, output and collection markers
            // drawn after it land on top of it.
            DrawShape(context);
            switch (Bpmn2DataType)
            {
                // Object is the plain data block, so nothing is added to the shape. A value with
                // no case below also leaves only the shape.
                case Bpmn2DataType.Object:
                    break;
                case Bpmn2DataType.Input:
                    DrawInput(context);
                    break;
                case Bpmn2DataType.Output:
                    DrawOutput(context);
                    break;
                case Bpmn2DataType.Collection:
                    DrawCollection(context);
                    break;
                // The combined types reuse the single markers. For example, InputCollection draws
                // the input marker and then the collection marker, with no drawing code of its
                // own.
                case Bpmn2DataType.InputCollection:
                    DrawInput(context);
                    DrawCollection(context);
                    break;
                case Bpmn2DataType.OutputCollection:
                    DrawOutput(context);
                    DrawCollection(context);
                    break;
            }
        }

        /// <summary>
        /// Return caption for the specified data type.
        /// </summary>
        public static string GetCaptionType(Bpmn2DataType dataType)
        {
            // Enum.GetName gives the member name, so Output yields "Output". It gives null for a
            // value that has no named member.
            return Enum.GetName(typeof(Bpmn2DataType), dataType);
        }
    }
}
