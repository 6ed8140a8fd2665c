using Belrelio.Diagrams.ER;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of ER gallery.
    /// </summary>
    public class ErToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // ER items join the same "BusinessDiagrams" group as EPC and fault tree.
            return LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("ErDiagram", "ER diagram");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "Er";
        }

        /// <inheritdoc/>
        public override int Priority => 5002;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Er";
        }

        /// <inheritdoc/>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Adds a connection.
        /// </summary>
        /// <param name="name">Item name.</param>
        /// <param name="startCap">Start cap.</param>
        /// <param name="endCap">End cap.</param>
        /// <param name="linePattern">Line pattern.</param>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            // Every connection starts at connectionStart and ends at connectionEnd, so derived
            // classes can change the drawn length by changing those fields. With the defaults,
            // each connection is a straight horizontal line 48 long.
            AddItem(name, new Connection { StartCap = startCap, EndCap = endCap, StrokePattern = linePattern, StartPoint = connectionStart, EndPoint = connectionEnd, RouteType = ConnectionRouteType.Line, StyleName = "Connection" });
        }

        /// <summary>
        /// Adds the object group.
        /// </summary>
        protected void AddObjectGroup()
        {
            // Object items set no size or style, so their defaults come from the shape classes and
            // from GetDefaultStyleName.
            AddItem(Localize("Entity"), new ErEntity());
            AddItem(Localize("WeakEntity", "Weak entity"), new ErEntity { IsWeak = true });
            AddItem(Localize("Relation"), new ErRelation());
            AddItem(Localize("WeakRelation", "Weak relation"), new ErRelation { IsWeak = true });
            AddItem(Localize("Attribute"), new ErAttribute());
            AddItem(Localize("WeakAttribute", "Weak attribute"), new ErAttribute { IsWeak = true });
        }

        /// <summary>
        /// Adds the connection group.
        /// </summary>
        protected void AddConnectionGroup()
        {
            // A forked cap marks a "many" end: none means one-to-one, one forked end means
            // one-to-many, and two mean many-to-many.
            AddConnection(Localize("OneToOneConnection1", "One-to-one connection 1"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddConnection(Localize("OneToManyConnection1", "One-to-many connection 1"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
            AddConnection(Localize("ManyToManyConnection1", "Many-to-many connection 1"), LineCap.Forked, LineCap.Forked, LinePattern.Solid);
            // The second set repeats the caps of the first with a dotted pattern in place of a
            // solid one.
            AddConnection(Localize("OneToOneConnection2", "One-to-one connection 2"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("OneToManyConnection2", "One-to-many connection 2"), LineCap.Empty, LineCap.Forked, LinePattern.Dot);
            AddConnection(Localize("ManyToManyConnection2", "Many-to-many connection 2"), LineCap.Forked, LineCap.Forked, LinePattern.Dot);
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Objects are added before connections, and this sets their order on the palette page.
            AddObjectGroup();
            AddConnectionGroup();
        }

        /// <summary>
        /// Represents connection start point.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0.0, 0.0);

        /// <summary>
        /// Represents connection end point.
        /// </summary>
        protected Vector2D connectionEnd = new Vector2D(48.0, 0.0);
    }
}
