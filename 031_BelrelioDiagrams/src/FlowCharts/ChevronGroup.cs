/*
 * Lays out a row of chevron-shaped parts along one direction. Each part's share of the length is
 * its Portion, followed by a ClearancePortion gap. OnLayout first rewrites every part's side kinds
 * from the group's ChevronGroupKind, then recomputes the relative offsets, then invalidates the
 * parts and visuals. The parts read the group's direction, arrow displacement and corner radius,
 * so changing those on the group changes every part. Companion providers set the initial size when
 * the group is dropped and add an "add element" command that cycles through node styles.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Belrelio.Diagrams.FlowCharts;

#region ChevronGroup

[StoredClass("Chevrons.ChevronGroup")]
public class ChevronGroup : CompositeBlock, ISupportCornerRounding
{
    public ChevronGroup()
    {

    }

    public static readonly AutomatedPropertyKey ChevronDirectionPropertyKey =
        new AutomatedPropertyKey(Direction.Right);
    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public Direction ChevronDirection
    {
        get => (Direction)GetValue(ChevronDirectionPropertyKey);
        set => SetValue(ChevronDirectionPropertyKey, value);
    }

    /// <summary>
    /// The direction at right angles to ChevronDirection. Arrow depth is measured against the
    /// part's size in this direction.
    /// </summary>
    public Direction ChevronDirectionPer => Vector2D.PerpendicularDirection(ChevronDirection);

    /// <summary>
    /// Defaults to null. While it is null, ApplyChevronType leaves the parts' own side kinds alone.
    /// </summary>
    public static readonly AutomatedPropertyKey ChevronGroupKindPropertyKey = new AutomatedPropertyKey(null);
    [AutomatedProperty(IsNotNull = false)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public ChevronGroupKind ChevronGroupKind
    {
        get => (ChevronGroupKind)GetValue(ChevronGroupKindPropertyKey);
        set => SetValue(ChevronGroupKindPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey ArrowDisplacementPropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public double ArrowDisplacement
    {
        get => (double)GetValue(ArrowDisplacementPropertyKey);
        set => SetValue(ArrowDisplacementPropertyKey, value);
    }

    public double RelativeArrowDisplacement
    {
        get => MathUtilities.Clamp(ArrowDisplacement, 0, 0.49);
        set => ArrowDisplacement = MathUtilities.Clamp(value, 0, 0.49);
    }

    public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
    [UpdatesVisuals]
    [Styled(typeof(ISupportCornerRounding))]
    [IsNotNegative]
    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusPropertyKey);
        set => SetValue(CornerRadiusPropertyKey, value);
    }

    public double AbsoluteCornerRadius
    {
        // Clamped against half of Size.X whatever the chevron direction is.
        get => MathUtilities.Clamp(CornerRadius, 0, Size.X / 2);
        set => CornerRadius = MathUtilities.Clamp(value, 0, Size.X / 2);
    }

    public override bool ShowResizeAdorner => false;

    /// <summary>
    /// Places parts end to end with a clearance after every part except the last. With three parts
    /// of Portion 1 and clearance 0.3, the total is 3.6 and the offsets are 0, 1.3 and 2.6.
    /// Absolute offsets are reset to zero, so the layout is purely proportional.
    /// </summary>
    public void OffsetRecalc()
    {
        List<ScalableCompositeBlockPart> parts = new List<ScalableCompositeBlockPart>();
        foreach (CompositeBlockPartBase part in Elements)
            parts.Add(part as ScalableCompositeBlockPart);
        double sumPortion = 0;
        for (int i = 0; i < parts.Count; i++)
        {
            sumPortion += parts[i].Portion;
            if (parts[i] is ChevronGroupPart cgp && i != Elements.Count - 1)
                sumPortion += cgp.ClearancePortion;
        }
        double relOffset = 0;
        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].RelativeOffset = relOffset;
            relOffset += parts[i].Portion;
            if (Elements[i] is ChevronGroupPart p)
                relOffset += p.ClearancePortion;
        }
        SumRelative = sumPortion;
        SumAbsolute = 0;
        foreach (var part in parts)
            part.AbsoluteOffset = 0;
    }

    protected internal override void OnLayout()
    {
        base.OnLayout();
        // Must run before OffsetRecalc and before the parts are invalidated, so that redrawing
        // sees the new side kinds. While a kind is set, side kinds set directly on parts are
        // overwritten on every layout.
        ApplyChevronType();
        OffsetRecalc();
        InvalidateParts();
        Invalidate(InvalidateMode.Visual);
    }

    private void ApplyChevronType()
    {
        if (Elements.Count == 0 || ChevronGroupKind == null)
            return;
        
        List<ChevronGroupPart> chevrons = new List<ChevronGroupPart>();
        foreach (CompositeBlockPartBase part in Elements)
            if (part is ChevronGroupPart chev)
                chevrons.Add(chev);
        // The steps that follow are applied in order, and each one overrides the earlier ones:
        // default kinds, complex-arrow sides, alternation, and then rounded ends.
        foreach (ChevronGroupPart part in chevrons)
            part.LeftSideKind = part.RightSideKind = ChevronGroupKind.DefaultSideKind;
        if (ChevronGroupKind.DefaultSideKind == ChevronSideKind.ComplexLeftArrow)
            foreach (ChevronGroupPart part in chevrons)
                part.RightSideKind = ChevronSideKind.LeftArrow;
        if (ChevronGroupKind.DefaultSideKind == ChevronSideKind.ComplexRightArrow)
            foreach (ChevronGroupPart part in chevrons)
                part.LeftSideKind = ChevronSideKind.RightArrow;
        // Even-indexed chevrons invert their right side and odd-indexed ones invert their left
        // side, so adjacent sides end up matching.
        if (ChevronGroupKind.IsAlternation)
            for (int i = 0; i < chevrons.Count; i++)
                if (i % 2 == 0)
                    chevrons[i].RightSideKind = Chevron.KindInvert(chevrons[i].RightSideKind);
                else
                    chevrons[i].LeftSideKind = Chevron.KindInvert(chevrons[i].LeftSideKind);
        // The outer ends of the first and last chevrons become rounded. This relies on the list
        // being non-empty.
        if (ChevronGroupKind.WithShear)
        {
            chevrons.First().LeftSideKind = ChevronSideKind.Round;
            chevrons.Last().RightSideKind = ChevronSideKind.Round;
        }
    }

    public static ChevronGroup BuildChevron(int count, Direction chevronDirection, Vector2D size, ChevronGroupKind chevronGroupKind)
    {
        var result = new ChevronGroup()
        {
            ChevronDirection = chevronDirection,
            Size = size,
            ChevronGroupKind = chevronGroupKind
        };
        // Parts are named "Node 1" to "Node count", each with an equal Portion of 1.
        for (int i = 1; i <= count; i++)
        {
            var node = new ChevronGroupPart()
            {
                StyleName = "Node " + i,
                Portion = 1,
            };
            result.Elements.Add(node);
        }
        // Lays out the group immediately, so a freshly built group has its side kinds and offsets
        // before it is returned.
        result.OnLayout();
        return result;
    }

    /// <summary>
    /// Averages Portion and ClearancePortion so that the new part matches its siblings. Portions 1
    /// and 2 give 1.5. The sums cover only ChevronGroupPart children, but they are divided by the
    /// count of all elements. An empty group gets Portion 1 and the default clearance.
    /// </summary>
    public ChevronGroupPart CreateNewPart()
    {
        int count = Elements.Count;
        if (count == 0)
            return new ChevronGroupPart() { Portion = 1 };
        double sumPortion = 0;
        double sumClearance = 0;
        foreach (var part in Elements)
            if (part is ChevronGroupPart chev)
            {
                sumPortion += chev.Portion;
                sumClearance += chev.ClearancePortion;
            }
        return new ChevronGroupPart()
        {
            Portion = sumPortion / count,
            ClearancePortion = sumClearance / count,
        };
    }
}
#endregion

#region ChevronGroupPart

[StoredClass("Chevrons.ChevronGroupPart")]
public class ChevronGroupPart : ScalableCompositeBlockPart
{
    public static readonly AutomatedPropertyKey LeftSideKindPropertyKey =
        new AutomatedPropertyKey(ChevronSideKind.RightArrow);
    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public ChevronSideKind LeftSideKind
    {
        get => (ChevronSideKind)GetValue(LeftSideKindPropertyKey);
        set => SetValue(LeftSideKindPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey RightSideKindPropertyKey =
        new AutomatedPropertyKey(ChevronSideKind.RightArrow);
    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public ChevronSideKind RightSideKind
    {
        get => (ChevronSideKind)GetValue(RightSideKindPropertyKey);
        set => SetValue(RightSideKindPropertyKey, value);
    }

    public new ChevronGroup Parent => base.Parent as ChevronGroup;

    public double AbsoluteArrowDisplacement
    {
        // The depth is the group's relative displacement times the part's perpendicular size,
        // capped at half the part's length. A part 100 long and 60 across with 0.2 gets min(50,
        // 12) = 12.
        get => Math.Min(InnerBounds.Size[Parent.ChevronDirection] * 0.5, Parent.RelativeArrowDisplacement * InnerBounds.Size[Parent.ChevronDirectionPer]);
        set
        {
            // The setter writes the parent's shared RelativeArrowDisplacement, so dragging one
            // part's arrow changes the arrows on every part. A near-zero cross size would make the
            // division blow up, so the value is ignored then.
            if (InnerBounds.Size[Parent.ChevronDirectionPer] < 0.000000001)
                return;
            Parent.RelativeArrowDisplacement = value / InnerBounds.Size[Parent.ChevronDirectionPer];
        }
    }

    public static readonly AutomatedPropertyKey ClearancePortionPropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public double ClearancePortion
    {
        get => (double)GetValue(ClearancePortionPropertyKey);
        set => SetValue(ClearancePortionPropertyKey, value);
    }

    public Rectangle2D InnerBounds
    {
        get
        {
            // Only Direction.Down stacks the parts vertically. Every other direction places them
            // along X using the group's width.
            if (Parent.ChevronDirection == Direction.Down)
                return new Rectangle2D(0, GetTotalOffset(Parent.Size.Y), Parent.Size.X, GetSize(Parent.Size.Y));
            return new Rectangle2D(GetTotalOffset(Parent.Size.X), 0, GetSize(Parent.Size.X), Parent.Size.Y);
        }
    }

    /// <summary>
    /// Grows InnerBounds by the arrow depth: backwards for an arrow on the left side and forwards
    /// for an arrow on the right side, so the pointed tips stay inside the bounds.
    /// </summary>
    public override Rectangle2D Bounds
    {
        get
        {
            Rectangle2D bounds = InnerBounds;
            double am = AbsoluteArrowDisplacement;
            if (Parent.ChevronDirection == Direction.Down)
            {
                if (Chevron.IsArrow(LeftSideKind))
                    bounds = new Rectangle2D(
                        bounds.Location - new Vector2D(0, am),
                        bounds.Size + new Vector2D(0, am)
                        );
                if (Chevron.IsArrow(RightSideKind))
                    bounds = new Rectangle2D(
                        bounds.Location,
                        bounds.Size + new Vector2D(0, am)
                        );
            }
            else
            {
                if (Chevron.IsArrow(LeftSideKind))
                    bounds = new Rectangle2D(
                        bounds.Location - new Vector2D(am, 0),
                        bounds.Size + new Vector2D(am, 0)
                        );
                if (Chevron.IsArrow(RightSideKind))
                    bounds = new Rectangle2D(
                        bounds.Location,
                        bounds.Size + new Vector2D(am, 0)
                        );
            }
            return bounds;
        }
    }

    public override Rectangle2D TextBounds =>
        Chevron.CalcTextBounds(InnerBounds,
           AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, Parent.ChevronDirection);

    public Rectangle2D ArrowBounds =>
        Chevron.CalcArrowBounds(InnerBounds,
            AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, Parent.ChevronDirection);

    protected override void DrawContent(IDrawingContext context)
    {
        Chevron.DrawChevron(context,
            InnerBounds,
            Parent.CornerRadius,
            AbsoluteArrowDisplacement,
            LeftSideKind, RightSideKind,
            Parent.ChevronDirection,
            Fill,
            this.GetPen());
    }
}
#endregion

    [AdornersProvider(typeof(ChevronGroup))]
    public class ChevronGroupAdornersProvider : AdornersProvider<ChevronGroup>
    {
    }

    [Initializer(typeof(ChevronGroup))]
    public class ChevronGroupInitializer : Initializer<ChevronGroup>
    {
        public override void Drop(ChevronGroup element, Vector2D point)
        {
            base.Drop(element, point);
            Vector2D size = element.Size;
            // Sets the length along the chevron direction to the cross size times the part count,
            // so each part is roughly square. A height of 50 with 4 parts gives a width of 200.
            size[element.ChevronDirection] = element.Size[element.ChevronDirectionPer] * element.Elements.Count;
            element.Size = size;
        }
    }

    [SmartTagsProvider(typeof(ChevronGroup))]
    public class ChevronGroupSmartTagsProvider : SmartTagsProvider<ChevronGroup>
    {
        public override void GetSmartTags(ChevronGroup element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"),
                        "\uE109",
                        () =>
                        {
                            string styleName = "Node";
                            if (element.Elements.Count > 0)
                            {
                                var last = element.Elements[element.Elements.Count - 1];
                                int styleIndex;
                                // Continues the style sequence from the last element. "Node 3"
                                // gives "Node 4" and "Node 8" wraps to "Node 1". Any other style
                                // name falls back to "Node".
                                if (last.StyleName.StartsWith("Node ") &&
                                        Int32.TryParse(last.StyleName.Substring("Node ".Length), out styleIndex))
                                {
                                    styleIndex = (styleIndex % 8) + 1;
                                    styleName = "Node " + styleIndex.ToString();
                                }
                            }
                            // Uses CreateNewPart so the new part's portion and clearance match the
                            // averages of the existing parts.
                            var node = element.CreateNewPart();
                            node.StyleName = styleName;
                            element.Elements.Add(node);
                        }));
            base.GetSmartTags(element, items);
        }
    }


    [DesignTimeBehaviour(typeof(ChevronGroupPart))]
    public class ChevronGroupPartDesignTimeBehaviour : DesignTimeBehaviour<ChevronGroupPart>
    {
        public override bool CanBeDeleted(ChevronGroupPart element)
        {
            // Any chevron part can be deleted from its group.
            return true;
        }
    }
