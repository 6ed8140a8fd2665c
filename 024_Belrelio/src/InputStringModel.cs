/*
 * A dialog model asks for a string. Navigate copies the input, prompt and title from its Link, and
 * Ok or Cancel record the choice in Canceled, set ModalResult to the model itself and close it.
 */
namespace Belrelio
{
    public class InputStringModel : NavigationModel
    {
        public InputStringModel(IContainer container) : base(container)
        { }
        public class Link : ModelLink<InputStringModel>
        {
            public string Input { get; set; }
            public string Title { get; set; }
            public string Promt { get; set; }

        }

        public override void Navigate(ModelLink link)
        {
            // Navigate expects a Link; a null link or another link type leaves tlink null, and the
            // next line throws.
            var tlink = link as Link;
            Input = tlink.Input;
            Promt = tlink.Promt;
            Title = tlink.Title;
        }

        private string input;
        public string Input
        {
            get { return input; }
            set
            {
                // PropertyChanged fires only when the value actually changes.
                if (input != value)
                {
                    input = value;
                    RaisePropertyChanged("Input");
                }
            }
        }

        private string promt;
        public string Promt
        {
            get { return promt; }
            set
            {
                if (promt != value)
                {
                    promt = value;
                    RaisePropertyChanged("Promt");
                }
            }
        }

        public bool Canceled { get; private set; }

        [Command]
        public void Ok()
        {
            Canceled = false;
            // The result is the model itself, so the caller reads Input and Canceled from it.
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
}
