/*
 * Menu item model built on the visitor pattern: each sealed item type calls back the IMenuVisitor
 * overload for its own type, so a menu adapter can handle separators and command items without
 * casts. A command item carries a caption, an ICommand, an optional parameter, an icon name and an
 * optional Selected predicate for checkmarks.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Views;

namespace Belrelio.Core
{
    public abstract class MenuItemBase
    {
        public abstract void Visit(IMenuVisitor visitor);
    }

    public sealed class MenuItemCommand : MenuItemBase
    {
        public MenuItemCommand(string caption, ICommand command, object parameter = null, Func<bool> selected = null, string imageName = "")
        {
            this.Caption = caption;
            this.Command = command;
            this.CommandParameter = parameter;

            this.Selected = selected;
            this.ImageName = imageName;
        }

        public string ImageName { get; private set; }
        public string Caption { get; private set; }

        public ICommand Command { get; private set; }
        /// <summary>
        /// Optional; when it is null, the menu adapter never shows the item as selected.
        /// </summary>
        public Func<bool> Selected { get; private set; }

        public object CommandParameter { get; private set; }

        public bool Checkable { get; set; }

        /// <summary>
        /// A checkable item that closes the menu when picked, as a plain command does.
        /// </summary>
        public bool CloseOnClick { get; set; }

        public override void Visit(IMenuVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public sealed class MenuSeparator : MenuItemBase
    {
        public override void Visit(IMenuVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public interface IMenuVisitor
    {
        void Visit(MenuSeparator item);
        void Visit(MenuItemCommand item);
    }
}
