/*
 * Class attribute holding a link type, fixed at construction because its setter is private.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Ink;

namespace Belrelio
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Attribute
    {
        public ViewAttribute(Type linkType)
        {
            LinkType = linkType;
        }

        public Type LinkType { get; private set; }
    }
}
