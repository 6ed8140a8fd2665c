using System;

namespace Belrelio.Core
{
    /// <summary>
    /// Marks a form's property or field that Form stores in the activity's state bundle under its
    /// own name and reads back on restore.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SaveStateAttribute : Attribute
    {
    }
}
