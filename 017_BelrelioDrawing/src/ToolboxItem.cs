using System.Collections.Generic;

namespace Belrelio.Drawing
{
  /// <summary>
  /// Toolbox item base class. 
  /// This is container that holds actual items.
  /// </summary>
  public abstract class ToolboxItem : ToolboxObject
  {
    /// <summary>
    /// Creates instance of <see cref="ToolboxItem"/> class.
    /// </summary>
    public ToolboxItem()
    {

    }

    /// <summary>
    /// Creates instance of <see cref="ToolboxItem"/> class.
    /// </summary>
    /// <param name="name">Toolbox item name.</param>
    /// <param name="caption">Toolbox item caption.</param>
    public ToolboxItem(string name, string caption)
      : base(name, caption)
    {

    }

    /// <summary>
    /// Creates items from this prototype.
    /// </summary>
    /// <param name="container">Design container.</param>
    /// <returns>Created element.</returns>
    public abstract IList<object> Create(IContainer container);

    /// <summary>
    /// Called before first time user staring this prototype.
    /// </summary>
    /// <param name="container">Design container.</param>
    public virtual void EnsureInit(IContainer container)
    {
    }

  }
}
