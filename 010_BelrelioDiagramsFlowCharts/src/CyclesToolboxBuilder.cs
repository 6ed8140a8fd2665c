/*
 * Fills the "Cycles" toolbox group with cycle diagrams of increasing part counts. The base's
 * CreateGroup takes two factories, one for the cycle container and one for a part. For each
 * requested count it builds a fresh cycle, fills it with that many parts styled "Node 1", "Node 2"
 * and so on, and adds it with the count appended to the caption. Five subclasses each pick a
 * category, a priority offset from 10000, and the factory settings that set their cycle kind.
 */
using System;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class CyclesToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return this.LocalizeGroup("Cycles", "Cycles");
        }
        protected override string GetCategoryCaption() => this.Localize("Cycles");
        protected override string GetGroupName() => "Cycles";
        protected override string GetCategoryName() => "Cycles";
        public override int Priority => 10000;
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.Cycles";
        /// <summary>
        /// Default overload: adds six items, holding 1 through 6 parts.
        /// </summary>
        protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart)
        {
            this.CreateGroup(caption, createCircle, createPart, 1, 2, 3, 4, 5, 6);
        }
        /// <summary>
        /// Both factories are called anew for every item and every part, so no two toolbox items
        /// share a cycle or part object. Each cycle is centered at (16,16) with radius 20. Counts
        /// are doubles: parts are added while i &lt; count, and the caption prints the number as
        /// given, so a count of 2.5 would give three parts and a caption ending in "2.5". An empty
        /// count list adds nothing.
        /// </summary>
        protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart, params double[] count)
        {
            for (int j = 0; j < count.Length; j++)
            {
                Cycle circle = createCircle();
                circle.Center = new Belrelio.Vector2D(16, 16);
                circle.Radius = 20;
                for (int i = 0; i < count[j]; i++)
                {
                    CyclePartBase part = createPart();
                    // Parts are numbered from 1 in their style names, so the third part of any
                    // cycle gets "Node 3".
                    part.StyleName = "Node " + (i + 1);
                    circle.Elements.Add(part);
                }
                this.AddItem(caption + " " + count[j].ToString(), circle);
            }
        }
    }
    public class CyclesToolboxBuilder1 : CyclesToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("ArrowsCommon", "Arrows common");
        protected override string GetCategoryName() => "ArrowsCommon";
        public override int Priority => base.Priority + 10;
        protected override void CreateElements()
        {
            // Builders 1 through 4 differ only in ArrowCycleKind, and builder 2 also sets
            // Clearance to 0.1. All four use ArrowCyclePart and the default counts 1 through 6.
            this.CreateGroup(this.Localize("Cycle"), () => new ArrowCycle() { Kind= ArrowCycleKind.ArrowsCommon }, () => new ArrowCyclePart());
        }
    }
    public class CyclesToolboxBuilder2 : CyclesToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("ArrowsCommon2", "Arrows common 2");
        protected override string GetCategoryName() => "ArrowsCommon2";
        public override int Priority => base.Priority + 20;
        protected override void CreateElements()
        {
            this.CreateGroup(this.Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.ArrowsCommon2, Clearance = 0.1 }, () => new ArrowCyclePart());
        }
    }
    public class CyclesToolboxBuilder3 : CyclesToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("ArrowsPlain", "Arrows plain");
        protected override string GetCategoryName() => "ArrowsPlain";
        public override int Priority => base.Priority + 30;
        protected override void CreateElements()
        {
            this.CreateGroup(this.Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.ArrowsPlain }, () => new ArrowCyclePart());
        }
    }
    public class CyclesToolboxBuilder4 : CyclesToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("ArrowsComplex", "Arrows complex");
        protected override string GetCategoryName() => "ArrowsComplex";
        public override int Priority => base.Priority + 40;
        protected override void CreateElements()
        {
            this.CreateGroup(this.Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.ArrowsComplex }, () => new ArrowCyclePart());
        }
    }
    public class CyclesToolboxBuilder5 : CyclesToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Ellipse");
        protected override string GetCategoryName() => "Ellipse";
        public override int Priority => base.Priority + 50;
        /// <summary>
        /// Adds three ellipse groups, each with counts 1, 2, 3 and 6 only, for twelve items in all.
        /// The groups differ in EllipseCycleKind, and the counterclockwise group also sets
        /// ArrowCapLength to 1.
        /// </summary>
        protected override void CreateElements()
        {
            this.CreateGroup(this.Localize("ClockwiseCycle"), () => new EllipseCycle() { Kind = EllipseCycleKind.Clockwise }, () => new EllipseCyclePart(), 1, 2, 3, 6);
            this.CreateGroup(this.Localize("CounterclockwiseCycle"), () => new EllipseCycle() { Kind = EllipseCycleKind.Сounterclockwise, ArrowCapLength = 1 }, () => new EllipseCyclePart(), 1, 2, 3, 6);
            this.CreateGroup(this.Localize("BidirectionalCycle"), () => new EllipseCycle() { Kind = EllipseCycleKind.Bidirectional }, () => new EllipseCyclePart(), 1, 2, 3, 6);
        }
    }
}
