/*
 * Fills a designer toolbox with circuit symbols. The abstract base fixes the group and category
 * names to "Circuits", the localization section and a priority of 10500. The sealed subclass
 * renames the category to "Fundamental" and supplies the items in CreateElements. Each item is a
 * newly built element with a preset position, passed to AddItem with a caption. Variants of one
 * type, such as the filled point or the electrolytic and variable capacitors, differ only in a
 * single flag set before AddItem.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Abstract base that leaves CreateElements to subclasses, so it contributes only the shared
	/// group, category, localization section and priority.
	/// </summary>
	public abstract class CircuitsToolboxBuilder : Belrelio.Drawing.ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			// "Circuits" is passed as both arguments, so the group caption is "Circuits" unless
			// the localization lookup supplies another string.
			return LocalizeGroup("Circuits", "Circuits");
		}
		protected override string GetCategoryCaption()
		{
			return Localize("Circuits");
		}
		protected override string GetGroupName()
		{
			return "Circuits";
		}
		protected override string GetCategoryName()
		{
			return "Circuits";
		}
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.Circuits";
		}
		/// <summary>
		/// Priority is fixed at 10500 for every circuits builder, since the subclass does not
		/// override it.
		/// </summary>
		public override int Priority { get { return 10500; } }
	}
	
	/// <summary>
	/// Keeps the base group "Circuits" but places its items in a separate "Fundamental" category.
	/// </summary>
	public sealed class FundamentalCircuitsToolboxBuilder : CircuitsToolboxBuilder
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Fundamental");
		}
		protected override string GetCategoryName()
		{
			return "Fundamental";
		}
		protected override void CreateElements()
		{
			string cap = "Point";
			CircuitPoint center1 = new CircuitPoint();
			// The point is placed one size away from the origin on each axis, using its own
			// default size.
			center1.Position = new Vector2D(center1.Size.X, center1.Size.Y);
			AddItem(cap, center1);

			// Same caption as the previous item; the two points differ only in IsFilled.
			cap = "Point";
			CircuitPoint center2 = new CircuitPoint();
			center2.Position = new Vector2D(center1.Size.X, center1.Size.Y);
			center2.IsFilled = true;
			AddItem(cap, center2);

			cap = "Capacitor";
			Capacitor capacitor = new Capacitor();
			// Apart from the two points, every element here is placed at (20, 20).
			capacitor.Position = new Vector2D(20, 20);
			AddItem(cap, capacitor);

			cap = "Electrolytic Capacitor";
			Capacitor electrolyticCapacitor = new Capacitor();
			electrolyticCapacitor.Position = new Vector2D(20, 20);
			electrolyticCapacitor.IsElectrolytic = true;
			AddItem(cap, electrolyticCapacitor);

			cap = "Variable Capacitor";
			Capacitor variableCapacitor = new Capacitor();
			variableCapacitor.Position = new Vector2D(20, 20);
			variableCapacitor.IsVariable = true;
			AddItem(cap, variableCapacitor);

			// From this item on, captions pass through Localize; the five items above use plain
			// strings.
			cap = Localize("Lamp");
			Lamp lamp = new Lamp();
			lamp.Position = new Vector2D(20, 20);
			AddItem(cap, lamp);

			cap = Localize("Inductor");
			Inductor inductor = new Inductor();
			inductor.Position = new Vector2D(20, 20);
			AddItem(cap, inductor);

			cap = Localize("Variable Inductor");
			Inductor variableInductor = new Inductor();
			variableInductor.Position = new Vector2D(20, 20);
			variableInductor.IsVariable = true;
			AddItem(cap, variableInductor);

			cap = Localize("Plug & Jack");
			PlugAndJack plugAndJack = new PlugAndJack();
			plugAndJack.Position = new Vector2D(20, 20);
			AddItem(cap, plugAndJack);

			cap = Localize("Earth ground");
			EarthGround earconnectedGround = new EarthGround();
			earconnectedGround.Position = new Vector2D(20, 20);
			AddItem(cap, earconnectedGround);

			cap = Localize("Chassis ground");
			ChassisGround chassisConnectedGround = new ChassisGround();
			chassisConnectedGround.Position = new Vector2D(20, 20);
			AddItem(cap, chassisConnectedGround);

			cap = Localize("Ground");
			SimpleGround simpleGround = new SimpleGround();
			simpleGround.Position = new Vector2D(20, 20);
			AddItem(cap, simpleGround);

			cap = Localize("Aerial");
			Aerial aerial = new Aerial();
			aerial.Position = new Vector2D(20, 20);
			AddItem(cap, aerial);

			cap = Localize("Loudspeaker");
			Loudspeaker loudspeaker = new Loudspeaker();
			loudspeaker.Position = new Vector2D(20, 20);
			AddItem(cap, loudspeaker);

			cap = Localize("Microphone");
			Microphone microphone = new Microphone();
			microphone.Position = new Vector2D(20, 20);
			AddItem(cap, microphone);

			cap = Localize("Motor");
			Motor motor = new Motor();
			motor.Position = new Vector2D(20, 20);
			AddItem(cap, motor);
		}
	}
}
