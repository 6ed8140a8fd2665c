/*
 * Builds the designer shell from parts passed to the constructor: a toolbar and a status bar put
 * into their placeholders, extra ribbon tabs merged into the toolbar's ribbon, zero-sized hot-key
 * providers and a watermark. The toolbar, the status bar and the hot-key providers are bound
 * one-way with an empty path so they follow the same model. The ribbon found in the toolbar is
 * kept in a field. Once the layout root loads, it is wrapped in a RibbonService and registered in
 * the model's container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Belrelio.Drawing.UI;
using Divelements.SandRibbon;

namespace Belrelio.Diagrams.UI
{
public partial class DesignerControl : UserControl
	{
	/// <summary>
	/// Stays null when no toolbar is given or the toolbar has no element named "ribbon"; tab
	/// merging and ribbon service registration are then both skipped.
	/// </summary>
	private Ribbon ribbon;

	public DesignerControl ( Control toolBar, StatusBar statusBar, Control[] ribbonTabs, Control[] hotKeysProviders, bool showTabs, bool showTooWindows, FrameworkElement watemark = null )
		{

		InitializeComponent ();

		tabsListBox.Visibility = showTabs ? Visibility.Visible : Visibility.Collapsed;

		if ( toolBar != null )
			{
			toolBar.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			toolBar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			BindingHelper.SetBinding ( toolBar, ViewModel.PartModelProperty, "", null, null, System.Windows.Data.BindingMode.OneWay );

			toolBarPlaceholder.Children.Add ( toolBar );
			// The ribbon has to be found here, before the tab merge further down, because that
			// merge adds tabs only to this ribbon.
			ribbon = toolBar.FindName ( "ribbon" ) as Ribbon;
			}

		if ( statusBar != null )
			{
			statusBar.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			statusBar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			BindingHelper.SetBinding ( statusBar, StatusBar.MasterModelProperty, "", null, null, System.Windows.Data.BindingMode.OneWay );

			statusPlaceholder.Children.Add ( statusBar );
			}

		// With tool windows off, the splitter and the right panel collapse, and grid columns 1 and
		// 2 get zero width so that column 0 takes the whole width.
		if ( !showTooWindows )
			{
			splitter.Visibility = Visibility.Collapsed;
			rightPanel.Visibility = Visibility.Collapsed;
			mainContainer.ColumnDefinitions [ 1 ].Width = new GridLength ( 0 );
			mainContainer.ColumnDefinitions [ 2 ].Width = new GridLength ( 0 );
			}

		if ( ribbonTabs != null && ribbon != null ) // здесь по идее ribbon может (не должна) быть нулем
			{
			List<RibbonTab> ribbonTabsl = new List<RibbonTab> ();

			foreach ( Control ribbonTabControl in ribbonTabs )
				{
				Ribbon controlRibbon = ribbonTabControl.FindName ( "ribbon" ) as Ribbon;
				if ( controlRibbon != null )
					{
					foreach ( RibbonTab tab in controlRibbon.Tabs )
						ribbonTabsl.Add ( tab );
					controlRibbon.Tabs.Clear ();
					}
				}

			foreach ( RibbonTab ribbonTab in ribbonTabsl )
				{
				if ( ribbonTab.Resources.Contains ( "ModelSource" ) )
					BindingHelper.SetBinding ( ribbonTab, ViewModel.PartModelProperty, "", null, null, System.Windows.Data.BindingMode.OneWay );

				ribbon.Tabs.Add ( ribbonTab );
				}
			}

		// Hot-key providers join the layout root so they are in the tree, but at zero size, with
		// no hit testing and no tab stop they cannot be seen, clicked or focused; their
		// HotKeyManager, if one is present, targets this control.
		if (hotKeysProviders != null)
			foreach ( Control hotKeysProvider in hotKeysProviders )
				{
				LayoutRoot.Children.Add ( hotKeysProvider );
				hotKeysProvider.IsHitTestVisible = false;
				hotKeysProvider.IsTabStop = false;
				hotKeysProvider.Width = 0;
				hotKeysProvider.Height = 0;
				BindingHelper.SetBinding ( hotKeysProvider, ViewModel.PartModelProperty, "", null, null, System.Windows.Data.BindingMode.OneWay );

				HotKeyManager hotKeyManager = hotKeysProvider.Resources [ "hotKeyManager" ] as HotKeyManager;

				if ( hotKeyManager != null )
					hotKeyManager.Target = this;
				}

		// A null watermark leaves the container empty.
		watermarkContainer.Content = watemark;
		}

	/// <summary>
	/// Registers the ribbon service in the container of the DesignerModel that ModelHelper finds
	/// for this control; nothing is registered when no ribbon was found.
	/// </summary>
	void LayoutRoot_Loaded ( object sender, RoutedEventArgs e )
		{
		if ( ribbon != null )
			( ModelHelper.GetModel<DesignerModel> ( this ).Container as Belrelio.Container ).RegisterInstance ( typeof ( Belrelio.Drawing.IRibbonService ), new RibbonService ( ribbon ) );
		}
	}
}
