/*
 * Backs a modal dialog for editing an element hyperlink. Navigate seeds the URL and target from
 * the link's hyperlink, or from defaults when there is none. Ok packs the edited values into a new
 * ElementHyperlink, while Cancel only flags the outcome. Both set ModalResult to this model before
 * closing, so the caller reads Canceled and Result from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class EditHyperlinkModel : NavigationModel
    {
        public class Link : ModelLink<EditHyperlinkModel>
        {
            public ElementHyperlink Hyperlink { get; set; }
        }

        public EditHyperlinkModel(IContainer container)
            : base(container)
        {
            Title = LocalizationManager.GetString("Models", "EditHyperlink", "Edit Hyperlink");
        }

        /// <summary>
        /// The incoming link is expected to be this model's Link type. A missing hyperlink resets
        /// the fields to an empty URL and a new-window target, so nothing from an earlier edit
        /// carries over.
        /// </summary>
        public override void Navigate(ModelLink link)
        {
            var propertyLink = link as Link;
            if (propertyLink.Hyperlink != null)
            {
                Url = propertyLink.Hyperlink.Url;
                Target = propertyLink.Hyperlink.Target;
            }
            else
            {
                Url = String.Empty;
                Target = HyperlinkTarget.NewWindow;
            }
        }

        private string url;
        /// <summary>
        /// Raises Url change notifications only when the value actually differs.
        /// </summary>
        public string Url 
        {
            get
            {
                return url;
            }
            set
            {
                if (url != value)
                {
                    url = value;
                    RaisePropertyChanged("Url");
                }
            }
        }

        private HyperlinkTarget target;
        public HyperlinkTarget Target 
        {
            get
            {
                return target;
            }
            set
            {
                if (target != value)
                {
                    target = value;
                    RaisePropertyChanged("Target");
                }
            }
        }

        private List<BindItem<HyperlinkTarget>> targets;
        /// <summary>
        /// Built on first read: each target is paired with its localized label for the dialog's
        /// choice list.
        /// </summary>
        public List<BindItem<HyperlinkTarget>> Targets 
        { 
            get
            {
                if (targets == null)
                {
                    targets = new List<BindItem<HyperlinkTarget>>()
                    {
                        new BindItem<HyperlinkTarget>(HyperlinkTarget.NewWindow, LocalizationManager.GetString("Dialogs", "OpenInNewWindow", "Open in new window")),
                        new BindItem<HyperlinkTarget>(HyperlinkTarget.Self, LocalizationManager.GetString("Dialogs", "OpenInCurrentWindow", "Open in current window")),
                    };
                }
                return targets;
            }
        }

        /// <summary>
        /// Set only by Ok, and always to a fresh object rather than the hyperlink passed in, so the
        /// original stays unchanged until the caller applies the result.
        /// </summary>
        public ElementHyperlink Result { get; private set; }

        public bool Canceled { get; private set; }

        [Command]
        public void Ok()
        {
            Canceled = false;
            // The caller receives this model as the modal result and checks Canceled before
            // reading Result.
            ModalResult = this;
            Result = new ElementHyperlink()
            {
                Url = Url,
                Target = Target
            };
            Close();
        }

        [Command]
        public void Cancel()
        {
            // Result is not touched here, so callers must go by Canceled.
            Canceled = true;
            ModalResult = this;
            Close();
        }
    }

    public class EditHyperlinkModelSource : ModelSource<EditHyperlinkModel>
    {
    }
}
