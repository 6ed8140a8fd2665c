/*
 * Turns a FillPattern into a WPF brush through XamlFillPatternVisitor at a 100 by 100 size; null
 * stays null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class FillConverter : ValueConverter<Brush, FillPattern>
    {
        public override Brush Convert(FillPattern value)
        {
            if(value != null)
            {
                return XamlFillPatternVisitor.GetBrush(value, 100, 100);
            }else
            {
                return null;
            }
        }
    }
}
