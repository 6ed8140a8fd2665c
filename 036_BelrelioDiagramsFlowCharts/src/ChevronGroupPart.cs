/*
 * Draws one chevron segment inside a ChevronGroup. The segment's inner rectangle is a slice of the
 * parent's size along Parent.ChevronDirection. Bounds extends that slice by a tip on each side
 * whose kind is an arrow. The tip length is computed from Parent.RelativeArrowDisplacement, so
 * reading or setting AbsoluteArrowDisplacement on any part uses that one parent value. Text
 * bounds, arrow bounds and drawing are passed to the Chevron helpers with the same inner
 * rectangle, tip length, side kinds and direction.
 */
using System;
using System.Linq;
using System.Windows;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Chevrons.ChevronGroupPart")]
    public class ChevronGroupPart : ScalableCompositeBlockPart
    {
        /// <summary>
        /// Both side kinds default to ChevronSideKind.RightArrow and may not be null.
        /// </summary>
        public static readonly AutomatedPropertyKey LeftSideKindPropertyKey = new AutomatedPropertyKey(ChevronSideKind.RightArrow);

        [UpdatesLayout]
        [UpdatesVisuals]
        [AutomatedProperty (IsNotNull = true)]
        public ChevronSideKind LeftSideKind
        {
            get { return (ChevronSideKind)GetValue(LeftSideKindPropertyKey); }
            set { SetValue(LeftSideKindPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey RightSideKindPropertyKey = new AutomatedPropertyKey(ChevronSideKind.RightArrow);

        [UpdatesVisuals]
        [AutomatedProperty (IsNotNull = true)]
        [UpdatesLayout]
        public ChevronSideKind RightSideKind
        {
            get { return (ChevronSideKind)GetValue(RightSideKindPropertyKey); }
            set { SetValue(RightSideKindPropertyKey, value); }
        }

        /// <summary>
        /// The tip length is the relative displacement times the slice's size along
        /// Parent.ChevronDirectionPer, capped at half the slice's length. Example: a slice 100 long
        /// and 40 across with relative 0.5 gives min(50, 20) = 20; with relative 3 it gives min(50,
        /// 120) = 50. The setter divides back by the cross size and does nothing when that size is
        /// near zero, so no division by zero happens. The cap is not undone, so a value read back
        /// can be smaller than the one set.
        /// </summary>
        public double AbsoluteArrowDisplacement
        {
            get { return Math.Min (InnerBounds.Size [Parent.ChevronDirection]*0.5, Parent.RelativeArrowDisplacement*InnerBounds.Size[Parent.ChevronDirectionPer]);  }
            set
            {
                if (InnerBounds.Size[Parent.ChevronDirectionPer] < 1e-9)
                    return;
                Parent.RelativeArrowDisplacement = value / InnerBounds.Size[Parent.ChevronDirectionPer];
            }

        }

        [AutomatedProperty (DefaultValue = 0.30, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public Double ClearancePortion
        {
            get { return (double)GetValue(ClearancePortionPropertyKey); }
            set { SetValue(ClearancePortionPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ClearancePortionPropertyKey = new AutomatedPropertyKey();

        public ChevronGroup Parent
        {
            get { return (ChevronGroup) base.Parent; }
        }

        /// <summary>
        /// A left arrow moves the start back by the tip length and lengthens the box; a right arrow
        /// only lengthens it at the far end. Example with an X direction, inner (0,0,100,40), tip
        /// 20 and both arrows: the result is (-20,0,140,40).
        /// </summary>
        public override Rectangle2D Bounds
        {
            get
            {
                var ins = InnerBounds;
                var displacement = AbsoluteArrowDisplacement;
                if (Parent.ChevronDirection == Direction.Y)
                {
                    if (Chevron.IsArrow(LeftSideKind))
                        ins = new Rectangle2D (ins.Location - new Vector2D (0, displacement), ins.Size + new Vector2D (0, displacement));
                    if (Chevron.IsArrow(RightSideKind))
                        ins = new Rectangle2D (ins.Location, ins.Size + new Vector2D (0, displacement));
                }
                else
                {
                    if (Chevron.IsArrow(LeftSideKind))
                        ins = new Rectangle2D (ins.Location - new Vector2D (displacement, 0), ins.Size + new Vector2D (displacement, 0));
                    if (Chevron.IsArrow(RightSideKind))
                        ins = new Rectangle2D (ins.Location, ins.Size + new Vector2D (displacement, 0));
                }
                return ins;
            }
        }

        public override Rectangle2D TextBounds
        {
            get { return Chevron.CalcTextBounds(InnerBounds, AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, Parent.ChevronDirection);}
        }

        public Rectangle2D ArrowBounds
        {
            get { return Chevron.CalcArrowBounds(InnerBounds, AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, Parent.ChevronDirection);}
        }

        /// <summary>
        /// The rectangle is in parent-local coordinates. It spans the parent's full extent across
        /// the chevron direction. Along that direction it starts at GetTotalOffset and has length
        /// GetSize, both applied to the parent's size on that axis.
        /// </summary>
        public Rectangle2D InnerBounds
        {
            get
            {
                return
                    Parent.ChevronDirection == Direction.Y
                        ? new Rectangle2D (0, GetTotalOffset (Parent.Size.Y), Parent.Size.X, GetSize (Parent.Size.Y))
                        : new Rectangle2D (GetTotalOffset (Parent.Size.X), 0, GetSize (Parent.Size.X), Parent.Size.Y);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The parent's CornerRadius is passed together with the same inner rectangle and tip
            // length that Bounds uses.
            Chevron.DrawChevron(context, InnerBounds, Parent.CornerRadius, AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, Parent.ChevronDirection, Fill, this.GetPen());
        }
    }
}
