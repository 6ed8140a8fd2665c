/*
 * Chooses a DataTemplate for a ParameterType from a list of pairs that link a type to a template.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Belrelio.Drawing
{
    public class ParameterTypeTemplate
    {
        public ParameterType ParameterType { get; set; }

        public DataTemplate DataTemplate { get; set; }
    }

    public class ParameterTypeTemplateConverter : ValueConverter<DataTemplate, ParameterType>
    {
        /// <summary>
        /// Searches in list order; the first pair with an equal ParameterType wins, and null comes
        /// back when none matches or the list is empty.
        /// </summary>
        public override DataTemplate Convert(ParameterType value)
        {
            foreach (var t in Templates)
            {
                if (t.ParameterType == value)
                {
                    return t.DataTemplate;
                }
            }

            return null;
        }

        public List<ParameterTypeTemplate> Templates { get; } = new List<ParameterTypeTemplate>();
    }

}
