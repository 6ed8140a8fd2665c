/*
 * A modal view model for entering a line of text: navigation copies the input text and title from
 * its Link, and Ok or Cancel records the outcome, sets itself as the modal result and closes.
 */
namespace Belrelio
{
    public class InputTextModel : NavigationModel
    {
        public class Link : ModelLink<InputTextModel>
        {
            public string Input { get; set; }
            public string Title { get; set; }
        }

        private string input;
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                // The change event fires only on a real change.
                if (input != value)
                {
                    input = value;
                    RaisePropertyChanged("Input");
                }
            }
        }

        public bool Canceled { get; private set; }

        public InputTextModel(IContainer container)
            : base(container)
        {
        }

        public override void Navigate(ModelLink link)
        {
            // A link of any other type gives null here and a NullReferenceException on the next
            // line.
            var modelLink = link as Link;
            Input = modelLink.Input;
            Title = modelLink.Title;
        }

        [Command]
        public void Ok()
        {
            Canceled = false;
            // The model itself is the result, so Input and Canceled are read from it after
            // closing.
            ModalResult = this;
            Close();
        }

        [Command]
        public void Cancel()
        {
            Canceled = true;
            ModalResult = this;
            Close();
        }
    }

    public class InputTextModelSource : ModelSource<InputTextModel>
    {
    }
}
