/*
 * A gradient stop pairing a WPF Color with an offset, stored under the name "GradientFillStop".
 * Both setters call CheckIsNotSealed, so changes are refused once the object is sealed. Clone
 * builds a new stop through the constructor from the current values.
 */
using Belrelio.Serialization;


using System.Windows.Media;


namespace Belrelio.Drawing
{
	[StoredClass("GradientFillStop")]
	public class GradientFillStop: Immutable
	{
	
		public GradientFillStop()
		{}

		public GradientFillStop(System.Windows.Media.Color color, double offset)
		{
			this.color = color;
			this.offset = offset;
		}
	
		private Color color;
		[StoredProperty]
		public Color Color { get { return color; } set { CheckIsNotSealed(); color = value; } }
		
		private double offset;
		[StoredProperty]
		public double Offset { get { return offset; } set { CheckIsNotSealed(); offset = value; } }
		
		public override Immutable Clone() {
			return new GradientFillStop(Color, Offset);
		}


	}
}
