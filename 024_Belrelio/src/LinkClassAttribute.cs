/*
 * Class-only attribute holding one name, fixed at construction through a private setter.
 */
using System;

namespace Belrelio
{
  [AttributeUsage(AttributeTargets.Class)]
  public class LinkClassAttribute : Attribute
  {
    public LinkClassAttribute(string name)
    {
      Name = name;
    }
    public string Name
    {
      get;
      private set;
    }
  }
}
