/*
 * Navigation model for a progress dialog that shows a message taken from its link or a localized
 * fallback, together with its model source type.
 */
namespace Belrelio
{
    public class ProgressModel : NavigationModel
    {
        string message;

        public ProgressModel(IContainer container)
            : base(container)
        {
        }

        public override void Navigate(ModelLink link)
        {
            Link progressLink = link as Link;

            // Expects a ProgressModel.Link; an empty or whitespace message falls back to the
            // Dialogs/PleaseWait string with a default text.
            if (!string.IsNullOrWhiteSpace(progressLink.Message))
                Message = progressLink.Message;
            else
                Message = LocalizationManager.GetString("Dialogs", "PleaseWait", "Please wait...");
        }

        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }

        public class Link : ModelLink<ProgressModel>
        {
            public string Message { get; set; }
        }
    }

    public class ProgressModelSource : ModelSource<ProgressModel>
    {
    }
}
