using System;
using Belrelio.Diagrams;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// This class is responsible for creating UML elements of the toolbox.
    /// </summary>
    public abstract class UmlToolboxBuilderBase : Belrelio.Drawing.ToolboxBuilderBase
    {
        #region names

        /// <summary>
        /// Creates a main toolbox category name.
        /// </summary>
        protected override string GetGroupCaption()
        {
            // The group caption and the category caption both localize "Uml" with fallback "UML".
            // Each derived builder overrides only the category.
            return Localize("Uml", TextUml);
        }

        /// <summary>
        /// Creates a main toolbox category internal name.
        /// </summary>
        protected override string GetGroupName()
        {
            // Internal names are plain identifiers and are not localized, so they should stay
            // stable while captions change.
            return "Uml";
        }

        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("Uml", TextUml);
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "Uml";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return 1000*9; } }

        /// <summary>
        /// Returns the section name (for localization purposes).
        /// </summary>
        protected override string GetLocalizeSectionName()
        {
            return SectionUml;
        }
        #endregion

        #region constants
        /// <summary>
        /// Returned by GetLocalizeSectionName as the section used for the captions.
        /// </summary>
        private const string SectionUml = "Belrelio.Diagrams.FlowCharts.Uml";
        private const string TextUml = "UML";
        private const string TextSystem = "System";
        private const string TextUseCase = "Use Case";
        private const string TextActor = "Actor";
        private const string TextCollaboration = "Collaboration";
        private const string TextAssociation = "Association";
        private const string TextInclude = "Include";
        private const string TextExclude = "Exclude";
        private const string TextDependency = "Dependency";
        private const string TextGeneralization = "Generalization";
        private const string TextAnchor = "Anchor";
        private const string TextConstraint = "Constraint";
        private const string TextActivity = "Activity";
        private const string TextDecision = "Decision";
        private const string TextStartNode = "Start node";
        private const string TextFinalNode = "Final node";
        private const string TextPetriBarHorizontal = "Petri bar horizontal";
        private const string TextPetriBarVertical = "Petri bar vertical";
        private const string TextSignalSend = "Signal send";
        private const string TextSignalReceipt = "Signal receipt";
        private const string TextDecisionMerge = "Decision/merge";
        private const string TextAbortedNode = "Aborted node";
        private const string TextDeepHistory = "Deep history";
        private const string TextShallowHistory = "Shallow history";
        private const string TextJoinForkNodePetriBarHorizontal = "Join/fork node (petri bar) horizontal";
        private const string TextJoinForkNodePetriBarVertical = "Join/fork node (petri bar) vertical";
        private const string TextTransition = "Transition";
        private const string TextObject = "Object";
        private const string TextMultiobject = "Multi-object";
        private const string TextAssociationRole = "Association role";
        private const string TextLinkToSelf = "Link to self";
        private const string TextNode = "Node";
        private const string TextComponent = "Component";
        private const string TextObject2 = "Object";
        private const string TextArtifact = "Artifact";
        private const string TextClass = "Class";
        private const string TextObjectLifeline = "Object lifeline";
        private const string TextActivation = "Activation";
        private const string TextLifeline = "Lifeline";
        private const string TextMessage = "Message";
        private const string TextMessageCall = "MessageCall";
        private const string TextMessageReturn = "MessageReturn";
        private const string TextRectangleCallout = "Rectangle callout";
        private const string TextCloudCallout = "Cloud callout";
        private const string TextEllipseCallout = "Ellipse callout";
        private const string TextSquareCalloutTextBracket = "Square callout text bracket";
        private const string TextRoundCalloutTextBracket = "Round callout text bracket";
        private const string TextFigureCalloutTextBracket = "Figure callout text bracket";
        private const string TextSwimlaneHorizontal = "Swimlane horizontal";
        private const string TextSwimlaneVertical = "Swimlane vertical";
        private const string TextHeaderHorizontal = "Header horizontal";
        private const string TextHeaderVertical = "Header vertical";
        private const string TextSeparatorHorizontal = "Separator horizontal";
        private const string TextSeparatorVertical = "Separator vertical";
        private const string TextPackage = "Package";
        private const string TextNote = "Note";

        /// <summary>
        /// Style for headers of complicated UML classes.
        /// </summary>
        protected string headerStyle = "Complex node header";
        /// <summary>
        /// Style for bodies of complicated UML classes.
        /// </summary>
        protected string bodyStyle = "Complex node body";
        /// <summary>
        /// Start point of the symbol (line) of connections.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 20);
        /// <summary>
        /// End point of the symbol (line) of connections.
        /// </summary>
        protected Vector2D connectionEnd = new Vector2D(48, 20);
        /// <summary>
        /// Start point of the symbol (curved) of connections.
        /// </summary>
        protected Vector2D connectionCurveStart = new Vector2D(32, 0);
        /// <summary>
        /// End point of the symbol (curved) of connections.
        /// </summary>
        protected Vector2D connectionCurveEnd = new Vector2D(32, 32);
        /// <summary>
        /// Offset of connection text.
        /// </summary>
        protected Vector2D connectionTextDisplacement = new Vector2D(0, -10);
        /// <summary>
        /// Size of horizontal symbol.
        /// </summary>
        protected Vector2D sizeHor = new Vector2D(48, 24);
        /// <summary>
        /// Size of vertical symbol.
        /// </summary>
        protected Vector2D sizeVert = new Vector2D(24, 32);
        /// <summary>
        /// Size of symbol with vertical text.
        /// </summary>
        protected Vector2D sizeVert2 = new Vector2D(32, 40);
        /// <summary>
        /// Size of square symbol.
        /// </summary>
        protected Vector2D sizeSquare = new Vector2D(32, 32);
        #endregion

        #region interface

        /// <summary>
        /// Adds a connection to the toolbox.
        /// </summary>
        /// <param name="name">Internal toolbox element name.</param>
        /// <param name="startCap">The type of the starting point of the connection.</param>
        /// <param name="endCap">The type of the end point of the connection.</param>
        /// <param name="linePattern">The type of line pattern .</param>
        /// <param name="text">The text of connection.</param>
        /// <param name="textDisplacementIndex">The parameter responsible for the offset of the connection text.</param>
        /// <param name="routeType">Route type of the connection (absolute, manual).</param>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern, string text = "", int textDisplacementIndex = 0, ConnectionRouteType routeType = ConnectionRouteType.Absolute)
        {
            // The text offset is the shared connectionTextDisplacement (0, -10) moved sideways by
            // textDisplacementIndex units. An index of -11 gives (-11, -10), 11 gives (11, -10),
            // and the default 0 leaves (0, -10). Both line endpoints come from connectionStart and
            // connectionEnd at the moment of the call, so changing those fields afterwards does
            // not affect items already added.
            AddItem(name, new Diagrams.Connection
                {
                    StartCap = startCap,
                    EndCap = endCap,
                    StrokePattern = linePattern,
                    StartPoint = connectionStart,
                    EndPoint = connectionEnd,
                    RouteType = routeType,
                    StyleName = "Connection",
                    Text = text,
                    TextDisplacement = connectionTextDisplacement + new Vector2D(1, 0)*textDisplacementIndex
                });
        }

        /// <summary>
        /// Adds a transition to the toolbox.
        /// </summary>
        /// <param name="name">Internal toolbox element name.</param>
        /// <param name="linePattern">The type of line pattern .</param>
        /// <param name="kind">The type of transition.</param>
        /// <param name="text">The text of connection.</param>
        /// <param name="textDisplacementIndex">The parameter responsible for the offset of the connection text.</param>
        protected void AddTransition(string name, UmlTransitionCapKind kind, LinePattern linePattern, string text = "", int textDisplacementIndex = 0)
        {
            // Both caps are fixed to Arrow4 whatever the caller wants, and the look of the
            // transition is chosen through ConnectionCapKind instead. The item spans
            // connectionCurveStart (32, 0) to connectionCurveEnd (32, 32), a vertical 32-unit
            // span. The text offset uses the same index rule as AddConnection.
            AddItem(name, new UmlTransition
                {
                    StartCap = LineCap.Arrow4,
                    EndCap = LineCap.Arrow4,
                    StrokePattern = linePattern,
                    StartPoint = connectionCurveStart,
                    EndPoint = connectionCurveEnd, 
                    StyleName = "Connection",
                    ConnectionCapKind = kind,
                    Text = text,
                    TextDisplacement = connectionTextDisplacement + new Vector2D(1, 0)*textDisplacementIndex
                });
        }

        /// <summary>
        /// Adds an association role to the toolbox.
        /// </summary>
        /// <param name="name">Internal toolbox element name.</param>
        /// <param name="startCap">The type of the starting point of the connection.</param>
        /// <param name="endCap">The type of the end point of the connection.</param>
        /// <param name="linePattern">The type of line pattern .</param>
        protected void AddAssociationRole(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            // An association role always has empty text and the unshifted offset (0, -10). It uses
            // the same curved endpoints as transitions, not the straight connection endpoints.
            AddItem(name, new UmlAssociationRole()
                {
                    StartCap = startCap,
                    EndCap = endCap,
                    StrokePattern = linePattern,
                    StartPoint = connectionCurveStart,
                    EndPoint = connectionCurveEnd, 
                    StyleName = "Connection",
                    Text = "",
                    TextDisplacement = connectionTextDisplacement
                });
        }

        #endregion

        #region internal tools

        /// <summary>
        /// The name of the default style that will be assigned to the control (if its style is not specified explicitly).
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            // This literal matches the initial value of headerStyle but is not read from it.
            // Reassigning headerStyle does not change the default style.
            return "Complex node header";
        }

        /// <summary>
        /// The package is optional and is added first. The note and the constraint are always
        /// added, in that order, all with sizeHor and headerStyle.
        /// </summary>
        private void AddHelpControls(bool packageNeed = true)
        {
            if (packageNeed)
                AddItem(Localize(TextPackage), new UmlPackage()
                    {
                        Size = sizeHor,
                        StyleName = headerStyle
                    });

            AddItem(Localize(TextNote), new UmlNote()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });

            AddItem(Localize(TextConstraint), UmlConstraint.BuildConstraint(sizeHor, headerStyle));
        }

        /// <summary>
        /// Each horizontal and vertical pair is mirrored: the swimlanes are 32 by 24 and 24 by 32
        /// with header size 12, and the headers are 12 by 32 and 32 by 12. The swimlane items set
        /// no StyleName.
        /// </summary>
        private void AddSwimlanes()
        {
            AddItem(Localize("SwimlaneHorizontal", TextSwimlaneHorizontal), new Swimlane()
                {
                    Size = new Vector2D(32, 24),
                    Orientation = SwimlaneOrientation.Horizontal,
                    HeaderSize = 12
                });
            AddItem(Localize("SwimlaneVertical", TextSwimlaneVertical), new Swimlane()
                {
                    Size = new Vector2D(24, 32),
                    Orientation = SwimlaneOrientation.Vertical,
                    HeaderSize = 12
                });
            AddItem(Localize("HeaderHorizontal", TextHeaderHorizontal), new SwimlaneHeader()
                {
                    Size = new Vector2D(12, 32),
                    Orientation = SwimlaneOrientation.Horizontal
                });
            AddItem(Localize("HeaderVertical", TextHeaderVertical), new SwimlaneHeader()
                {
                    Size = new Vector2D(32, 12),
                    Orientation = SwimlaneOrientation.Vertical
                });
            // The separators run across the middle of a 32-unit square, at y = 16 horizontally and
            // at x = 16 vertically.
            AddItem(Localize("SeparatorHorizontal", TextSeparatorHorizontal), new SwimlaneSeparator()
                {
                    StartPoint = new Vector2D(0, 16),
                    EndPoint = new Vector2D(32, 16)
                });
            AddItem(Localize("SeparatorVertical", TextSeparatorVertical), new SwimlaneSeparator()
                {
                    StartPoint = new Vector2D(16, 0),
                    EndPoint = new Vector2D(16, 32)
                });
        }

        private void AddCallouts()
        {
            AddItem(Localize("RectangleCallout", TextRectangleCallout),
                    new RectangleCallout()
                        {
                            StyleName = headerStyle
                        });
            // Only the cloud callout sets IsCallout among the shape callouts. The rectangle and
            // ellipse callouts set only the style.
            AddItem(Localize("CloudCallout", TextCloudCallout), new CloudCallout()
                {
                    IsCallout = true,
                    StyleName = headerStyle
                });
            AddItem(Localize("EllipseCallout", TextEllipseCallout), new EllipseCallout()
                {
                    StyleName = headerStyle
                });

            // This local size holds the same value as sizeHor but is separate from it. Changing
            // sizeHor does not resize the bracket callouts.
            var size = new Vector2D(48, 24);

            // The three bracket entries share the size, the callout flag and the 10-unit bracket
            // width. They differ only in BracketType.
            AddItem(Localize("SquareCalloutTextBracket", TextSquareCalloutTextBracket), new BracketText()
                {
                    BracketType = BracketType.Point,
                    IsCallout = true,
                    Size = size,
                    AbsoluteBracketWidth = 10
                });

            AddItem(Localize("RoundCalloutTextBracket", TextRoundCalloutTextBracket), new BracketText()
                {
                    BracketType = BracketType.Circle,
                    IsCallout = true,
                    Size = size,
                    AbsoluteBracketWidth = 10
                });

            AddItem(Localize("FigureCalloutTextBracket", TextFigureCalloutTextBracket), new BracketText()
                {
                    BracketType = BracketType.Round,
                    IsCallout = true,
                    Size = size,
                    AbsoluteBracketWidth = 10
                });
        }

        /// <summary>
        /// Adds common elements.
        /// </summary>
        protected void AddCommon(bool packageNeed = true)
        {
            // The order of the calls sets the order of the shared items: help controls, then
            // swimlanes, then callouts.
            AddHelpControls(packageNeed);
            AddSwimlanes();
            AddCallouts();
        }

        protected void AddAllConnections(ConnectionRouteType routeType)
        {
            AddConnection(Localize(TextAssociation), LineCap.Empty, LineCap.Empty, LinePattern.Solid, "", 0, routeType);
            // The -11 index shifts this label to (-11, -10), while the next entry uses 11 to shift
            // its label to (11, -10). Only these two connections carry a nonzero index. The label
            // text passed here is the raw constant, not a localized caption.
            AddConnection(Localize(TextInclude), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot, TextInclude, -11, routeType);
            // The caption is localized from TextExclude, but the label drawn on the line is the
            // literal passed here. The start cap is the arrow and the end cap is empty, which is
            // the reverse of the entry above.
            AddConnection(Localize(TextExclude), LineCap.Arrow3, LineCap.Empty, LinePattern.Dot, "Extend", 11, routeType);
            AddConnection(Localize(TextDependency), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot, "", 0, routeType);
            AddConnection(Localize(TextGeneralization), LineCap.WhiteArrow2, LineCap.Empty, LinePattern.Solid, "", 0, routeType);
            AddConnection(Localize(TextAnchor), LineCap.Empty, LineCap.Empty, LinePattern.Dot, "", 0, routeType);
            AddConnection(Localize(TextConstraint), LineCap.Empty, LineCap.Empty, LinePattern.Dot, "{ }", 0, routeType);
        }

        /// <summary>
        /// Adds toolbox elements for Use Case diagram.
        /// </summary>
        protected void AddGroupUseCase()
        {
            AddItem(Localize("UseCase", TextUseCase), new UmlUseCase()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });
            // Here the key and the fallback text are the same constant. Other entries pass a
            // separate key in camel form, or call Localize with the text alone.
            AddItem(Localize(TextActor, TextActor), new UmlActor()
                {
                    Size = sizeVert,
                    StyleName = headerStyle
                });
            // The system shape uses sizeVert2 (32 by 40) and is the only shape here to set
            // VerticalAlignment.
            AddItem(Localize(TextSystem, TextSystem), new UmlSystem()
                {
                    Size = sizeVert2,
                    VerticalAlignment = Belrelio.Drawing.VAlign.Center,
                    StyleName = headerStyle
                });
            AddItem(Localize(TextCollaboration, TextCollaboration), new UmlCollaboration()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });

            // Use case connections are added with Absolute routing, while the class diagram adds
            // the same set with Manual routing. Any change to AddAllConnections reaches both
            // palettes.
            AddAllConnections(ConnectionRouteType.Absolute);
            AddCommon();
        }

        /// <summary>
        /// Adds toolbox elements for activity chart.
        /// </summary>
        protected void AddGroupActivity()
        {
            // The one-argument Localize form is used when the caption constant needs no separate
            // key. The same constant then drives the text of every entry that shares it.
            AddItem(Localize(TextActivity), new UmlActivity()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });
            AddItem(Localize(TextDecision), new UmlDecision()
                {
                    Size = sizeSquare,
                    StyleName = headerStyle
                });
            AddItem(Localize("StartNode", TextStartNode), new UmlStartNode()
                {
                    Size = sizeSquare
                });
            AddItem(Localize("FinalNode", TextFinalNode), new UmlFinalNode()
                {
                    Size = sizeSquare
                });
            // The horizontal bar is 48 by 6 and the vertical bar is 6 by 42 with Direction.Down.
            // The state palette repeats both sizes under the join/fork captions, so the two groups
            // must be kept in step by hand.
            AddItem(Localize("PetriBarHorizontal", TextPetriBarHorizontal), new UmlPetriBar()
                {
                    Size = new Vector2D(48, 6)
                });
            AddItem(Localize("PetriBarVertical", TextPetriBarVertical), new UmlPetriBar()
                {
                    Size = new Vector2D(6, 42),
                    Direction = Direction.Down
                });
            AddItem(Localize("SignalSend", TextSignalSend), new UmlSignalSend()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });
            AddItem(Localize("SignalReceipt", TextSignalReceipt), new UmlSignalReceipt()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });

            // Activity, state, collaboration and sequence palettes omit the package. Use case,
            // deployment and class palettes include it.
            AddCommon(false);
        }

        /// <summary>
        /// Adds toolbox elements for state chart.
        /// </summary>
        protected void AddGroupState()
        {
            AddItem(Localize(TextActivity), new UmlActivity()
            {
                Size = sizeHor,
                StyleName = headerStyle
            });
            // The state palette reuses UmlDecision under the decision/merge caption, with the same
            // square size and style as the activity decision.
            AddItem(Localize("DecisionMerge", TextDecisionMerge), new UmlDecision()
            {
                Size = sizeSquare,
                StyleName = headerStyle
            });
            AddItem(Localize("StartNode", TextStartNode), new UmlStartNode()
            {
                Size = sizeSquare
            });
            AddItem(Localize("FinalNode", TextFinalNode), new UmlFinalNode()
            {
                Size = sizeSquare
            });
            AddItem(Localize("AbortedNode", TextAbortedNode), new UmlAbortedNode()
            {
                Size = sizeSquare,
                StyleName = headerStyle
            });
            // The deep and shallow history entries differ only in HistoryKind.
            AddItem(Localize("DeepHistory", TextDeepHistory), new UmlHistory()
            {
                Size = sizeSquare,
                HistoryKind = UmlHistoryKind.Deep,
                StyleName = headerStyle
            });
            AddItem(Localize("ShallowHistory", TextShallowHistory), new UmlHistory()
            {
                Size = sizeSquare,
                HistoryKind = UmlHistoryKind.Shallow,
                StyleName = headerStyle
            });
            AddItem(Localize("JoinForkNodePetriBarHorizontal", TextJoinForkNodePetriBarHorizontal), new UmlPetriBar()
            {
                Size = new Vector2D(48, 6)
            });
            AddItem(Localize("JoinForkNodePetriBarVertical", TextJoinForkNodePetriBarVertical), new UmlPetriBar()
            {
                Size = new Vector2D(6, 42),
                Direction = Direction.Down
            });
            AddItem(Localize("SignalSend", TextSignalSend), new UmlSignalSend()
            {
                Size = sizeHor,
                StyleName = headerStyle
            });
            AddItem(Localize("SignalReceipt", TextSignalReceipt), new UmlSignalReceipt()
            {
                Size = sizeHor,
                StyleName = headerStyle
            });

            // Each transition caption appears twice, once per UmlTransitionCapKind. The two
            // entries share the same localized name, so that name cannot be relied on to tell them
            // apart.
            AddTransition(Localize(TextTransition), UmlTransitionCapKind.SharedHistory, LinePattern.Solid, "", 0);
            AddTransition(Localize(TextTransition), UmlTransitionCapKind.Stub, LinePattern.Solid, "", 0);
            
            AddCommon(false);
        }

        /// <summary>
        /// Adds toolbox elements for collaboration charts.
        /// </summary>
        protected void AddGroupCollaboration()
        {
            AddItem(Localize(TextObject), new UmlObject()
                {
                    Size = sizeSquare,
                    StyleName = headerStyle
                });
            // The multi-object is a UmlObject with IsMultiObject set. Otherwise it matches the
            // plain object.
            AddItem(Localize("MultiObject", TextMultiobject), new UmlObject()
                {
                    Size = sizeSquare,
                    IsMultiObject = true,
                    StyleName = headerStyle
                });

            // The same "AssociationRole" caption is used for a plain Connection on the straight
            // endpoints and, on the next line, for a UmlAssociationRole on the curved endpoints.
            // That gives two entries with identical names.
            AddConnection(Localize("AssociationRole", TextAssociationRole), LineCap.Empty, LineCap.Empty, LinePattern.Solid, "");
            AddAssociationRole(Localize("AssociationRole", TextAssociationRole), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddTransition(Localize("LinkToSelf", TextLinkToSelf), UmlTransitionCapKind.SharedHistory, LinePattern.Solid, "", 0);
            AddTransition(Localize("LinkToSelf", TextLinkToSelf), UmlTransitionCapKind.Stub, LinePattern.Solid, "", 0);

            AddCommon(false);
        }

        /// <summary>
        /// Adds toolbox elements for deployment chart.
        /// </summary>
        protected void AddGroupDeployment()
        {
            // The node alone sets an absolute control point, (10, -10), on top of the square size.
            AddItem(Localize(TextNode), new UmlNode()
                {
                    Size = sizeSquare,
                    AbsoluteControlPoint = new Vector2D(10, -10),
                    StyleName = headerStyle
                });

            AddItem(Localize(TextComponent), new UmlComponent()
                {
                    Size = sizeSquare,
                    StyleName = headerStyle
                });

            // This uses TextObject2 rather than TextObject, although both constants hold the same
            // text. Editing one caption constant therefore does not change the other.
            AddItem(Localize(TextObject2), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 1));
   
            AddItem(Localize(TextArtifact), new UmlArtifact()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });

            AddCommon(true);
        }  
        
        /// <summary>
        /// Adds toolbox elements for class diagram.
        /// </summary>
        protected void AddGroupClass()
        {
            AddItem(Localize(TextClass), new UmlClassRectangle()
                {
                    Size = sizeHor,
                    StyleName = headerStyle
                });

            // These three class entries differ only in the last argument to BuildClass. The
            // deployment palette reuses the first form under the Object caption.
            AddItem(Localize(TextClass), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 1));
            AddItem(Localize(TextClass), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 2));
            AddItem(Localize(TextClass), UmlClass.BuildClass(sizeVert, headerStyle, bodyStyle, 3));
            
            // The class diagram is the only caller of AddAllConnections that passes Manual
            // routing.
            AddAllConnections(ConnectionRouteType.Manual);
            AddCommon(true);
        }

        /// <summary>
        /// Adds toolbox elements for sequence diagram.
        /// </summary>
        protected void AddGroupSequence()
        {
            AddItem(Localize("ObjectLifeline", TextObjectLifeline), new UmlObjectLifeline()
                {
                    Size = new Vector2D(sizeHor.X, sizeHor.Y/2),
                    StyleName = headerStyle
                });

            // The center is half the size, (12, 16) for the default sizeVert of (24, 32). It is
            // derived from the field, so it stays in the middle if sizeVert is changed.
            AddItem(Localize(TextActivation), new UmlActivation()
                {
                    Size = sizeVert,
                    Center = sizeVert/2,
                    StyleName = headerStyle
                });

            // The line runs from (24, 0) to (24, 32) with the defaults, which is a vertical line
            // at x equal to sizeVert.X. Both ends follow sizeVert.
            AddItem(Localize(TextLifeline), new UmlLifeline()
            {
                StartPoint = new Vector2D(sizeVert.X, 0),
                EndPoint = sizeVert
            });

            AddConnection(Localize(TextMessage), LineCap.Empty, LineCap.Arrow3, LinePattern.Solid, "", 0, ConnectionRouteType.Absolute);
            AddConnection(Localize(TextMessageCall), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid, "", 0, ConnectionRouteType.Absolute);
            // Message call and message return each appear as a straight connection plus a
            // SharedHistory transition and a Stub transition, all under one caption. The return
            // entries differ from the call entries only by the Dot pattern.
            AddTransition(Localize(TextMessageCall), UmlTransitionCapKind.SharedHistory, LinePattern.Solid, "", 0);
            AddTransition(Localize(TextMessageCall), UmlTransitionCapKind.Stub, LinePattern.Solid, "", 0);
            AddConnection(Localize(TextMessageReturn), LineCap.Empty, LineCap.Arrow4, LinePattern.Dot, "", 0, ConnectionRouteType.Absolute);
            AddTransition(Localize(TextMessageReturn), UmlTransitionCapKind.SharedHistory, LinePattern.Dot, "", 0);
            AddTransition(Localize(TextMessageReturn), UmlTransitionCapKind.Stub, LinePattern.Dot, "", 0);
            AddCommon(false);
        }
        #endregion
    }

    /// <summary>
    /// Creator toolboxes on the activity diagram.
    /// </summary>
    public class UmlActivityToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("ActivityDiagram", "Activity diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "ActivityDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 10; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupActivity();
        }
    }

    /// <summary>
    /// Creator toolboxes on the class diagram.
    /// </summary>
    public class UmlClassToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("ClassDiagram", "Class diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "ClassDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 20; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupClass();
        }
    }

    /// <summary>
    /// Creator toolboxes on the collaboration diagram.
    /// </summary>
    public class UmlCollaborationToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("CollaborationDiagram", "Collaboration diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "CollaborationDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 30; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupCollaboration();
        }
    }

    /// <summary>
    /// Creator toolboxes on the deployment diagram.
    /// </summary>
    public class UmlDeploymentToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("DeploymentComponentDiagram", "Deployment/component diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            // The internal name is "DeploymentDiagram" while the localization key above is
            // "DeploymentComponentDiagram". Renaming one does not rename the other.
            return "DeploymentDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 40; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupDeployment();
        }
    }

    /// <summary>
    /// Creator toolboxes on the sequence diagram.
    /// </summary>
    public class UmlSequenceToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("SequenceDiagram", "Sequence diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "SequenceDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 50; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupSequence();
        }
    }

    /// <summary>
    /// Creator toolboxes on the state diagram.
    /// </summary>
    public class UmlStateToolboxBuilder : UmlToolboxBuilderBase
    {
        /// <summary>
        /// Creates a category name in the main category.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("StateDiagram", "State diagram");
        }

        /// <summary>
        /// Creates an internal category name in the main category.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "StateDiagram";
        }

        /// <summary>
        /// Priority (for sorting).
        /// </summary>
        public override int Priority { get { return base.Priority + 60; } }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            AddGroupState();
        }
    }
}
