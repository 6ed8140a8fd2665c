/*
 * Moves ribbon tabs defined in separate controls onto one shared Ribbon and records them by name.
 * It also adds editing contexts to that ribbon and activates or deactivates them by the reference
 * given when they were added. IsTabRegistered only knows tabs added through AddTab.
 */
namespace Belrelio.Drawing.UI
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Divelements.SandRibbon;

    public class RibbonService : IRibbonService
    {
        private Dictionary<string, RibbonTab> tabs = new Dictionary<string, RibbonTab>();

        public RibbonService(Ribbon ribbon)
        {
            this.Ribbon = ribbon;
        }

        private Ribbon Ribbon { get; set; }

        public bool IsTabRegistered(string tabName)
        {
            return this.tabs.ContainsKey(tabName);
        }

        public void AddTab(string tabName, Control tabControl)
        {
            // The control must contain an element named ribbonTab whose parent is a Ribbon. The
            // tab is removed from that ribbon before being added to the shared one, because a WPF
            // element can have only one logical parent.
            var tab = tabControl.FindName("ribbonTab") as RibbonTab;
            (tab.Parent as Ribbon).Tabs.Remove(tab);
            tab.Name = tabName;
            this.Ribbon.Tabs.Add(tab);
            // Dictionary.Add throws on a duplicate tab name, and by then the tab is already on the
            // ribbon.
            this.tabs.Add(tabName, tab);
        }

        public void ActivateContext(string contextReference)
        {
            this.Ribbon.EditingContexts[contextReference].Activate(EditingContextActivateMode.ActivateOrShowTabs);
        }

        public void DeactivateContext(string contextReference)
        {
            this.Ribbon.EditingContexts[contextReference].Deactivate();
        }

        public void AddEditingContext(string contextReference, string text)
        {
            this.AddEditingContext(contextReference, text, 1);
        }

        /// <summary>
        /// Level 1 gives orange, level 2 magenta, and any other value, such as 0 or 3, blue. The
        /// two-argument overload passes level 1.
        /// </summary>
        public void AddEditingContext(string contextReference, string text, int level)
        {
            Color color;
            switch (level)
            {
                case 1:
                    color = Colors.Orange;
                    break;
                case 2:
                    color = Colors.Magenta;
                    break;
                default:
                    color = Colors.Blue;
                    break;
            }

            this.Ribbon.EditingContexts.Add(new EditingContext { Reference = contextReference, Text = text, Color = color });
        }
    }
}
