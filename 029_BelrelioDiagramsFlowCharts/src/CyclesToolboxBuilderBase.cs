/*
 * Base for the cycle toolbox builders. It fixes the shared Cycles group, the localization section
 * and a base priority of 10000, and it turns a pair of factories into toolbox items. Subclasses
 * call CreateGroup from CreateElements, passing one factory for the cycle and one for its parts.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
  public abstract class CyclesToolboxBuilderBase : ToolboxBuilderBase
  {
    protected override string GetGroupCaption()
    {
      return Localize("Cycles");
    }

    protected override string GetCategoryCaption()
    {
      return Localize("Cycles");
    }

    protected override string GetGroupName()
    {
      return "Cycles";
    }

    protected override string GetCategoryName()
    {
      return "Cycles";
    }

    public override int Priority
    {
      get
      {
        return 10000;
      }
    }

    protected override string GetLocalizeSectionName()
    {
      return "Belrelio.Diagrams.FlowCharts.Cycles";
    }

    protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart)
    {
      CreateGroup(caption, createCircle, createPart, new double[] { 1, 2, 3, 4, 5, 6 });
    }

    /// <summary>
    /// Each entry of count yields one item. For example, a count of 3 gives a cycle at center
    /// (16,16) with radius 20, holding parts styled Node 1 to Node 3 and captioned "Cycle 3".
    /// </summary>
    protected void CreateGroup(string caption, Func<Cycle> createCircle, Func<CyclePartBase> createPart, params double[] count)
    {
      for (int cc = 0; cc < count.Length; cc++)
      {
        var circle = createCircle();
        circle.Center = new Vector2D(16, 16);
        circle.Radius = 20;
        // A fractional count is rounded up by this test, so 2.5 would add three parts.
        for (int i = 0; i < count[cc]; i++)
        {
          var part = createPart();
          part.StyleName = "Node " + (i + 1);
          circle.Elements.Add(part);
        }
        AddItem(caption + " " + count[cc], circle);
      }
    }
  }
}
