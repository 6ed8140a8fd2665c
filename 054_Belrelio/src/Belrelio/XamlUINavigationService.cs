/*
 * Maps view-model types to control types and shows view models as FluentAvalonia task dialogs.
 * ShowModal creates the routed control, wraps it in a dialog bound to the model, adds the model's
 * own buttons, and pushes the dialog onto a stack of open modals; CloseModal hides the topmost
 * one. Model buttons carry a marker result that cancels closing, so they run their command and
 * leave the dialog open. Any other close removes that dialog from the stack wherever it sits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Belrelio.Core.Mvvm;
using FluentAvalonia.UI.Controls;


namespace Belrelio
{
    public class XamlUINavigationService :IUINavigationService
    {
        /// <summary>
        /// Keyed by the exact runtime model type; adding the same type twice throws, and showing a
        /// model with no route throws on lookup.
        /// </summary>
        private readonly Dictionary<Type,Type> _routes = new ( );
        private readonly Stack<FATaskDialog>     _modalStack = new ( );

        /// <summary>
        /// Marker result given to every model-defined button and compared by reference in the
        /// Closing handler.
        /// </summary>
        private static readonly object SpecialResult = new ();

        public XamlUINavigationService (TopLevel topLevel)
        {
            TopLevel = topLevel;
        }

        public TopLevel TopLevel { get; }

        public void AddRoute (Type modelType,Type controlType)
        {
            _routes.Add (modelType,controlType);
        }

        public void Navigate (ViewModel model)
        {
            var controlType = _routes[model.GetType ()];

            throw new NotImplementedException ();
        }

        public Task ShowModal (ViewModel model)
        {
            // The routed type needs a public parameterless constructor; a type that is not a
            // Control leaves the dialog content null.
            var control = Activator.CreateInstance (_routes[model.GetType ()]) as Control;
            var dialog  = new FATaskDialog ()
                          {
                              XamlRoot = TopLevel,
                              Header = (model as IViewModelWithTitle)?.Title ?? "",
                              ShowProgressBar = false,
                              Content = control,                              
                              DataContext = model
                          };

            if (model is IViewModelWithButtons buttons)
            {
                var buttonList = new List<FATaskDialogButton> ();

                foreach (var descriptor in buttons.GetButtons ())
                {
                    buttonList.Add (new FATaskDialogButton
                                    {
                                        Text = descriptor.Caption,
                                        Command = descriptor.Command,
                                        IsDefault = descriptor.IsDefault,
                                        DialogResult = SpecialResult
                                    });
                }
                dialog.Buttons = buttonList;
            }

            dialog.Closing += (o, args) =>
                              {
                                  args.Cancel = args.Result == SpecialResult;
                                  if (!args.Cancel)
                                      RemoveFromStack (dialog);
                              };

            
            _modalStack.Push (dialog);
            return dialog.ShowAsync (true);
        }

        /// <summary>
        /// Drains the stack, keeps every entry except this dialog, then pushes them back, which
        /// restores their original order; this is needed because the closed dialog may not be on
        /// top.
        /// </summary>
        private void RemoveFromStack (FATaskDialog dialog)
        {
            var rest = new Stack<FATaskDialog> ();
            while (_modalStack.Count > 0)
            {
                var top = _modalStack.Pop ();
                if (top != dialog)
                    rest.Push (top);
            }
            while (rest.Count > 0)
                _modalStack.Push (rest.Pop ());
        }

        public void GoBack ()
        {
            throw new NotImplementedException ();
        }

        public void CloseModal ()
        {
            // Hides the most recently shown dialog; Pop throws if no modal is open.
            _modalStack.Pop ().Hide ();
        }
    }
}
