/*
 * A status bar control that holds a designer model and hosts one panel that works on the same
 * model. Setting MasterModel fills the DesignerModelSource found for this control, but only when
 * that source exists and is still empty. Setting PanelContent binds the new panel's part model to
 * MasterModel and places the panel in the placeholder. Both static callbacks forward to
 * overridable instance handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Belrelio.Diagrams.UI
{
public partial class StatusBar : UserControl
	{
	public StatusBar ()
		{
		InitializeComponent ();
		}


	#region Dependency properties

	// Using a DependencyProperty as the backing store for MasterModel.  This enables animation, styling, binding, etc...
	public static readonly DependencyProperty MasterModelProperty =
		DependencyProperty.Register ( "MasterModel", typeof ( DesignerModel ), typeof ( StatusBar ), new PropertyMetadata ( OnMasterModelChanged ) );

	public DesignerModel MasterModel
		{
		get
			{
			return
				(DesignerModel) GetValue ( MasterModelProperty );
			}
		set
			{
			SetValue ( MasterModelProperty, value );
			}
		}


	/// <summary>
	/// Only the first non-null model reaches the source; for example, setting model A and then
	/// model B keeps A, and a later reset to null changes nothing.
	/// </summary>
	protected virtual void OnMasterModelChanged ( DesignerModel newValue, DesignerModel oldValue )
		{
		DesignerModelSource designerModelModelSource = Belrelio.ModelHelper.GetModelSource<DesignerModelSource> ( this );

		if ( designerModelModelSource != null && designerModelModelSource.Model == null && newValue != null )
			designerModelModelSource.Model = newValue;
		}

	static void OnMasterModelChanged ( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
		StatusBar statusBar = d as StatusBar;
		statusBar.OnMasterModelChanged ( (DesignerModel) e.NewValue, (DesignerModel) e.OldValue );
		}
	#endregion Dependency properties



	#region Dependency properties

	// Using a DependencyProperty as the backing store for PanelContent.  This enables animation, styling, binding, etc...
	public static readonly DependencyProperty PanelContentProperty =
		DependencyProperty.Register ( "PanelContent", typeof ( FrameworkElement ), typeof ( StatusBar ), new PropertyMetadata ( OnPanelContentChanged ) );


	public FrameworkElement PanelContent
		{
		get
			{
			return
				(FrameworkElement) GetValue ( PanelContentProperty );
			}
		set
			{
			SetValue ( PanelContentProperty, value );
			}
		}


	protected virtual void OnPanelContentChanged ( FrameworkElement newValue, FrameworkElement oldValue )
		{
		// The binding goes through this control's MasterModel property, so the panel follows any
		// later change to it.
		BindingHelper.SetBinding ( newValue, ViewModel.PartModelProperty, "MasterModel", null, this, System.Windows.Data.BindingMode.OneWay );
		statusPanelPlaceholder.Content = newValue;
		}

	static void OnPanelContentChanged ( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
		StatusBar statusBar = d as StatusBar;
		statusBar.OnPanelContentChanged ( (FrameworkElement) e.NewValue, (FrameworkElement) e.OldValue );
		}
	#endregion Dependency properties
	}
}
