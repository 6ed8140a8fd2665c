/*
 * Builds the UML toolbox categories. An abstract base holds the shared group settings, sample
 * sizes, style names and helper methods. Six subclasses each override the category name, caption
 * and priority, and each one calls a single group method from CreateElements. A group method adds
 * the shapes for one diagram kind, may add sample connections through AddConnection,
 * AddTransition, AddAssociationRole or AddAllConnections, and finishes with AddCommon, which
 * appends the note, constraint, swimlane and callout samples and, for some groups, a package. All
 * helpers read the protected fields at the end of the base class for their sizes, styles and
 * connection endpoints, so changing a field affects every category that uses it.
 */
using System;
using ToolboxBuilderBase=Belrelio.Drawing.ToolboxBuilderBase;
using IDrawingElement=Belrelio.Drawing.IDrawingElement;
using ToolboxItem=Belrelio.Drawing.ToolboxItem;
using ConnectionRouteType=Belrelio.Drawing.Connections.ConnectionRouteType;
using Connection=Belrelio.Diagrams.Connection;
using LinePattern=Belrelio.Drawing.LinePattern;
using LineCap=Belrelio.Drawing.LineCap;
using Vector2D=Belrelio.Vector2D;
using VAlign=Belrelio.Drawing.VAlign;
using Direction=Belrelio.Direction;
using BracketType=Belrelio.Diagrams.AdvancedShapes.BracketType;
using RectangleCallout=Belrelio.Diagrams.AdvancedShapes.RectangleCallout;
using CloudCallout=Belrelio.Diagrams.AdvancedShapes.CloudCallout;
using EllipseCallout=Belrelio.Diagrams.AdvancedShapes.EllipseCallout;
using BracketText=Belrelio.Diagrams.AdvancedShapes.BracketText;
namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The class is abstract, so only the subclasses below are instantiated. Each of the six
    /// overrides GetCategoryName and GetCategoryCaption, so the "Uml" category values here apply
    /// only to a subclass that does not override them.
    /// </summary>
    public abstract class UmlToolboxBuilderBase:ToolboxBuilderBase
    {
        #region ToolboxBuilderBase overriden
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("Uml","UML");
        }

        protected override string GetGroupName()
        {
            return "Uml";
        }

        protected override string GetCategoryCaption()
        {
            return Localize("Uml","UML");
        }

        protected override string GetCategoryName()
        {
            return "Uml";
        }

        /// <summary>
        /// This is the base priority for the UML family. Subclasses add 10 to 70 to it, giving 9010
        /// for activity through 9070 for use case, so changing this value shifts all of them
        /// together.
        /// </summary>
        public override int Priority { get { return 9000; } }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Uml";
        }

        /// <summary>
        /// Adds a straight sample connection from connectionStart (0,20) to connectionEnd (48,20)
        /// with the given caps and pattern. The text is shifted from the (0,-10) base offset by
        /// textDisplacementIndex units along X: index -11 gives (-11,-10) and index 11 gives
        /// (11,-10). routeType defaults to Points, and AddAllConnections passes its own route type
        /// through.
        /// </summary>
        protected void AddConnection(string name,LineCap startCap,LineCap endCap,LinePattern linePattern,string text="",int textDisplacementIndex=0,ConnectionRouteType routeType=ConnectionRouteType.Points)
        {
            AddItem(name,new Connection()
            {
                StartCap=startCap,EndCap=endCap,StrokePattern=linePattern,StartPoint=connectionStart,EndPoint=connectionEnd,RouteType=routeType,StyleName="Connection",Text=text, 
                TextDisplacement=connectionTextDisplacement+(new Vector2D(1,0)*textDisplacementIndex)
            });
        }
        /// <summary>
        /// Adds a transition sample running vertically from (32,0) to (32,32). Both caps are fixed
        /// to Arrow4, and the kind is stored in ConnectionCapKind. Callers add a StartCap and an
        /// EndCap variant as a pair under the same caption. The text offset follows the same index
        /// rule as AddConnection.
        /// </summary>
        protected void AddTransition(string name, UmlTransitionCapKind kind,LinePattern linePattern, string text = "", int textDisplacementIndex = 0)
        {
            AddItem(name, new UmlTransition()
            {
                StartCap=LineCap.Arrow4,
                EndCap=LineCap.Arrow4,
                StrokePattern=linePattern,
                StartPoint=connectionCurveStart,
                EndPoint=connectionCurveEnd,
                StyleName="Connection",
                ConnectionCapKind=kind,
                Text = text,
                TextDisplacement = connectionTextDisplacement+(new Vector2D(1,0)*textDisplacementIndex)
            });
        }
        /// <summary>
        /// Uses the same vertical endpoints as AddTransition, but takes its caps from the caller.
        /// It sets no route type, and its text is always empty at the unshifted base offset.
        /// </summary>
        protected void AddAssociationRole(string name,LineCap startCap,LineCap endCap,LinePattern linePattern)
        {
            AddItem(name,new UmlAssociationRole()
            {
                StartCap=startCap,EndCap=endCap,StrokePattern=linePattern,StartPoint=connectionCurveStart,EndPoint=connectionCurveEnd,StyleName="Connection",Text="", TextDisplacement=connectionTextDisplacement
            });
        }
        /// <summary>
        /// This is the same literal as the headerStyle field but is not tied to it, so changing one
        /// does not change the other.
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            return "Complex node header";
        }
        #endregion
        /// <summary>
        /// The package sample is optional. AddCommon(false) is used by the activity, state,
        /// collaboration and sequence groups, while the use case, deployment and class groups use
        /// the default of true.
        /// </summary>
        private void AddHelpControls(bool packageNeed=true)
        {
            if (packageNeed)
                AddItem(Localize("Package"),new UmlPackage() { Size=sizeHor, StyleName=headerStyle });
            AddItem(Localize("Note"),new UmlNote() { Size=sizeHor, StyleName=headerStyle });
            // The constraint comes from a factory method that takes the size and header style,
            // instead of from an initializer.
            AddItem(Localize("Constraint"),UmlConstraint.BuildConstraint(sizeHor,headerStyle));
        }
        /// <summary>
        /// The horizontal and vertical variants mirror each other. Lanes are 32x24 and 24x32 with
        /// 12-unit headers, and standalone headers are 12x32 and 32x12. Separators run through the
        /// middle, at 16, of a 32-unit span: across for horizontal and down for vertical.
        /// </summary>
        private void AddSwimlanes()
        {
            AddItem(Localize("SwimlaneHorizontal","Swimlane horizontal"),new Swimlane() { Size=new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12 });
            AddItem(Localize("SwimlaneVertical","Swimlane vertical"),new Swimlane() { Size=new Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 });
            AddItem(Localize("HeaderHorizontal","Header horizontal"),new SwimlaneHeader() { Size=new Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal });
            AddItem(Localize("HeaderVertical","Header vertical"),new SwimlaneHeader() { Size=new Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical });
            AddItem(Localize("SeparatorHorizontal","Separator horizontal"),new SwimlaneSeparator() { StartPoint=new Vector2D(0, 16), EndPoint=new Vector2D(32, 16) });
            AddItem(Localize("SeparatorVertical","Separator vertical"),new SwimlaneSeparator() { StartPoint=new Vector2D(16, 0), EndPoint=new Vector2D(16, 32) });
        }
        private void AddCallouts()
        {
            AddItem(Localize("RectangleCallout","Rectangle callout"),new RectangleCallout() { StyleName = headerStyle });
            // Only the cloud sample sets IsCallout here; the rectangle and ellipse samples keep
            // whatever their own types default to.
            AddItem(Localize("CloudCallout","Cloud callout"),new CloudCallout() {IsCallout=true, StyleName = headerStyle });
            AddItem(Localize("EllipseCallout","Ellipse callout"),new EllipseCallout() { StyleName = headerStyle });


            // The three bracket samples below share this 48x24 size and a bracket width of 10;
            // they differ only in BracketType and caption.
            var textBracketsize=new Vector2D(48,24);
            AddItem(Localize("SquareCalloutTextBracket", "Square callout text bracket"),new BracketText()
            {
                BracketType=BracketType.Square,
                IsCallout=true,Size=textBracketsize,
                AbsoluteBracketWidth=10
            });
            AddItem(Localize("RoundCalloutTextBracket", "Round callout text bracket"),new BracketText()
            {
                BracketType=BracketType.Round,
                IsCallout=true,Size=textBracketsize,
                AbsoluteBracketWidth=10
            });
            AddItem(Localize("FigureCalloutTextBracket", "Figure callout text bracket"),new BracketText()
            {
                BracketType=BracketType.Figured,
                IsCallout=true,Size=textBracketsize,
                AbsoluteBracketWidth=10
            });
        }
        /// <summary>
        /// This is the shared tail of every group method. It adds help controls first, then
        /// swimlanes, then callouts.
        /// </summary>
        protected void AddCommon(bool packageNeed=true)
        {
            AddHelpControls(packageNeed);
            AddSwimlanes();
            AddCallouts();
        }
        /// <summary>
        /// Adds seven relationship connections, all with the given route type: the use case group
        /// passes Points and the class group passes Rectangular. The Include and Exclude entries
        /// carry captions offset by -11 and +11 along X, so their texts sit on opposite sides of
        /// the default position.
        /// </summary>
        protected void AddAllConnections(Drawing.Connections.ConnectionRouteType routeType)
        {
            AddConnection(Localize("Association"),LineCap.Empty,LineCap.Empty,LinePattern.Solid,"",0,routeType);
            AddConnection(Localize("Include"),LineCap.Empty,LineCap.Arrow3,LinePattern.Dot,"Include",-11,routeType);
            AddConnection(Localize("Exclude"),LineCap.Arrow3,LineCap.Empty,LinePattern.Dot,"Extend",11,routeType);
            AddConnection(Localize("Dependency"),LineCap.Empty,LineCap.Arrow3,LinePattern.Dot,"",0,routeType);
            AddConnection(Localize("Generalization"),LineCap.WhiteArrow2,LineCap.Empty,LinePattern.Solid,"",0,routeType);
            AddConnection(Localize("Anchor"),LineCap.Empty,LineCap.Empty,LinePattern.Dot,"",0,routeType);
            // The constraint connection's text is a pair of braces, kept at the default offset.
            AddConnection(Localize("Constraint"),LineCap.Empty,LineCap.Empty,LinePattern.Dot,"{ }",0,routeType);
        }
        protected void AddGroupUseCase()
        {
            AddItem(Localize("UseCase","Use Case"),new UmlUseCase() { Size=sizeHor, StyleName = headerStyle});
            AddItem(Localize("Actor","Actor"),new UmlActor() { Size=sizeVert, StyleName = headerStyle});
            // The system boundary uses the taller 32x40 size and top vertical alignment, unlike
            // the other use-case shapes.
            AddItem(Localize("System","System"),new UmlSystem() { Size = sizeVert2, VerticalAlignment=VAlign.Top, StyleName = headerStyle });
            AddItem(Localize("Collaboration","Collaboration"),new UmlCollaboration() { Size=sizeHor, StyleName = headerStyle});
            // The connections are added after the shapes, and the common samples come last.
            AddAllConnections(ConnectionRouteType.Points);
            AddCommon();
        }

        protected void AddGroupActivity()
        {
           AddItem(Localize("Activity"),new UmlActivity() { Size=sizeHor, StyleName = headerStyle});
           AddItem(Localize("Decision"),new UmlDecision() { Size=sizeSquare, StyleName = headerStyle});
           // The start and final nodes are given no StyleName, unlike the shapes around them.
           AddItem(Localize("StartNode","Start node"),new UmlStartNode() { Size=sizeSquare});
           AddItem(Localize("FinalNode","Final node"),new UmlFinalNode() { Size=sizeSquare});
           // The petri bar comes as a flat 48x6 bar in its default direction and as a 6x42 bar
           // with Direction.Vertical.
           AddItem(Localize("PetriBarHorizontal","Petri bar horizontal"),new UmlPetriBar() { Size = new Vector2D(48, 6) });
           AddItem(Localize("PetriBarVertical","Petri bar vertical"),new UmlPetriBar() { Size = new Vector2D(6, 42), Direction = Direction.Vertical });
           AddItem(Localize("SignalSend","Signal send"),new UmlSignalSend() { Size=sizeHor, StyleName = headerStyle});
           AddItem(Localize("SignalReceipt","Signal receipt"),new UmlSignalReceipt() { Size=sizeHor, StyleName = headerStyle});
           AddCommon(false);
        }
        protected void AddGroupState()
        {
           AddItem(Localize("Activity"),new UmlActivity() { Size=sizeHor, StyleName = headerStyle});
           AddItem(Localize("DecisionMerge","Decision/merge"),new UmlDecision() { Size=sizeSquare, StyleName = headerStyle});
           AddItem(Localize("StartNode","Start node"),new UmlStartNode() { Size=sizeSquare});
           AddItem(Localize("FinalNode","Final node"),new UmlFinalNode() { Size=sizeSquare});
           AddItem(Localize("AbortedNode","Aborted node"),new UmlAbortedNode() { Size=sizeSquare, StyleName = headerStyle});
           AddItem(Localize("DeepHistory","Deep history"),new UmlHistory() { Size=sizeSquare,HistoryKind=UmlHistoryKind.Deep, StyleName = headerStyle });
           AddItem(Localize("ShallowHistory","Shallow history"),new UmlHistory() { Size=sizeSquare,HistoryKind=UmlHistoryKind.Shallow, StyleName = headerStyle });
           AddItem(Localize("JoinForkNodePetriBarHorizontal","Join/fork node (petri bar) horizontal"),new UmlPetriBar() { Size = new Vector2D(48, 6) });
           AddItem(Localize("JoinForkNodePetriBarVertical","Join/fork node (petri bar) vertical"),new UmlPetriBar() { Size = new Vector2D(6, 42), Direction = Direction.Vertical });
           AddItem(Localize("SignalSend","Signal send"),new UmlSignalSend() { Size=sizeHor, StyleName = headerStyle});
           AddItem(Localize("SignalReceipt","Signal receipt"),new UmlSignalReceipt() { Size=sizeHor, StyleName = headerStyle});
           // The same Transition caption is registered twice, once for each cap kind, so both
           // variants are added as separate samples.
           AddTransition(Localize("Transition"),UmlTransitionCapKind.StartCap,LinePattern.Solid);
           AddTransition(Localize("Transition"),UmlTransitionCapKind.EndCap,LinePattern.Solid);

           AddCommon(false);
        }
        protected void AddGroupCollaboration()
        {
            AddItem(Localize("Object"),new UmlObject() { Size=sizeSquare, StyleName=headerStyle});
            AddItem(Localize("MultiObject","Multi-object"),new UmlObject() { Size=sizeSquare, IsMultiObject = true, StyleName=headerStyle });
            // Association role appears twice: once as a straight Connection from AddConnection and
            // once as a vertical UmlAssociationRole from AddAssociationRole.
            AddConnection(Localize("AssociationRole","Association role"),LineCap.Empty,LineCap.Empty,LinePattern.Solid);
            AddAssociationRole(Localize("AssociationRole","Association role"),LineCap.Empty,LineCap.Empty,LinePattern.Solid);
            AddTransition(Localize("LinkToSelf","Link to self"),UmlTransitionCapKind.StartCap,LinePattern.Solid);
            AddTransition(Localize("LinkToSelf","Link to self"),UmlTransitionCapKind.EndCap,LinePattern.Solid);
            AddCommon(false);
        }
        protected void AddGroupDeployment()
        {
           AddItem(Localize("Node"),new UmlNode() { Size=sizeSquare, AbsoluteControlPoint=new Vector2D(10, -10), StyleName=headerStyle});
           AddItem(Localize("Component"),new UmlComponent() { Size=sizeSquare, StyleName=headerStyle});
           // This calls the class factory with the header and body styles and a last argument of
           // 1, the same call as the first factory-built sample in AddGroupClass.
           AddItem(Localize("Object"),UmlClass.BuildClass(sizeVert,headerStyle,this.bodyStyle,1));
           AddItem(Localize("Artifact"),new UmlArtifact() { Size=sizeHor, StyleName=headerStyle});
           AddCommon();
        }
        protected void AddGroupClass()
        {
           // One plain class rectangle is followed by three factory-built class samples whose only
           // difference is the last argument, 1 to 3.
           AddItem(Localize("Class"),new UmlClassRectangle() { Size=sizeHor, StyleName=headerStyle});
           AddItem(Localize("Class"),UmlClass.BuildClass(sizeVert,headerStyle,bodyStyle,1));
           AddItem(Localize("Class"),UmlClass.BuildClass(sizeVert,headerStyle,bodyStyle,2));
           AddItem(Localize("Class"),UmlClass.BuildClass(sizeVert,headerStyle,bodyStyle,3));
           AddAllConnections(ConnectionRouteType.Rectangular);
           AddCommon();
        }
        protected void AddGroupSequence()
        {
            // The object lifeline takes sizeHor at half its height, so (48,24) becomes (48,12).
            AddItem(Localize("ObjectLifeline","Object lifeline"),new UmlObjectLifeline() { Size=new Vector2D(sizeHor.X,sizeHor.Y/2), StyleName = headerStyle});
            // Center is half of sizeVert, which is (12,16). The lifeline on the next line runs
            // vertically at x = sizeVert.X, from (24,0) to (24,32).
            AddItem(Localize("Activation"),new UmlActivation() { Size=sizeVert,Center=sizeVert/2,StyleName=headerStyle});
            AddItem(Localize("Lifeline"),new UmlLifeline() {StartPoint=new Vector2D(sizeVert.X,0),EndPoint=sizeVert});
            // The message variants are: a plain message with Arrow3, a call with solid Arrow4, and
            // a return with dotted Arrow4. The call and the return each also get a pair of
            // vertical transition samples with the matching pattern.
            AddConnection(Localize("Message"),LineCap.Empty,LineCap.Arrow3,LinePattern.Solid);
            AddConnection(Localize("MessageCall"),LineCap.Empty,LineCap.Arrow4,LinePattern.Solid);
            AddTransition(Localize("MessageCall"),UmlTransitionCapKind.StartCap,LinePattern.Solid);
            AddTransition(Localize("MessageCall"),UmlTransitionCapKind.EndCap,LinePattern.Solid);
            AddConnection(Localize("MessageReturn"),LineCap.Empty,LineCap.Arrow4,LinePattern.Dot);
            AddTransition(Localize("MessageReturn"),UmlTransitionCapKind.StartCap,LinePattern.Dot);
            AddTransition(Localize("MessageReturn"),UmlTransitionCapKind.EndCap,LinePattern.Dot);
            AddCommon(false);
        }

        #region Variables
        /// <summary>
        /// In C#, instance field initializers run before any base constructor, so these defaults
        /// are already set whenever the base builder calls CreateElements.
        /// </summary>
        protected string headerStyle="Complex node header";
        protected string bodyStyle="Complex node body";
        /// <summary>
        /// Straight sample connections run 48 units horizontally at y=20. Curved ones, meaning
        /// transitions and association roles, run 32 units vertically at x=32.
        /// </summary>
        protected Vector2D connectionStart=new Vector2D(0,20);
        protected Vector2D connectionEnd=new Vector2D(48,20);
        protected Vector2D connectionCurveStart=new Vector2D(32,0);
        protected Vector2D connectionCurveEnd=new Vector2D(32,32);

        /// <summary>
        /// This is the base text offset, -10 in Y. AddConnection and AddTransition add one X unit
        /// per textDisplacementIndex.
        /// </summary>
        protected Vector2D connectionTextDisplacement=new Vector2D(0,-10);
        /// <summary>
        /// sizeHor (48x24) is for wide shapes and sizeVert (24x32) for tall ones and the class
        /// factories. sizeVert2 (32x40) is used only by the use-case system, and sizeSquare (32x32)
        /// by nodes, decisions, objects and history markers.
        /// </summary>
        protected Vector2D sizeHor=new Vector2D(48,24);
        protected Vector2D sizeVert=new Vector2D(24,32);
        protected Vector2D sizeVert2=new Vector2D(32,40);
        protected Vector2D sizeSquare=new Vector2D(32, 32);
        #endregion
    }

    /// <summary>
    /// Activity diagram category: the activity shapes plus the common samples without a package;
    /// its priority is 9000 + 10 = 9010.
    /// </summary>
    public class UmlActivityToolboxBuilder:UmlToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ActivityDiagram", "Activity diagram");
        }

        protected override string GetCategoryName()
        {
            return "ActivityDiagram";
        }

        public override int Priority
        {
            get
            {
                return base.Priority+10;
            }
        }

        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
            AddGroupActivity();
        }
        #endregion
    }
    /// <summary>
    /// Class diagram category: its connections are routed Rectangular rather than Points, and the
    /// package sample is included; its priority is 9020.
    /// </summary>
    public class UmlClassToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("ClassDiagram", "Class diagram");
        }

        protected override string GetCategoryName()
        {
            return "ClassDiagram";
        }

        public override int Priority
        {
            get
            {
                return base.Priority+20;
            }
        }
        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
           AddGroupClass(); 
        }
        #endregion
    }

    /// <summary>
    /// Collaboration diagram category: objects, association roles and self-link pairs, without a
    /// package; its priority is 9030.
    /// </summary>
    public class UmlCollaborationToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("CollaborationDiagram","Collaboration diagram");
        }

        protected override string GetCategoryName()
        {
            return "CollaborationDiagram";
        }

        public override int Priority
        {
            get
            {
                return base.Priority+30;
            }
        }
        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
            AddGroupCollaboration();
        }
        #endregion
    }

    /// <summary>
    /// Deployment category, priority 9040. The category name DeploymentDiagram and the caption key
    /// DeploymentComponentDiagram are independent literals.
    /// </summary>
    public class UmlDeploymentToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("DeploymentComponentDiagram","Deployment/component diagram");
        }

        protected override string GetCategoryName()
        {
            return "DeploymentDiagram";
        }

        public override int Priority
        {
            get
            {
                return base.Priority+40;
            }
        }
        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
           AddGroupDeployment();
        }
        #endregion
    }

    /// <summary>
    /// Sequence diagram category: lifelines, an activation and message samples, without a package;
    /// its priority is 9050.
    /// </summary>
    public class UmlSequenceToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("SequenceDiagram","Sequence diagram");
        }

        protected override string GetCategoryName()
        {
            return "SequenceDiagram";
        }

        public override int Priority
        {
            get
            {
                return base.Priority+50;
            }
        }
        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
            AddGroupSequence();
        }
        #endregion
    }

    /// <summary>
    /// State diagram category: states, history markers and transition pairs, without a package; its
    /// priority is 9060.
    /// </summary>
    public class UmlStateToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("StateDiagram","State diagram");
        }

        protected override string GetCategoryName()
        {
            return "StateDiagram";
        }
        public override int Priority
        {
            get
            {
                return base.Priority+60;
            }
        }
        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
            AddGroupState();
        }
        #endregion
    }

    /// <summary>
    /// Use case diagram category, the highest UML priority at 9070; it includes the package sample
    /// and connections routed by Points.
    /// </summary>
    public class UmlUseCaseToolboxBuilder:UmlToolboxBuilderBase
    {
         
        protected override string GetCategoryCaption()
        {
            return Localize("UseCaseDiagram","Use case diagram");
        }

        protected override string GetCategoryName()
        {
            return "UseCaseDiagram";
        }
        public override int Priority
        {
            get
            {
                return base.Priority+70;
            }
        }

        #region ToolboxBuilderBase overriden
        protected override void CreateElements()
        {
            AddGroupUseCase();
        }
        #endregion
    }
}
