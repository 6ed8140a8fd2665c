using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Filled lightning bolt between StartPoint and EndPoint: the zig-zag of
    /// <see cref="LightningConnection"/> closed back along the axis, which gives two wedges that
    /// meet where the axis crosses the middle segment.
    /// </summary>
    [StoredClass("Diagrams.LightningShape")]
    public class LightningShape : LightningBase, ISupportFill
    {
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [Styled(typeof(ISupportFill))]
        [AutomatedProperty]
        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        /// <summary>
        /// Start, the two bend points mirrored around the bend centre, end; as in LightningConnection.
        /// </summary>
        private Vector2D[] GetPoints()
        {
            var axis = EndPoint - StartPoint;
            var pLoop = StartPoint + MiddlePointPosition * axis;
            var control = (-ControlPoint * axis.Length).Rotate(axis.Angle);

            return new Vector2D[] { StartPoint, pLoop - control, pLoop + control, EndPoint };
        }

        public override Rectangle2D GetBoundingBox() => GeometryUtilities.CalculateBounds(GetPoints());

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
            DrawText(context);
        }
    }
}
