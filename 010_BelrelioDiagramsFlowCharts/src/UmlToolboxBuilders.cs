/*
 * Builds the UML toolbox palettes, one per diagram kind. The abstract base supplies the group and
 * category identity, the localization section and the shared sizes and style names, plus helpers
 * that construct prototype drawing elements and hand each one to AddItem under a localized key.
 * Each concrete builder overrides only its category name and caption, raises Priority by a fixed
 * step over the base 9000, and in CreateElements calls exactly one AddGroup method. Every group
 * method adds its diagram-specific shapes first, then any connectors, and ends with AddCommon. The
 * sizes and styles are instance fields read by every helper, so changing one moves every item that
 * reads it.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Shared base for the seven UML builders. Subclasses inherit the group name "Uml" and override
	/// the category, so all their palettes share one group but each is a separate category.
	/// </summary>
	public abstract class UmlToolboxBuilderBase : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return LocalizeGroup("Uml", "UML");
		}

		protected override string GetGroupName()
		{
			return "Uml";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("Uml", @"UML");
		}

		protected override string GetCategoryName()
		{
			return "Uml";
		}

		/// <summary>
		/// Base ordering value. Subclasses add 10 through 70 to it, so the activity builder reports
		/// 9010 and the use case builder reports 9070.
		/// </summary>
		public override int Priority
		{
			get { return 9000; }
		}

		/// <summary>
		/// No subclass overrides this, so all seven builders share this section for their Localize
		/// lookups.
		/// </summary>
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.Uml";
		}

		#region Common

		/// <summary>
		/// Style applied to nearly every shape built here. bodyStyle is read only by the
		/// UmlClass.BuildClass calls.
		/// </summary>
		protected string headerStyle = "Complex node header";
		protected string bodyStyle = "Complex node body";

		/// <summary>
		/// Straight connectors run horizontally from (0,20) to (48,20). That span of 48 matches the
		/// width of sizeHor.
		/// </summary>
		protected Vector2D connectionStart = new Vector2D(0, 20);
		protected Vector2D connectionEnd = new Vector2D(48, 20);

		/// <summary>
		/// Transitions and association roles run vertically from (32,0) to (32,32), with start and
		/// end sharing the same x.
		/// </summary>
		protected Vector2D connectionCurveStart = new Vector2D(32, 0);
		protected Vector2D connectionCurveEnd = new Vector2D(32, 32);

		/// <summary>
		/// Base label offset. Connectors shift it horizontally by textDisplacementIndex, so an
		/// index of -11 yields (-11,-10).
		/// </summary>
		protected Vector2D connectionTextDisplacement = new Vector2D(0, -10);

		/// <summary>
		/// Prototype sizes as (width, height): sizeHor is wide, sizeVert and sizeVert2 are tall,
		/// and sizeSquare is even.
		/// </summary>
		protected Vector2D sizeHor = new Vector2D(48, 24);
		protected Vector2D sizeVert = new Vector2D(24, 32);
		protected Vector2D sizeVert2 = new Vector2D(32, 40);
		protected Vector2D sizeSquare = new Vector2D(32, 32);

		/// <summary>
		/// Builds a plain Connection between connectionStart and connectionEnd with the given caps,
		/// pattern and route, and registers it under name. The label offset is
		/// connectionTextDisplacement plus (textDisplacementIndex, 0), so index 11 gives (11,-10).
		/// </summary>
		protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern, 
			string text = "", int textDisplacementIndex = 0, ConnectionRouteType routeType = ConnectionRouteType.Straight)
		{
			string key = name;
			IDrawingElement val = new Connection
			{
				StartCap = startCap,
				EndCap = endCap,
				StrokePattern = linePattern,
				StartPoint = connectionStart,
				EndPoint = connectionEnd,
				RouteType = routeType,
				StyleName = "Connection",
				Text = text,
				TextDisplacement = connectionTextDisplacement + new Vector2D(1,0) * textDisplacementIndex,
			};

			AddItem(key, val);
		}

		/// <summary>
		/// Builds a UmlTransition on the vertical curve points. Both caps are always Arrow4; only
		/// kind, which sets ConnectionCapKind, tells the arrow and scissors variants apart. No
		/// route type is assigned here, unlike AddConnection.
		/// </summary>
		protected void AddTransition(string name, UmlTransitionCapKind kind, LinePattern linePattern, 
			string text = "", int textDisplacementIndex = 0)
		{
			string key = name;
			IDrawingElement val = new UmlTransition
			{
				StartCap = LineCap.Arrow4,
				EndCap = LineCap.Arrow4,
				StrokePattern = linePattern,
				StartPoint = connectionCurveStart,
				EndPoint = connectionCurveEnd,
				StyleName = "Connection",
				ConnectionCapKind = kind,
				Text = text,
				TextDisplacement = connectionTextDisplacement + new Vector2D(1, 0) * textDisplacementIndex,
			};

			AddItem(key, val);
		}

		/// <summary>
		/// Like AddTransition but produces a UmlAssociationRole with caller-chosen caps, an empty
		/// label and the unshifted label offset.
		/// </summary>
		protected void AddAssociationRole(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
		{
			string key = name;
			IDrawingElement val = new UmlAssociationRole
			{
				StartCap = startCap,
				EndCap = endCap,
				StrokePattern = linePattern,
				StartPoint = connectionCurveStart,
				EndPoint = connectionCurveEnd,
				StyleName = "Connection",
				Text = "",
				TextDisplacement = connectionTextDisplacement,
			};

			AddItem(key, val);
		}

		/// <summary>
		/// Returns its own literal rather than reading headerStyle, so changing that field leaves
		/// this default unchanged.
		/// </summary>
		protected override string GetDefaultStyleName()
		{
			return "Complex node header";
		}

		/// <summary>
		/// Adds a package only when packageNeed is true; the note and the constraint are added in
		/// every case. The constraint comes from the UmlConstraint.BuildConstraint factory instead
		/// of an initializer.
		/// </summary>
		private void AddHelpControls(bool packageNeed = true)
		{
			if (packageNeed)
			{
				string key2 = Localize("Package");
				IDrawingElement val2 = new UmlPackage
				{
					Size = sizeHor,
					StyleName = headerStyle,
				};

				AddItem(key2, val2);
			}

			string key3 = Localize("Note");
			IDrawingElement val3 = new UmlNote
			{
				Size = sizeHor,
				StyleName = headerStyle,
			};

			AddItem(key3, val3);

			AddItem(Localize("Constraint"),
				UmlConstraint.BuildConstraint(sizeHor, headerStyle));	
		}

		/// <summary>
		/// Adds two swimlanes, two headers and two separators. Each header's size is the lane size
		/// with one side replaced by the lane HeaderSize of 12. For example, the horizontal header
		/// is 12x32. Each separator crosses a 32-unit span at its midpoint, 16.
		/// </summary>
		private void AddSwimlanes()
		{
			string key1 = Localize("SwimlaneHorizontal", "Swimlane horizontal");
			IDrawingElement val1 = new Swimlane
			{
				Size = new Vector2D(32, 24),
				Orientation = SwimlaneOrientation.Horizontal,
				HeaderSize = 12
			};

			AddItem(key1, val1);

			string key2 = Localize("SwimlaneVertical", @"Swimlane vertical");
			IDrawingElement val2 = new Swimlane
			{
				Size = new Vector2D(24, 32),
				Orientation = SwimlaneOrientation.Vertical,
				HeaderSize = 12
			};

			AddItem(key2, val2);

			string key3 = Localize("HeaderHorizontal", @"Header horizontal");
			IDrawingElement val3 = new SwimlaneHeader
			{
				Size = new Vector2D(12, 32),
				Orientation = SwimlaneOrientation.Horizontal
			};

			AddItem(key3, val3);

			string key4 = Localize("HeaderVertical", @"Header vertical");
			IDrawingElement val4 = new SwimlaneHeader
			{
				Size = new Vector2D(32, 12),
				Orientation = SwimlaneOrientation.Vertical
			};

			AddItem(key4, val4);

			string key5 = Localize("SeparatorHorizontal", @"Separator horizontal");
			IDrawingElement val5 = new SwimlaneSeparator
			{
				StartPoint = new Vector2D(0, 16),
				EndPoint = new Vector2D(32, 16)
			};

			AddItem(key5, val5);

			string key6 = Localize("SeparatorVertical", @"Separator vertical");
			IDrawingElement val6 = new SwimlaneSeparator
			{
				StartPoint = new Vector2D(16, 0),
				EndPoint = new Vector2D(16, 32)
			};

			AddItem(key6, val6);
		}
		/// <summary>
		/// Adds three outline callouts and three bracket callouts. Of the outline shapes, only the
		/// cloud sets IsCallout explicitly. All three brackets share one 48x24 size and a fixed
		/// bracket width of 10, and differ only in BracketType.
		/// </summary>
		private void AddCallouts()
		{		
			AddItem(Localize("RectangleCallout", "Rectangle callout"),
				new AdvancedShapes.RectangleCallout()
				{
					StyleName = headerStyle
				});
			AddItem(Localize("CloudCallout", "Cloud callout"),
				new AdvancedShapes.CloudCallout()
				{
					IsCallout = true,
					StyleName = headerStyle
				});
			AddItem(Localize("EllipseCallout", "Ellipse callout"),
				new AdvancedShapes.EllipseCallout()
				{
					StyleName = headerStyle
				});

			// Local value equal to sizeHor but separate from it, so resizing sizeHor does not
			// resize the brackets.
			Vector2D sizeBrackets = new Vector2D(48, 24);

			AddItem(Localize("SquareCalloutTextBracket", "Square callout text bracket"),
				new AdvancedShapes.BracketText
				{
					BracketType = AdvancedShapes.BracketType.Square,
					Size = sizeBrackets,
					AbsoluteBracketWidth = 10,
					IsCallout = true
				});
			AddItem(Localize("RoundCalloutTextBracket", "Round callout text bracket"),
				new AdvancedShapes.BracketText
				{
					BracketType = AdvancedShapes.BracketType.Round,
					Size = sizeBrackets,
					AbsoluteBracketWidth = 10,
					IsCallout = true
				});
			AddItem(Localize("FigureCalloutTextBracket", "Figure callout text bracket"),
				new AdvancedShapes.BracketText
				{
					BracketType = AdvancedShapes.BracketType.Figure,
					Size = sizeBrackets,
					AbsoluteBracketWidth = 10,
					IsCallout = true
				});
		}

		/// <summary>
		/// Trailing items for every group, always added in the order help controls, swimlanes,
		/// callouts. The activity, state, collaboration and sequence groups pass false, so they
		/// omit the package.
		/// </summary>
		protected void AddCommon(bool packageNeed = true)
		{
			AddHelpControls(packageNeed);
			AddSwimlanes();
			AddCallouts();
		}

		/// <summary>
		/// Registers seven connectors that differ in caps, stroke and label, all using routeType.
		/// The labels are literal strings rather than localized ones. The Include label is offset
		/// to -11 and the Extend label to +11, so they sit on opposite sides of the base offset.
		/// </summary>
		protected void AddAllConnections(ConnectionRouteType routeType)
		{
			AddConnection(Localize("Association"), LineCap.Empty, LineCap.Empty, LinePattern.Solid, "", 0, routeType);
			AddConnection(Localize("Include"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot, "Include", -11, routeType);
			AddConnection(Localize("Exclude"), LineCap.Arrow3, LineCap.Empty, LinePattern.Dot, @"Extend", 11, routeType);
			AddConnection(Localize("Dependency"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot, "", 0, routeType);
			AddConnection(Localize("Generalization"), LineCap.WhiteArrow2, LineCap.Empty, LinePattern.Solid, "", 0, routeType);
			AddConnection(Localize("Anchor"), LineCap.Empty, LineCap.Empty, LinePattern.Dot, "", 0, routeType);
			AddConnection(Localize("Constraint"), LineCap.Empty, LineCap.Empty, LinePattern.Dot, @"{ }", 0, routeType);
		}
		
		
		#endregion

		/// <summary>
		/// The four elements are built first and then added in order. They are followed by straight
		/// connectors and by the common items including a package.
		/// </summary>
		protected void AddGroupUseCase()
		{
			string key1 = Localize("UseCase", "Use Case");
			IDrawingElement val1 = new UmlUseCase
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			string key2 = Localize("Actor", "Actor");
			IDrawingElement val2 = new UmlActor
			{
				Size = sizeVert,
				StyleName = headerStyle
			};

			string key3 = Localize("System", "System");
			IDrawingElement val3 = new UmlSystem
			{
				Size = sizeVert2,
				VerticalAlignment = VAlign.Top,
				StyleName = headerStyle
			};

			string key4 = Localize("Collaboration", "Collaboration");
			IDrawingElement val4 = new UmlCollaboration
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

            AddItem(key1, val1);
            AddItem(key2, val2);
            AddItem(key3, val3);
            AddItem(key4, val4);

			AddAllConnections(ConnectionRouteType.Straight);

			AddCommon();
		}

		/// <summary>
		/// The activity group adds no connectors of its own. Its vertical petri bar is 6x42 and
		/// sets Direction explicitly; the horizontal bar is 48x6 and sets no Direction.
		/// </summary>
		protected void AddGroupActivity()
		{
			string key1 = Localize("Activity");
			IDrawingElement val1 = new UmlActivity
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			string key2 = Localize("Decision");
			IDrawingElement val2 = new UmlDecision
			{
				Size = sizeSquare,
				StyleName = headerStyle
			};

			string key3 = Localize("StartNode", "Start node");
			IDrawingElement val3 = new UmlStartNode
			{
				Size = sizeSquare
			};

			string key4 = Localize("FinalNode", "Final node");
			IDrawingElement val4 = new UmlFinalNode
			{
				Size = sizeSquare
			};

			string key5 = Localize("PetriBarHorizontal", "Petri bar horizontal");
			IDrawingElement val5 = new UmlPetriBar
			{
				Size = new Vector2D(48, 6)
			};

			string key6 = Localize("PetriBarVertical", "Petri bar vertical");
			IDrawingElement val6 = new UmlPetriBar
			{
				Size = new Vector2D(6, 42),
				Direction = Direction.Vertical
			};

			string key7 = Localize("SignalSend", "Signal send");
			IDrawingElement val7 = new UmlSignalSend
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			string key8 = Localize("SignalReceipt", "Signal receipt");
			IDrawingElement val8 = new UmlSignalReceipt
			{
				Size = sizeHor,
				StyleName = headerStyle
			};
            
			AddItem(key1, val1);
			AddItem(key2, val2);
			AddItem(key3, val3);
			AddItem(key4, val4);
			AddItem(key5, val5);
			AddItem(key6, val6);
			AddItem(key7, val7);
			AddItem(key8, val8);

			AddCommon(false);
		}

		/// <summary>
		/// Reuses the activity shapes under partly different keys, and adds aborted and history
		/// nodes. The history nodes differ only in HistoryKind.
		/// </summary>
		protected void AddGroupState()
		{
			string key1 = Localize("Activity");
			IDrawingElement val1 = new UmlActivity
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			string key2 = Localize("DecisionMerge", "Decision/merge");
			IDrawingElement val2 = new UmlDecision
			{
				Size = sizeSquare,
				StyleName = headerStyle
			};

			string key3 = Localize("StartNode", "Start node");
			IDrawingElement val3 = new UmlStartNode
			{
				Size = sizeSquare
			};

			string key4 = Localize("FinalNode", "Final node");
			IDrawingElement val4 = new UmlFinalNode
			{
				Size = sizeSquare
			};

			string key5 = Localize("AbortedNode", "Aborted node");
			IDrawingElement val5 = new UmlAbortedNode
			{
				Size = sizeSquare,
				StyleName = headerStyle
			};

			string key6 = Localize("DeepHistory", "Deep history");
			IDrawingElement val6 = new UmlHistory
			{
				Size = sizeSquare,
				HistoryKind = UmlHistoryKind.Deep,
				StyleName = headerStyle
			};

			string key7 = Localize("ShallowHistory", "Shallow history");
			IDrawingElement val7 = new UmlHistory
			{
				Size = sizeSquare,
				HistoryKind = UmlHistoryKind.Shallow,
				StyleName = headerStyle
			};

			string key8 = Localize("JoinForkNodePetriBarHorizontal", "Join/fork node (petri bar) horizontal");
			IDrawingElement val8 = new UmlPetriBar
			{
				Size = new Vector2D(48, 6)
			};

			string key9 = Localize("JoinForkNodePetriBarVertical", "Join/fork node (petri bar) vertical");
			IDrawingElement val9 = new UmlPetriBar
			{
				Size = new Vector2D(6, 42),
				Direction = Direction.Vertical
			};

			string key10 = Localize("SignalSend", "Signal send");
			IDrawingElement val10 = new UmlSignalSend
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			string key11 = Localize("SignalReceipt", "Signal receipt");
			IDrawingElement val11 = new UmlSignalReceipt
			{
				Size = sizeHor,
				StyleName = headerStyle
			};
            
			AddItem(key1, val1);
			AddItem(key2, val2);
			AddItem(key3, val3);
			AddItem(key4, val4);
			AddItem(key5, val5);

			AddItem(key6, val6);
			AddItem(key7, val7);
			AddItem(key8, val8);
			AddItem(key9, val9);
			AddItem(key10, val10);
			AddItem(key11, val11);

			// Both transitions receive the same localized key and differ only in cap kind.
			AddTransition(Localize("Transition"), UmlTransitionCapKind.Arrow, LinePattern.Solid);
			AddTransition(Localize("Transition"), UmlTransitionCapKind.Scissors, LinePattern.Solid);

			AddCommon(false);
		}

		/// <summary>
		/// Builds an object and a multi-object that differ only in IsMultiObject.
		/// </summary>
		protected void AddGroupCollaboration()
		{
			string key1 = Localize("Object");
			IDrawingElement val1 = new UmlObject
			{
				Size = sizeSquare,
				StyleName = headerStyle
			};

			string key2 = Localize("MultiObject", "Multi-object");
			IDrawingElement val2 = new UmlObject
			{
				Size = sizeSquare,
				IsMultiObject = true,
				StyleName = headerStyle
			};            
            
			AddItem(key1, val1);
			AddItem(key2, val2);

			// The association role is registered twice under one key: once as a plain straight
			// Connection and once as a UmlAssociationRole on the curve points.
			AddConnection(Localize("AssociationRole", "Association role"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
			AddAssociationRole(Localize("AssociationRole", "Association role"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);

			AddTransition(Localize("LinkToSelf", "Link to self"), UmlTransitionCapKind.Arrow, LinePattern.Solid);
			AddTransition(Localize("LinkToSelf", "Link to self"), UmlTransitionCapKind.Scissors, LinePattern.Solid);

			AddCommon(false);
		}

		/// <summary>
		/// In the deployment group, the entry keyed "Object" is a class built by
		/// UmlClass.BuildClass with a final argument of 1. The node sets its control point to
		/// (10,-10).
		/// </summary>
		protected void AddGroupDeployment()
		{
			string key1 = Localize("Node");
			IDrawingElement val1 = new UmlNode
			{
				Size = sizeSquare,
				AbsoluteControlPoint = new Vector2D(10, -10),
				StyleName = headerStyle
			};

			string key2 = Localize("Component");
			IDrawingElement val2 = new UmlComponent
			{
				Size = sizeSquare,
				StyleName = headerStyle
			};

			string key3 = Localize("Object");
			IDrawingElement val3 = UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 1);

			string key4 = Localize("Artifact");
			IDrawingElement val4 = new UmlArtifact
			{
				Size = sizeHor,
				StyleName = headerStyle
			};
            
			AddItem(key1, val1);
			AddItem(key2, val2);
			AddItem(key3, val3);
			AddItem(key4, val4);

			AddCommon();
		}

		/// <summary>
		/// Adds one rectangle class, then three BuildClass results that differ only in the final
		/// argument, 1 to 3. All four share the key "Class". The group uses rectangular routing for
		/// its connectors, unlike the straight routing in the use case group.
		/// </summary>
		protected void AddGroupClass()
		{
			string key1 = Localize("Class");
			IDrawingElement val1 = new UmlClassRectangle
			{
				Size = sizeHor,
				StyleName = headerStyle
			};

			AddItem(key1, val1);
			AddItem(Localize("Class"), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 1));
			AddItem(Localize("Class"), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 2));
			AddItem(Localize("Class"), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 3));

			AddAllConnections(ConnectionRouteType.Rectangular);
			
			AddCommon();
		}

		/// <summary>
		/// All three shapes derive from sizeHor and sizeVert. The object lifeline is 48x12 (24 / 2
		/// = 12). The activation is 24x32 centred at (12,16). The lifeline is a vertical segment
		/// from (24,0) to (24,32).
		/// </summary>
		protected void AddGroupSequence()
		{
			string key1 = Localize("ObjectLifeline", "Object lifeline");
			IDrawingElement val1 = new UmlObjectLifeline
			{
				Size = new Vector2D(sizeHor.X, sizeHor.Y / 2),               
				StyleName = headerStyle
			};

			string key2 = Localize("Activation");
			IDrawingElement val2 = new UmlActivation
			{
				Size = sizeVert,
                Center = sizeVert / 2,
                StyleName = headerStyle
			};

			string key3 = Localize("Lifeline");
			IDrawingElement val3 = new UmlLifeline
			{
				StartPoint = new Vector2D(sizeVert.X, 0),
				EndPoint = sizeVert
			};
            
			AddItem(key1, val1);
			AddItem(key2, val2);
			AddItem(key3, val3);

			// Each message kind is offered as a straight connector and, for calls and returns,
			// also as arrow and scissors transitions. Return messages use a dotted stroke
			// throughout.
			AddConnection(Localize("Message"), LineCap.Empty, LineCap.Arrow3, LinePattern.Solid);
			AddConnection(Localize("MessageCall"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
			AddTransition(Localize("MessageCall"), UmlTransitionCapKind.Arrow, LinePattern.Solid);

			AddTransition(Localize("MessageCall"), UmlTransitionCapKind.Scissors, LinePattern.Solid);

			AddConnection(Localize("MessageReturn"), LineCap.Empty, LineCap.Arrow4, LinePattern.Dot);

			AddTransition(Localize("MessageReturn"), UmlTransitionCapKind.Arrow, LinePattern.Dot);
			AddTransition(Localize("MessageReturn"), UmlTransitionCapKind.Scissors, LinePattern.Dot);
			
			AddCommon(false);
		}
	}

	/// <summary>
	/// Activity palette: priority 9010, filled by AddGroupActivity.
	/// </summary>
	public class UmlActivityToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("ActivityDiagram", @"Activity diagram");
		}

		protected override string GetCategoryName()
		{
			return "ActivityDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 10; }
		}

		protected override void CreateElements()
		{
			AddGroupActivity();
		}
	}

	/// <summary>
	/// Class palette: priority 9020, filled by AddGroupClass.
	/// </summary>
	public class UmlClassToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("ClassDiagram", @"Class diagram");
		}

		protected override string GetCategoryName()
		{
			return "ClassDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 20; }
		}

		protected override void CreateElements()
		{
			AddGroupClass();
		}
	}

	/// <summary>
	/// Collaboration palette: priority 9030, filled by AddGroupCollaboration.
	/// </summary>
	public class UmlCollaborationToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("CollaborationDiagram", @"Collaboration diagram");
		}

		protected override string GetCategoryName()
		{
			return "CollaborationDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 30; }
		}

		protected override void CreateElements()
		{
			AddGroupCollaboration();
		}
	}

	/// <summary>
	/// Deployment palette: priority 9040. Its category name "DeploymentDiagram" differs from its
	/// caption key "DeploymentComponentDiagram".
	/// </summary>
	public class UmlDeploymentToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("DeploymentComponentDiagram", @"Deployment/component diagram");
		}

		protected override string GetCategoryName()
		{
			return "DeploymentDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 40; }
		}

		protected override void CreateElements()
		{
			AddGroupDeployment();
		}
	}

	/// <summary>
	/// Sequence palette: priority 9050, filled by AddGroupSequence.
	/// </summary>
	public class UmlSequenceToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("SequenceDiagram", @"Sequence diagram");
		}

		protected override string GetCategoryName()
		{
			return "SequenceDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 50; }
		}

		protected override void CreateElements()
		{
			AddGroupSequence();
		}
	}

	/// <summary>
	/// State palette: priority 9060, filled by AddGroupState.
	/// </summary>
	public class UmlStateToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("StateDiagram", @"State diagram");
		}

		protected override string GetCategoryName()
		{
			return "StateDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 60; }
		}

		protected override void CreateElements()
		{
			AddGroupState();
		}
	}

	/// <summary>
	/// Use case palette: priority 9070, filled by AddGroupUseCase.
	/// </summary>
	public class UmlUseCaseToolboxBuilder : UmlToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("UseCaseDiagram", @"Use case diagram");
		}

		protected override string GetCategoryName()
		{
			return "UseCaseDiagram";
		}

		public override int Priority
		{
			get { return base.Priority + 70; }
		}

		protected override void CreateElements()
		{
			AddGroupUseCase();
		}
	}
}
