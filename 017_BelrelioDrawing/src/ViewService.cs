using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Holds the active tool and the drawing view model, and raises property-change notifications
    /// for both. Switching tools switches off the outgoing tool before switching on the incoming
    /// one, so tool subscriptions never overlap.
    /// </summary>
    public class ViewService : Observable
    {
        private Tool tool;

        private DrawingViewModel viewModel;

        public ViewService(IContainer container)
        {
            Container = container;
        }

        public Tool Tool
        {
            get
            {
                return tool;
            }
            set
            {
                // Assigning the current tool again does nothing. A different value must not be
                // null, and the check comes before the old tool is switched off, so a rejected
                // null leaves the current tool running.
                if (tool != value)
                {
                    if (value == null)
                    {
                        throw new ArgumentNullException();
                    }

                    // On the first assignment there is no previous tool to switch off.
                    if (tool != null)
                    {
                        tool.SwitchOff();
                    }

                    tool = value;
                    // SwitchOn runs before the notification, so listeners see a tool that is
                    // already active.
                    tool.SwitchOn();
                    RaisePropertyChanged(nameof(Tool));
                }
            }
        }

        public DrawingViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                if (viewModel != value)
                {
                    viewModel = value;
                    RaisePropertyChanged(nameof(ViewModel));
                }
            }
        }

        public IContainer Container
        {
            get;
            private set;
        }
    }
}
