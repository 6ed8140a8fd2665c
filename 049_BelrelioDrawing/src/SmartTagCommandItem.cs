/*
 * Pairs a caption and an image name with an ICommand for a smart tag. The Action constructors wrap
 * the action in a DelegateCommand, and the two-argument one passes an empty image name. Visit
 * hands this item to the visitor's overload for this type.
 */
namespace Belrelio.Drawing
{
    using System.Windows.Input;

    public sealed class SmartTagCommandItem : SmartTagItem
    {
        private ICommand command;

        /// <summary>
        /// Shared by the public constructors; it sets only the caption and the image name.
        /// </summary>
        private SmartTagCommandItem(string caption, string imageName)
        {
            Caption = caption;
            ImageName = imageName;
        }

        public SmartTagCommandItem(string caption, string imageName, ICommand command)
            : this(caption, imageName)
        {
            this.command = command;
        }

        public SmartTagCommandItem(string caption, string imageName, System.Action action)
            : this(caption, imageName)
        {
            command = new DelegateCommand(action);
        }
       
        public SmartTagCommandItem (string caption, System.Action action):
            this(caption, "", action)
        {
        }

        public string Caption { get; private set; }

        public string ImageName { get; private set; }

        public ICommand Command { get { return command; } }

        public override void  Visit(ISmartTagVisitor visitor)
        {
 	        // Double dispatch: the visitor's overload for SmartTagCommandItem is chosen at compile
 	        // time.
 	        visitor.Visit(this);
        }
    }
}
