/*
 * Draws a rectangle filling Size with corners rounded by CornerRadius, which is non-negative,
 * defaults to 0 and can be styled through ISupportCornerRounding.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.RectangleBlock")]
	public class RectangleBlock : TextBlockBase, ISupportCornerRounding
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="CornerRadius"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();



		[IsNotNegative]
		[Styled(typeof(ISupportCornerRounding))]
		[AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
		[UpdatesVisuals]
		public double CornerRadius
		{
			get { return (double)GetValue(CornerRadiusPropertyKey); }
			set { SetValue(CornerRadiusPropertyKey, value); }
		}

		/// <summary>
		/// Clamps between 0 and half the width only; width 80 with CornerRadius 50 reads 40, and
		/// the setter stores the same clamped value.
		/// </summary>
		public double AbsoluteCornerRadius
		{
			get
			{
				return MathUtilities.Clamp(this.CornerRadius, 0.0, this.Size.X / 2.0);
			}
			set {
				CornerRadius = MathUtilities.Clamp(value, 0, this.Size.X / 2);
			}
		}




		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size, AbsoluteCornerRadius);
		}
	}
}
