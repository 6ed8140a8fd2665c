/*
 * A ribbon control that builds its own ribbon out of the tabs of a home-tab control and passes the
 * chosen diagram's model on to a model source. The constructor takes the tabs out of the ribbon
 * named "ribbon" in each host control and adds them to this control's ribbon. Setting
 * DiagramComponent runs the static change callback, which forwards to the virtual handler; that
 * handler writes the provider's Model, or null, into the DesignerModelSource found for this
 * control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Belrelio.Diagrams.Model;
using Belrelio.Diagrams.UI;
using Divelements.SandRibbon;

namespace Belrelio.Diagrams.Components
{
public partial class DiagramRibbon : UserControl
	{
	public DiagramRibbon ()
		{
		InitializeComponent ();

		Ribbon.ActivateProduct ( "SANDRIBBON_LICENSE_KEY_PLACEHOLDER" );

		// Each entry is a host control whose markup holds a Ribbon named "ribbon"; only its tabs
		// are kept, not the host itself.
		List<UserControl> tabControls = new List<UserControl> {(new HomeRibbonTab ()) };

		if ( tabControls != null && ribbon != null ) // здесь по идее ribbon может (не должна) быть нулем
			{
			List<RibbonTab> ribbonTabs = new List<RibbonTab> ();

			foreach ( UserControl ribbonTabControl in tabControls )
				{
				Ribbon controlRibbon = ribbonTabControl.FindName ( "ribbon" ) as Ribbon;
				if ( controlRibbon != null )
					foreach ( RibbonTab tab in controlRibbon.Tabs )
						ribbonTabs.Add ( tab );
				// The tabs are copied to a list before the source collection is cleared, so that
				// collection is not changed while it is being enumerated, and each tab leaves its
				// old ribbon before it is added below.
				controlRibbon.Tabs.Clear ();
				}

			foreach ( RibbonTab ribbonTab in ribbonTabs )
				{
				// Only tabs that declare a ModelSource resource get their part model bound,
				// one-way, with an empty path and no explicit source.
				if ( ribbonTab.Resources.Contains ( "ModelSource" ) )
					BindingHelper.SetBinding ( ribbonTab, ViewModel.PartModelProperty, "", null, null, System.Windows.Data.BindingMode.OneWay );

				ribbon.Tabs.Add ( ribbonTab );
				}
			}
		}


		private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
		{

		}

		#region Dependency properties

	// Using a DependencyProperty as the backing store for DiagramComponent.  This enables animation, styling, binding, etc...
	public static readonly DependencyProperty DiagramComponentProperty =
		DependencyProperty.Register ( "DiagramComponent", typeof(IDesignerModelProvider), typeof(DiagramRibbon), new PropertyMetadata (OnDiagramComponentChanged) );


	public IDesignerModelProvider DiagramComponent
		{
		get
			{
			return
				(IDesignerModelProvider) GetValue ( DiagramComponentProperty );
			}
		set
			{
			SetValue ( DiagramComponentProperty, value );
			}
		}


	/// <summary>
	/// A null provider clears the model source's model instead of leaving the old model in place.
	/// </summary>
	protected virtual void OnDiagramComponentChanged ( IDesignerModelProvider newValue, IDesignerModelProvider oldValue )
		{
		ModelHelper.GetModelSource <DesignerModelSource>(this).Model = newValue != null ? newValue.Model : null;
		}

	static void OnDiagramComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		DiagramRibbon diagramRibbon = d as DiagramRibbon;
		diagramRibbon.OnDiagramComponentChanged ( (IDesignerModelProvider)e.NewValue, (IDesignerModelProvider)e.OldValue );
		}
	#endregion Dependency properties
	}
}
