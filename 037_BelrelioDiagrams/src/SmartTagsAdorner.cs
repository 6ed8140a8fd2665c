/*
 * Shows a small panel at the top-right corner of an element's bounding box with an "open link"
 * button. The button appears only when the element's hyperlink is not empty. The panel is built on
 * first access to PanelContent. The Click handler is attached and detached as the adorner is
 * activated and deactivated, and clicking navigates to the element's hyperlink.
 */
using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Diagrams
{
    public class SmartTagsAdorner : PointAdornerBase
    {
        public SmartTagsAdorner(IContainer container, IDrawingElement element)
            : base(container, element, "", InvalidateMode.Selected)
        {
        }

        private StackPanel panel;
        private HyperlinkButton hButton;

        public object PanelContent
        {
            get
            {
                // Builds the panel and button once and returns the same panel on later calls.
                if (this.panel == null)
                {
                    this.panel = new StackPanel();
                    this.hButton = new HyperlinkButton();
                    this.hButton.Content = "open link";

                    // Subscribes only when already active; OnActivate handles the case where
                    // activation comes after the panel exists.
                    if (IsActive)
                    {
                        this.hButton.Click += new RoutedEventHandler(hButton_Click);
                    }

                    // The inverted converter hides the button when Element.Hyperlink.IsEmpty is
                    // true.
                    this.hButton.SetBinding(
                        HyperlinkButton.VisibilityProperty,
                        "Element.Hyperlink.IsEmpty",
                        converter: new BoolToVisibilityConverter { Inverted = true });

                    this.hButton.SetBinding(
                        ToolTipService.ToolTipProperty,
                        "Element.Hyperlink.Url");

                    this.panel.Children.Add(this.hButton);

                }

                return this.panel;
            }
        }

        private void hButton_Click(object sender, RoutedEventArgs e)
        {
            // Assumes the element implements ISupportHyperlink; the cast gives null otherwise.
            Container.Resolve<IHyperlinkExecutor>().Navigate((this.Element as ISupportHyperlink).Hyperlink);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            if (this.hButton != null)
            {
                this.hButton.Click += new RoutedEventHandler(hButton_Click);
            }
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            if (this.hButton != null)
            {
                // A new delegate for the same instance method compares equal, so this removes the
                // handler added earlier.
                this.hButton.Click -= new RoutedEventHandler(hButton_Click);
            }
        }

        protected override void UpdateProperties()
        {
            this.Point = this.View.ToView(this.Element.GetBoundingBox().TopRight);
        }

        public override Style GetControlStyle()
        {
            return AdornerStyles.SmartTag;
        }
    }
}
