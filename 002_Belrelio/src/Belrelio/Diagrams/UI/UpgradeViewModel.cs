/*
 * Carries the upgrade screen's settings: ModelForm reads ShowActionBar and ShowBackButton, both
 * false here, while Result is always true.
 */
using Belrelio.SaaS;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// Represents Licensing view model
    /// </summary>
    public class UpgradeViewModel : ViewModel
    {
        public UpgradeViewModel(IContainer container)
            : base(container)
        {
            Result = true;
        }

        public bool ShowActionBar { get;  }

        public bool ShowBackButton { get; }

        public bool Result { get; }
    }
}
