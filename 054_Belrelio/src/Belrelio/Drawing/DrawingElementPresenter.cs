/*
 * Displays an IDrawingElement by building a XamlSceneBuilder for it and hosting the builder's root
 * canvas as this canvas's only child. Setting DrawingElement or loading the control rebuilds the
 * scene. Loading and unloading switch the builder's invalidation on and off, so it follows whether
 * the control is in the visual tree.
 */
using Belrelio.Drawing.Xaml;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;


namespace Belrelio.Drawing
{
    public class DrawingElementPresenter :Canvas
    {
        public DrawingElementPresenter ()
        {
            // On load the scene is rebuilt with force, then invalidation is switched on and an
            // update is pushed, because a builder created before loading starts with invalidation
            // off.
            Loaded += (e, f) =>
                      {
                          Prepare (true);

                          if (builder != null)
                          {
                              builder.IsInvalidationEnabled = true;

                              builder.Update ();
                          }
                      };
         
            Unloaded += (e, f) =>
                        {
                            if (builder != null)
                            {
                                builder.IsInvalidationEnabled = false;
                            }
                        };
        }

        public static readonly DirectProperty<DrawingElementPresenter,IDrawingElement> DrawingElementProperty =AvaloniaProperty.RegisterDirect<DrawingElementPresenter,IDrawingElement> (nameof(DrawingElement),o=>o.DrawingElement,
                                          (o,v)=>o.DrawingElement = v,defaultBindingMode:BindingMode.OneWay);


        public IDrawingElement DrawingElement
        {
            get => _drawingElement;
            set
            {
                // SetAndRaise returns true only when the value actually changed, so assigning the
                // same element again does not rebuild.
                if (SetAndRaise (DrawingElementProperty,ref _drawingElement,value))
                {
                    Prepare (true);
                }
            }
        }

        private IDrawingElement _drawingElement;
        private XamlSceneBuilder builder;

        /// <summary>
        /// Without force, this rebuilds only when the current element differs from the one shown;
        /// the old builder is detached and its canvas removed before a new one is made.
        /// </summary>
        private void Prepare (bool force = false)
        {
            var e = DrawingElement;

            if (e != visibleElement || force)
            {
                if (builder != null)
                {
                    builder.IsInvalidationEnabled = false;
                    builder = null;

                    Children.Clear ();
                }

                visibleElement = null;
                visibleElement = e;
              
                if (e != null)
                {
                    builder = new  XamlSceneBuilder (e,true);
                    builder.AutoUpdate = true;
                    builder.IsInvalidationEnabled = IsLoaded;

                    builder.Update ();

                    Children.Add (builder.RootCanvas);
                }
            }
        }
        private IDrawingElement visibleElement;
    }
}
