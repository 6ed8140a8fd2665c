using System.Collections.Generic;

namespace Belrelio.Drawing
{
  /// <summary>
  /// Provides base implementation of <see cref="IToolboxBuilder"/> interface.
  /// </summary>
  /// <seealso cref="IToolboxBuilder"/>
  public abstract class ToolboxBuilderBase : IToolboxBuilder
  {
    #region Fields

    private IList<ToolboxGroup> groups;
    private List<ToolboxItem> items;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Called while building the toolbox to create toolbox prototype items.
    /// </summary>
    protected abstract void CreateElements();

    #endregion

    #region Protected Properties

    /// <summary>
    /// Called while building the toolbox to determine toolbox caption for this instance.
    /// </summary>
    /// <returns>Toolbox group caption.</returns>
    protected virtual string GetGroupCaption() => LocalizationService.Current.GetString("Toolbox", "Common", "Common");

    /// <summary>
    /// Called while building the toolbox to determine category caption for this instance.
    /// </summary>
    /// <returns>Toolbox category caption.</returns>
    protected virtual string GetCategoryCaption() => LocalizationService.Current.GetString("Toolbox", "Shapes", "Shapes");

    /// <summary>
    /// Called while building the toolbox to determine toolbox group name for this instance.
    /// </summary>
    /// <returns>Toolbox group name.</returns>
    protected virtual string GetGroupName() => "Common";

    /// <summary>
    /// Called while building the toolbox to determine category name for this instance.
    /// </summary>
    /// <returns>Toolbox category name.</returns>
    protected virtual string GetCategoryName() => "Shapes";

    /// <summary>
    /// Called to determine style name for this instance.
    /// </summary>
    /// <returns>Toolbox element default style name.</returns>
    protected virtual string GetDefaultStyleName() => "Normal";

    /// <summary>
    /// Called to add new toolbox item.
    /// </summary>
    /// <param name="item">Toolbox item to add.</param>
    protected void AddItem(ToolboxItem item)
    {
      items.Add(item);
    }

    /// <summary>
    /// Called to add new toolbox element as prototype.
    /// </summary>
    /// <param name="caption">Toolbox element caption.</param>
    /// <param name="element">Toolbox element.</param>
    protected void AddItem(string caption, IDrawingElement element)
    {
      var rect = element as IRectangleElement;

      if (rect != null)
      {
        // Only the width is tested: a zero width resets both sides, while a nonzero width keeps
        // the size even when the height is zero.
        if (rect.Size.X == 0)
        {
          // Prototype items default to 48 by 24.
          rect.Size = new Vector2D(48, 24);
        }
      }

      var styled = element as StyledAutomated;

      // A style already set on the element is kept; only a null, empty or whitespace name is
      // replaced.
      if (styled != null && string.IsNullOrWhiteSpace(styled.StyleName))
      {
        styled.StyleName = GetDefaultStyleName();
      }

      // The caption becomes the element name, so shapes created from this entry carry the palette
      // caption.
      var named = element as INamed;
      if (named != null)
      {
        // The caption always overwrites any existing element name.
        named.Name = caption;
      }

      this.items.Add(new PrototypeToolboxItem(caption, element));
    }

    /// <summary>
    /// Called to add new toolbox element as image.
    /// </summary>
    /// <param name="caption">Toolbox element caption.</param>
    /// <param name="element">Toolbox element.</param>
    /// <param name="imageName">Resource name of image.</param>
    protected void AddItem(string caption, IDrawingElement element, string imageName)
    {
      var rect = element as IRectangleElement;

      if (rect != null)
      {
        if (rect.Size.X == 0)
        {
          // Image items default to a square 64 by 64 and, unlike prototypes, get no default style.
          rect.Size = new Vector2D(64, 64);
        }
      }
      var named = element as INamed;
      if (named != null)
      {
        named.Name = caption;
      }

      this.items.Add(new ImageToolboxItem(caption, element, imageName));
    }

    /// <summary>
    /// Called to get element localization section.
    /// </summary>
    protected virtual string GetLocalizeSectionName() => "Toolbox";

    /// <summary>
    /// Called to localize element.
    /// </summary>
    /// <param name="name">Localized string name.</param>
    /// <returns>Localized string.</returns>
    protected string Localize(string name) => Localize(name, name);

    /// <summary>
    /// Called to localize element.
    /// </summary>
    /// <param name="name">Localized string name.</param>
    /// <param name="default">Default string if not localized.</param>
    /// <returns>Localized string.</returns>
    protected string Localize(string name, string @default) => LocalizationService.Current.GetString(this.GetLocalizeSectionName(), name, @default);

    /// <summary>
    /// Called to localize pecific group in the toolbox..
    /// </summary>
    /// <param name="name">Localized string name.</param>
    /// <param name="default">Default string if not localized.</param>
    /// <returns>Localized string.</returns>
    protected string LocalizeGroup(string name, string @default) => LocalizationService.Current.GetString("ToolboxGroups", name, @default);

    #endregion

    #region IToolboxBuilder Members

    /// <summary>
    /// Called to build toolbox prototype items.
    /// </summary>
    /// <param name="groups">Toolbox groups to add the created items to.</param>
    public virtual void BuildToolbox(IList<ToolboxGroup> groups)
    {
      this.groups = groups;
      // The list is created only here, so the AddItem overloads may be called only from
      // CreateElements during a build; each build starts with an empty list.
      this.items = new List<ToolboxItem>();

      // Elements must be created after the list is reset and before the category is looked up, so
      // that the loop below sees exactly this build's items.
      this.CreateElements();

      var category = ToolboxService.GetCategory(
          groups,
        this.GetGroupName(),
        this.GetGroupCaption(),
        this.GetCategoryName(),
        this.GetCategoryCaption());

      // Items are appended in the order CreateElements added them.
      foreach (var item in items)
      {
        category.Items.Add(item);
      }


    }

    #region Propeties
    /// <summary>
    /// Gets toolbox builder priority. 
    /// Toolbox with highest priority will be displayed.
    /// </summary>
    /// <returns>Effive priority of the designer.</returns>
    public virtual int Priority => 1;

    #endregion


    #endregion
  }
}
