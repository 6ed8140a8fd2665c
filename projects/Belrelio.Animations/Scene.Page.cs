using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// A scene is shown as a fixed page of its own size, so the designer's page view model can show and edit it.
    /// </summary>
    public partial class Scene : IPage
    {
        static readonly Margins NoMargins = new Margins(0);

        bool IPage.IsInfinite => false;

        bool IPage.CanGrow => false;

        bool IPage.ShowMargins => false;

        Margins IPage.Margins => NoMargins;

        Vector2D IPage.PageSize => new Vector2D(Width, Height);

        Color IPage.GridColor => Color.LightGray;

        Color IPage.BackgroundColor => Color.White;

        void IPage.Update()
        {
        }
    }
}
