using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of cycles gallery.
    /// </summary>
    public abstract class CyclesToolboxBuilderBase : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("Cycles", "Cycles");
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("Cycles");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "Cycles";
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "Cycles";
        }

        /// <inheritdoc/>
        public override int Priority => 10000;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Cycles";
        }

        /// <summary>
        /// Creates a group.
        /// </summary>
        /// <param name="caption">Group caption.</param>
        /// <param name="createCircle">Function of creating a circle.</param>
        /// <param name="createPart">Function of creating a part.</param>
        protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart)
        {
            // Six groups are made, holding 1 to 6 parts, so the default caption suffixes run "1"
            // through "6".
            CreateGroup(caption, createCircle, createPart, new[] { 1.0, 2.0, 3.0, 4.0, 5.0, 6.0 });
        }

        /// <summary>
        /// Creates a group.
        /// </summary>
        /// <param name="caption">Group caption.</param>
        /// <param name="createCircle">Function of creating a circle.</param>
        /// <param name="createPart">Function of creating a part.</param>
        /// <param name="count">Count of parts.</param>
        protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart, params double[] count)
        {
            // One palette item is made per entry of count, in the given order; an empty array adds
            // no items.
            for (var i = 0; i < count.Length; i++)
            {
                // A new circle is built for every entry, so no palette item shares a circle
                // instance with another.
                var circle = createCircle();
                circle.Center = new Vector2D(16.0, 16.0);
                circle.Radius = 20.0;
                // The loop runs while j is below count[i], so a fractional entry such as 2.5 would
                // give 3 parts, and zero or a negative value gives a circle with no parts.
                for (var j = 0; j < count[i]; j++)
                {
                    var part = createPart();
                    // Parts are numbered from 1, so a group of 6 uses the styles "Node 1" to "Node
                    // 6".
                    part.StyleName = "Node " + (j + 1);
                    circle.Elements.Add(part);
                }

                // The double is appended with its default string form, so 3.0 yields a caption
                // ending in " 3".
                AddItem(caption + " " + count[i], circle);
            }
        }
    }
}
