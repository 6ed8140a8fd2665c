/*
 * Builds the ER diagram toolbox category inside the flow-charts group. CreateElements first adds
 * the entity, relation and attribute shapes, each in a plain and a weak variant. It then adds six
 * polyline connections that differ only in end caps and line pattern. Every connection takes its
 * endpoints from the two protected fields, so each one spans the same horizontal 48-unit segment
 * unless those fields change before CreateElements runs.
 */
using System;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Creates Er diagram toolbox.
    /// </summary>
    public class ErToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return Localize("FlowCharts", "Flow charts");
        }

        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        protected override string GetCategoryCaption()
        {
            return Localize("ErDiagram", "ER diagram");
        }

        protected override string GetCategoryName()
        {
            return "Er";
        }

        public override int Priority
        {
            get
            {
                // The priority is a fixed absolute value rather than an offset from the inherited
                // one. The fault tree builder uses 5004, two above this.
                return 5002;
            }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Er";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Builds one connection prototype and registers it under the given display name. The caps
        /// and pattern give each item its distinct look, while the polyline route and the
        /// "Connection" style name are shared by every item. The endpoints are read from the fields
        /// at call time.
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            var p = name;
            var c = new Connection();
            c.StartCap = startCap;
            c.EndCap = endCap;
            c.StrokePattern = linePattern;
            c.StartPoint = connectionStart;
            c.EndPoint = connectionEnd;
            c.RouteType = ConnectionRouteType.Polyline;
            c.StyleName = "Connection";
            AddItem(p, c);
        }

        /// <summary>
        /// Adds three element kinds, each first as a default instance and then as a copy with
        /// IsWeak set, giving six items in that order. The plain entity, relation and attribute
        /// pass only a key to Localize, without an English fallback.
        /// </summary>
        protected void AddObjectGroup()
        {
            AddItem(Localize("Entity"), new ErEntity());

            var weakEntity = new ErEntity();
            weakEntity.IsWeak = true;
            AddItem(Localize("WeakEntity", "Weak entity"), weakEntity);

            AddItem(Localize("Relation"), new ErRelation());

            var weakRelationship = new ErRelation();
            weakRelationship.IsWeak = true;
            AddItem(Localize("WeakRelation", "Weak relation"), weakRelationship);

            AddItem(Localize("Attribute"), new ErAttribute());

            var weakAttribute = new ErAttribute();
            weakAttribute.IsWeak = true;
            AddItem(Localize("WeakAttribute", "Weak attribute"), weakAttribute);
        }
        
        /// <summary>
        /// Caps are Empty at a "one" end and Forked at a "many" end, so Empty then Forked gives
        /// one-to-many. The last three calls repeat the first three with a dotted line instead of a
        /// solid one.
        /// </summary>
        protected void AddConnectionGroup()
        {
            AddConnection(Localize("OneToOneConnection1", "One-to-one connection 1"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddConnection(Localize("OneToManyConnection1", "One-to-many connection 1"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
            AddConnection(Localize("ManyToManyConnection1", "Many-to-many connection 1"), LineCap.Forked, LineCap.Forked, LinePattern.Solid);
            AddConnection(Localize("OneToOneConnection2", "One-to-one connection 2"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("OneToManyConnection2", "One-to-many connection 2"), LineCap.Empty, LineCap.Forked, LinePattern.Dot);
            AddConnection(Localize("ManyToManyConnection2", "Many-to-many connection 2"), LineCap.Forked, LineCap.Forked, LinePattern.Dot);
        }

        /// <summary>
        /// Object shapes are handed to AddItem before connections.
        /// </summary>
        protected override void CreateElements()
        {
            AddObjectGroup();
            AddConnectionGroup();
        }

        /// <summary>
        /// The start is at the origin and the end is 48 units along X, so each connection prototype
        /// is a horizontal segment of length 48.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);
    }
}
