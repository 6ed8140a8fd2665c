/*
 * Smart-tag entries use double dispatch: each item's Visit calls the visitor overload for its own
 * type, so visitors handle command items and separators separately. Command items carry a caption,
 * an image name and an ICommand. The Action constructor also wraps the action in a
 * DelegateCommand.
 */
using System;
using System.Windows.Input;

namespace Belrelio.Drawing
{
    public sealed class SmartTagCommandItem : SmartTagItem
    {
        /// <summary>
        /// Shared by the public constructors, which set Command and Action afterwards.
        /// </summary>
        private SmartTagCommandItem(string caption, string imageName)
        {
            Caption = caption;
            ImageName = imageName;
        }

        public SmartTagCommandItem(string caption, string imageName, ICommand command):this(caption, imageName)
        {
            Command = command;
        }

        public SmartTagCommandItem(string caption, string imageName, Action action)
            : this(caption, imageName)
        {
            Action = action;
            Command = new DelegateCommand(action);
        }

        /// <summary>
        /// Uses an empty image name.
        /// </summary>
        public SmartTagCommandItem(string caption, Action action):this(caption, "", action)
        {
        }
        public string Caption { get; private set; }
        public string ImageName { get; private set; }
        public Action Action { get; private set; }
        public ICommand Command { get; private set; }

        public override void Visit(ISmartTagVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public abstract class SmartTagItem
    {
        public abstract void Visit(ISmartTagVisitor visitor);
    }

    public sealed class SmartTagSeparatorItem : SmartTagItem
    {
        public override void Visit(ISmartTagVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
