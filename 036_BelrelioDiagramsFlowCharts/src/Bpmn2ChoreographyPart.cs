/*
 * Draws a choreography block as a rounded-border geometry. The fill is dark gray when IsGray is
 * set and the block's own Fill otherwise. If the activity marker is not Empty, a throwaway
 * Bpmn2Activity the size of the bounds is built with the block's fill and stroke, and its image is
 * drawn shifted to the block's location so the marker appears inside. Both settings are held
 * through automated property keys.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Прямоугольник с закругленными углами и горизонтальным расположением текста
	/// </summary>
	[StoredClass("Bpmn2.ChoreographyPart")]
	public class Bpmn2ChoreographyPart : ScalableCompositeBlockPart
	{
		// параметры
		#region Params

		/// <summary>
		/// Параметры серой хореографии
		/// </summary>
		public static readonly AutomatedPropertyKey IsGrayPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Серая ли хореография
		/// </summary>
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		public bool IsGray
		{
			get
			{
				return (bool)GetValue(IsGrayPropertyKey);
			}
			set
			{
				SetValue(IsGrayPropertyKey, value);
			}
		}

		/// <summary>
		/// Параметры маркера активности
		/// </summary>
		public static readonly AutomatedPropertyKey Bpmn2ActivityMarkerPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Маркер активности
		/// </summary>
		[AutomatedProperty(DefaultValue = Bpmn2ActivityMarker.Empty, IsNotNull = true)]
		[UpdatesVisuals]
		public Bpmn2ActivityMarker Bpmn2ActivityMarker
		{
			get
			{
				return (Bpmn2ActivityMarker)GetValue(Bpmn2ActivityMarkerPropertyKey);
			}
			set
			{
				SetValue(Bpmn2ActivityMarkerPropertyKey, value);
			}
		}

		#endregion

		// отрисовка
		#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			// прямоугольник
			Rectangle2D bounds = Bounds;
			// The gray fill replaces Fill only for this border; the marker activity below still
			// gets the original Fill.
			context.DrawGeometry(GetRoundBorderGeometry(true), IsGray ? new SolidFill(System.Windows.Media.Colors.DarkGray) : Fill, this.GetPen());
			// маркер
			if (Bpmn2ActivityMarker != Bpmn2ActivityMarker.Empty)
			{
				// The temporary activity exists only to draw the marker, and its stroke pattern is
				// forced to solid whatever pattern the block itself uses.
				Bpmn2Activity tempActivity = new Bpmn2Activity()
				{
					// нужные свойства
					Bpmn2ActivityMarker = Bpmn2ActivityMarker,
					Size = bounds.Size,
					Fill = Fill,
					Stroke = Stroke,
					StrokeWidth = StrokeWidth,
					StrokePattern = LinePattern.Solid
				};
				// отрисовка
				context.PushTransform(AffineTransform.CreateTranslateTransform(bounds.Location));
				tempActivity.DrawImage(context);
				// Pop must pair with the PushTransform above so the shift to bounds.Location does
				// not carry into drawing that follows.
				context.Pop();
			}
		}

		#endregion
	}
}
