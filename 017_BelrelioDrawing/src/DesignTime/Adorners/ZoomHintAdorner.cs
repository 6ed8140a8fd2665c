/*
 * Shows the current zoom at the centre of the view's client area. UpdateCore sets the hint's
 * position and text from the ViewService that the constructor resolves, so the text is recomputed
 * on each update rather than fixed when the adorner is created.
 */
namespace Belrelio.Drawing.DesignTime.Adorners
{
    public class ZoomHintAdorner : TextAdornerBase
    {
        /// <summary>
        /// The base receives a null target and empty text, because UpdateCore supplies the text.
        /// ProposedZoomMode starts as Scale, so a new hint shows a percentage unless the caller
        /// switches it to the whole-page wording.
        /// </summary>
        public ZoomHintAdorner(IContainer container) : base(container, null, "")
        {
            ProposedZoomMode = ZoomMode.Scale;
            ViewService = this.Container.Resolve<ViewService>();
        }

        public ZoomMode ProposedZoomMode
        {
            get; set;
        }

        public ViewService ViewService
        {
            get;
            private set;
        }

        protected override void UpdateCore()
        {
            // Halving ClientSize gives the centre of the visible area, which is where the hint is
            // placed.
            Point = ViewService.ViewModel.ClientSize / 2;

            if (ProposedZoomMode == ZoomMode.Scale)
            {
                // The "###%" format multiplies by 100 and appends a percent sign, so a display
                // scale of 1.5 is shown as "150%".
                var zoom = ViewService.ViewModel.ToDisplayZoomScale(ViewService.ViewModel.Zoom.Scale);

                Text = zoom.ToString("###%");
            }
            else
            {
                Text = "Whole page";
            }
        }
    }
}
