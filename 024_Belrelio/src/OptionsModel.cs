/*
 * A modal picker: Navigate copies the options and title from its Link, the view binds Options and
 * SelectedOption, and Select, Ok or Cancel end the dialog. Each of the three commands sets
 * Canceled, stores the model itself as ModalResult and closes, so the caller reads the choice from
 * SelectedOption, SelectedIndex and Canceled on the returned model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Belrelio
{
    /// <summary>
    /// Represents a model for selecting an item from the list of items.
    /// </summary>
    public class OptionsModel : NavigationModel
    {
        public OptionsModel(IContainer container)
            : base(container)
        {
        }

        public override void Navigate(ModelLink link)
        {
            Link nav = link as Link;
            // The link must be an OptionsModel.Link with non-null Options, otherwise this line
            // throws. Copying into a new list gives a fresh instance, so the Options setter always
            // raises its change notification.
            this.Options = new List<object>(nav.Options);
            this.Title = nav.Title;
        }

        /// <summary>
        /// Gets a available options.
        /// </summary>
        public IList<object> Options
        {
            get { return this.options; }
            private set
            {
                if (this.options != value)
                {
                    this.options = value;
                    this.RaisePropertyChanged("Options");
                }
            }
        }

        /// <summary>
        /// Gets or sets a selected option.
        /// </summary>
        public object SelectedOption
        {
            get { return this.selectedOption; }
            set
            {
                if (this.selectedOption != value)
                {
                    this.selectedOption = value;
                    this.RaisePropertyChanged("SelectedOption");
                }
            }
        }

        public int SelectedIndex
        {
            // -1 when nothing is selected or the selection is not in the list; Options must be set
            // first.
            get { return this.Options.IndexOf(this.selectedOption); }
        }

        public bool Canceled { get; private set; }


        [Command]
        public void Select(object option)
        {
            this.SelectedOption = option;
            this.Ok();
        }

        [Command]
        public void Ok()
        {
            this.Canceled = false;
            this.ModalResult = this;
            this.Close();
        }

        [Command]
        public void Cancel()
        {
            this.Canceled = true;
            this.ModalResult = this;
            this.Close();
        }

        private IList<object> options;
        private object selectedOption;

        public class Link : ModelLink<OptionsModel>
        {
            public IEnumerable<object> Options { get; set; }
            public string Title { get; set; }
        }
    }
}
