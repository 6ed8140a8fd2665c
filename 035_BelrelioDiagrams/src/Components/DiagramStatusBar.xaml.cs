/*
 * A status bar control that feeds the model of the assigned diagram component to its inner
 * statusBar element. Setting DiagramComponent runs the static callback, which forwards to the
 * virtual handler. That handler assigns the provider's Model to the inner MasterModel, or null
 * when the provider is cleared.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Belrelio.Diagrams.UI;

namespace Belrelio.Diagrams.Components
{
public partial class DiagramStatusBar : UserControl
	{
	public DiagramStatusBar ()
		{
		InitializeComponent ();
		}


	#region Dependency properties

	// Using a DependencyProperty as the backing store for DiagramComponent.  This enables animation, styling, binding, etc...
	public static readonly DependencyProperty DiagramComponentProperty =
		DependencyProperty.Register ( "DiagramComponent", typeof ( IDesignerModelProvider ), typeof ( DiagramStatusBar ), new PropertyMetadata ( OnDiagramComponentChanged ) );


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


	protected virtual void OnDiagramComponentChanged ( IDesignerModelProvider newValue, IDesignerModelProvider oldValue )
		{
		statusBar.MasterModel = newValue != null ? newValue.Model : null;
		}

	/// <summary>
	/// Property metadata needs a static callback, so this one passes the new and old values to the
	/// overridable instance handler.
	/// </summary>
	static void OnDiagramComponentChanged ( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
		DiagramStatusBar diagramStatusBar = d as DiagramStatusBar;
		diagramStatusBar.OnDiagramComponentChanged ( (IDesignerModelProvider) e.NewValue, (IDesignerModelProvider) e.OldValue );
		}
	#endregion Dependency properties
	}
}
