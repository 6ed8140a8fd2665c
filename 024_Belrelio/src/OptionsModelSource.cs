/*
 * Specializes ModelSource for OptionsModel without adding members.
 */
namespace Belrelio
{
    public class OptionsModelSource : ModelSource<OptionsModel>
    {

    }
}
