/*
 * Groups several small shapes, each tied to a stored name by its StoredClass attribute. A
 * procedure variant draws one extra line over its base drawing. A note uses the Remark style and
 * removes all of its ports. An event is a six-point polygon. Two circle shapes differ only in the
 * keyword they return. A process group has an inward notch on its left, widened text margins and
 * an extra port at the notch.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.ProcedureN")]
	public class SdlProcedureN : SdlProcedureBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent(context);

			// The extra line is drawn after base.DrawContent, so it paints over the base outline.
			this.DrawLine(context, GetPoint(false, true), GetPoint2(false, false));
		}
		#endregion Drawing
	}
	[StoredClass("MindMap.Note")]
	public class MindMapNote : DocumentShape
	{
		public MindMapNote()
		{
			// A new note starts with the Remark style until another style name is assigned.
			StyleName = "Remark";
		}
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Clearing after the base call removes every port the base registered, leaving the
			// note with none.
			Ports.Clear();
		}
	}
	[StoredClass("Epc.Event")]
	public class EpcEvent : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			// The left and right tips sit at mid-height, and the top and bottom edges are inset by
			// a sixth of the width at each end.
			this.DrawPolygon(context, new[]
			{
				Size.MultiplyComponents(0, .5),
				Size.MultiplyComponents(1/6.0, 0),
				Size.MultiplyComponents(5/6.0, 0),
				Size.MultiplyComponents(1, .5),
				Size.MultiplyComponents(5/6.0, 1),
				Size.MultiplyComponents(1/6.0, 1)
			});

		}
		#endregion Drawing
	}
	[StoredClass("Epc.Or")]
	public class EpcOr : EpcCircleBase
	{
		protected override string Keyword
		{
			// Returns the fixed text V; EpcJoint differs only by returning X.
			get { return "V"; }
		}
	}
	[StoredClass("Epc.Joint")]
	public class EpcJoint : EpcCircleBase
	{
		protected override string Keyword
		{
			get { return "X"; }
		}
	}
	[StoredClass("Epc.ProcessGroup")]
	public class EpcProcessGroup : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			// Unlike EpcEvent, the left side points inward to a notch at (w/6, h/2) between square
			// left corners, while the right keeps its tip.
			this.DrawPolygon(context, new[]
			{
				Size.MultiplyComponents(1/6.0, .5),
				Size.MultiplyComponents(0, 0),
				Size.MultiplyComponents(5/6.0, 0),
				Size.MultiplyComponents(1, .5),
				Size.MultiplyComponents(5/6.0, 1),
				Size.MultiplyComponents(0, 1)
			});
		}
		#endregion Drawing
		public override Margins TextMargins
		{
			get
			{
				Vector2D size = Size;
				// The first two margins are a sixth of the width plus 4 and the last two are 4; a
				// width of 120 gives 24, 24, 4, 4.
				return new Margins(size.X / 6 + 4, Size.X / 6 + 4, 4, 4);
			}
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// The port sits at the inward notch, with angle 180.
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(1 / 6.0, .5)), 180);
		}
	}
}
