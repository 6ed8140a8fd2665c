/*
 * Extension methods for inline markup that turn a bool into one of two strings, with an empty
 * string as the default else value, e.g. isSelected.Then("selected").
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace Belrelio.Drawing.Blazor
{
  public static class MarkupHelpers
  {
    public static String Then(this bool condition, String value)
    {
      return condition ? value : "";
    }

    public static String Then(this bool condition, String value, string elseValue)
    {
      return condition ? value : elseValue;
    }
  }
}
