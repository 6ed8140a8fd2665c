/*
 * Shows and hides two independent sets of WPF elements on the view surface's adorner canvas:
 * ordinary adorners and highlight adorners. Each set is run by its own InnerAdornerManager, and
 * the two differ only in the delegate that asks a provider for adorners. Each manager remembers
 * the elements it last placed on the canvas and removes them before adding a new set, so every
 * Show call replaces the previous set and hiding means showing an empty list. The element-based
 * calls resolve an IAdornersProvider for each drawing element through the container, gather the
 * adorners it supplies, and turn each one into a UI element.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public class AdornersService
    {
        /// <summary>
        /// Ordinary adorners; highlight adorners are kept in a separate manager, so hiding one set
        /// never removes elements of the other even though both share the same canvas.
        /// </summary>
        private readonly InnerAdornerManager adornerManager;
        private readonly InnerAdornerManager highlightAdornerManager;

        public AdornersService(IContainer container)
        {
            Container = container;

            // The delegate picks which provider method fills the list: GetAdorners here,
            // GetHighlightAdorners for the highlight manager.
            adornerManager = new InnerAdornerManager(Container, (IAdornersProvider aspect, List<Adorner> adorners) => aspect.GetAdorners(adorners));
            highlightAdornerManager = new InnerAdornerManager(Container, (IAdornersProvider aspect, List<Adorner> adorners) => aspect.GetHighlightAdorners(adorners));
        }

        public IContainer Container { get; private set; }

        public Adorner CurrentAdorner { get; set; }

        public void ShowAdorners(IList<FrameworkElement> adorners)
        {
            adornerManager.ShowAdorners(adorners);
        }

        public void ShowAdorners(IList<Adorner> adorners)
        {
            adornerManager.ShowAdorners(adorners);
        }

        public void ShowElementsAdorners(IEnumerable<IDrawingElement> elements)
        {
            adornerManager.ShowElementsAdorners(elements);
        }

        public void HideAdorners()
        {
            adornerManager.HideAdorners();
        }

        public void ShowHighlightAdorners(IList<FrameworkElement> adorners)
        {
            highlightAdornerManager.ShowAdorners(adorners);
        }

        public void ShowHighlightAdorners(IList<Adorner> adorners)
        {
            highlightAdornerManager.ShowAdorners(adorners);
        }

        public void ShowHighlightElementsAdorners(IEnumerable<IDrawingElement> elements)
        {
            highlightAdornerManager.ShowElementsAdorners(elements);
        }

        public void HideHighlightAdorners()
        {
            highlightAdornerManager.HideAdorners();
        }

        private class InnerAdornerManager
        {
            /// <summary>
            /// getAction is later called with a resolved provider and an empty list that it is
            /// expected to fill.
            /// </summary>
            public InnerAdornerManager(IContainer container, Action<IAdornersProvider, List<Adorner>> getAction)
            {
                Container = container;
                GetAction = getAction;
            }
            
            private IContainer Container { get; set; }
            
            private Action<IAdornersProvider, List<Adorner>> GetAction { get; set; }

            private IViewService viewService;
            
            /// <summary>
            /// Resolved on first use and cached, so the container only needs to supply IViewService
            /// when adorners are first shown or hidden, not when the service is constructed.
            /// </summary>
            private IViewService ViewService
            {
                get
                {
                    if (viewService == null)
                    {
                        viewService = Container.Resolve<IViewService>();
                    }

                    return viewService;
                }
            }

            /// <summary>
            /// Read through ViewService on every access, so each add or remove uses the surface's
            /// current adorner canvas.
            /// </summary>
            private Canvas AdornersLayer
            {
                get
                {
                    return ViewService.ViewSurface.AdornersLayer;
                }
            }

            /// <summary>
            /// Elements this manager has placed on the canvas; they are the ones removed on the
            /// next call.
            /// </summary>
            private IList<FrameworkElement> adorners = new List<FrameworkElement>();

            public void ShowAdorners(IList<FrameworkElement> adorners)
            {
                // Old elements are removed before the new list is stored; reversing these steps
                // would leave the previous set on the canvas.
                foreach (var ad in this.adorners)
                {
                    AdornersLayer.Children.Remove(ad);
                }

                // The caller's list is stored as is, not copied, so whatever it holds at the next
                // call is what gets removed.
                this.adorners = adorners;

                foreach (var ad in adorners)
                {
                    AdornersLayer.Children.Add(ad);
                }
            }

            public void ShowAdorners(IList<Adorner> adorners)
            {
                // Each call builds fresh UI elements through CreateUIElement; the elements from
                // earlier calls are not reused.
                ShowAdorners(adorners.Select(ad => ad.CreateUIElement()).ToList());
            }

            public void ShowElementsAdorners(IEnumerable<IDrawingElement> elements)
            {
                var newAdorners = new List<Adorner>();

                foreach (var element in elements)
                {
                    // The provider is resolved with the drawing element as argument, and a fresh
                    // list is handed to the delegate for that element alone.
                    var aspect = Container.Resolve<IAdornersProvider>(element);
                    List<Adorner> localAdorners = new List<Adorner>();
                    GetAction(aspect, localAdorners);

                    foreach (var adorner in localAdorners)
                    {
                        newAdorners.Add(adorner);
                    }
                }

                // Adorners from all elements replace the current set in one step; an empty
                // sequence of elements clears the set.
                ShowAdorners(newAdorners);
            }

            public void HideAdorners()
            {
                // Hiding is the same as showing an empty list, so the stored list ends up empty
                // too.
                ShowAdorners(new List<FrameworkElement>());
            }
        }
    }
}
