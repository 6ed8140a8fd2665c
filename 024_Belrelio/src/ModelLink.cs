/*
 * Base types for navigation links, the generic one tied to a NavigationModel type.
 */
using System.Windows;

namespace Belrelio
{
    public abstract class ModelLink
    {
    }

    public abstract class ModelLink<T> : ModelLink
        where T : NavigationModel
    {
    }
}
