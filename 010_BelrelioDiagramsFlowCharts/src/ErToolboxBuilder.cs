/*
 * Fills the ER diagram category of the toolbox with entity, relation and attribute shapes, each in
 * a normal and a weak form, followed by six connection templates. CreateElements runs
 * AddObjectGroup and then AddConnectionGroup. AddConnectionGroup sends every connector through
 * AddConnection, which gives each one the shared start and end points, orthogonal routing and the
 * Connection style. The name, caption, priority, section and default-style overrides return fixed
 * strings and a priority of 5002.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
  public  class ErToolboxBuilder : ToolboxBuilderBase
  {
        protected   override string GetGroupCaption()
        {
            return LocalizeGroup(GetGroupName(),"Business Diagrams");
        }

        /// <summary>
        /// Returns the same group name as FaultTreeToolboxBuilder, and GetGroupCaption passes it
        /// with the same Business Diagrams fallback.
        /// </summary>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        protected   override string GetCategoryCaption()
        {
            return Localize("ErDiagram", "ER diagram");
        }

        protected override string GetCategoryName()
        {
            return "Er";
        }

        public override int Priority
        { get { return 5002; } }
        
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Er";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Every connection template spans from (0,0) to (48,0), a horizontal segment 48 units
        /// long. AddConnection reads these fields, so changing them before CreateElements runs
        /// moves all six connectors.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);

        protected  void AddConnection(string name,LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            var key = name;
            // The key is the localized caption passed in. The style is fixed to Connection rather
            // than the Node default that this builder returns.
            var value = new Connection
            {
                StartCap = startCap,
                EndCap = endCap,
                StrokePattern = linePattern,
                StartPoint = connectionStart,
                EndPoint = connectionEnd,
                RouteType = ConnectionRouteType.OrthogonalWithMiddlePoint,
                StyleName = "Connection"
            };
            AddItem(key, value);
        }

        /// <summary>
        /// Each shape kind is added twice, plain and with IsWeak set, so the weak variant always
        /// follows its plain one.
        /// </summary>
        protected  void AddObjectGroup()
        {
            AddItem(Localize("Entity"),new ErEntity());
            AddItem(Localize("WeakEntity", "Weak entity"), new ErEntity
            {
                 IsWeak=true
            });

            AddItem(Localize("Relation"), new ErRelation());
            AddItem(Localize("WeakRelation", "Weak relation"), new ErRelation
            {
                 IsWeak=true
            });

            AddItem(Localize("Attribute"), new ErAttribute());
            AddItem(Localize("WeakAttribute", "Weak attribute"), new ErAttribute
            {
                IsWeak = true
            });
        }

        protected  void AddConnectionGroup()
        {
            // The cap pairs set the cardinality: Empty at both ends for one-to-one, a Forked end
            // cap for one-to-many, and Forked at both ends for many-to-many. The first three lines
            // are solid, and the second three repeat them dotted.
            AddConnection(Localize("OneToOneConnection1", "One-to-one connection 1"),LineCap.Empty,LineCap.Empty,LinePattern.Solid);
            AddConnection(Localize("OneToManyConnection1", "One-to-many connection 1"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
            AddConnection(Localize("ManyToManyConnection1", "Many-to-many connection 1"), LineCap.Forked, LineCap.Forked, LinePattern.Solid);

            AddConnection(Localize("OneToOneConnection2", "One-to-one connection 2"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("OneToManyConnection2", "One-to-many connection 2"), LineCap.Empty, LineCap.Forked, LinePattern.Dot);
            AddConnection(Localize("ManyToManyConnection2", "Many-to-many connection 2"), LineCap.Forked, LineCap.Forked, LinePattern.Dot);
        }

        protected   override void CreateElements()
        {
           
            AddObjectGroup();
            AddConnectionGroup();
        }
    }
}
