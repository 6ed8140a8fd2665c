namespace Belrelio.Diagrams
{
    using System;
    using Avalonia;
    using Avalonia.Controls;
    using Avalonia.Interactivity;
    using Avalonia.Markup.Xaml;

    public class FillPickerControl : global::Avalonia.Controls.UserControl
    {
        public static readonly global::Avalonia.StyledProperty<global::Belrelio.Drawing.FillPattern> FillProperty =
             global::Avalonia.AvaloniaProperty.Register<global::Belrelio.Diagrams.FillPickerControl, global::Belrelio.Drawing.FillPattern>("Fill", default(global::Belrelio.Drawing.FillPattern), default(bool), global::Avalonia.Data.BindingMode.OneWay, null, null, default);
        public static readonly global::Avalonia.StyledProperty<global::Belrelio.Drawing.SelectionProperty<global::Belrelio.Drawing.FillPattern>> FillSourceProperty =
             global::Avalonia.AvaloniaProperty.Register<global::Belrelio.Diagrams.FillPickerControl, global::Belrelio.Drawing.SelectionProperty<global::Belrelio.Drawing.FillPattern>>("FillSource", default(global::Belrelio.Drawing.SelectionProperty<global::Belrelio.Drawing.FillPattern>), default(bool), global::Avalonia.Data.BindingMode.OneWay, null, null, default);
        
        internal global::Avalonia.Controls.Button actionButton;
        
        public FillPickerControl()
        {
            InitializeComponent();
        }

        public global::Belrelio.Diagrams.UI.DesignerModel Model 
        { 
            get
            {
                return DataContext as global::Belrelio.Diagrams.UI.DesignerModel ?? throw new System.Exception();
            }
        }
        public global::Belrelio.Drawing.FillPattern Fill 
        { 
            get
            {
                return GetValue(FillProperty);
            }
            set
            {
                SetValue(FillProperty, value);
            }
        }
        public global::Belrelio.Drawing.SelectionProperty<global::Belrelio.Drawing.FillPattern> FillSource 
        { 
            get
            {
                return GetValue(FillSourceProperty);
            }
            set
            {
                SetValue(FillSourceProperty, value);
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Avalonia.Controls.Button btn && btn.Tag is Belrelio.Drawing.FillPattern fill) 
            {
                Fill = fill;
                actionButton?.Flyout?.Hide();
            }

        }

        private void ShowFillPaneButton_Click(object sender, RoutedEventArgs e)
        {
            Model.DocumentModel.FillEditorService.ShowEditor(FillSource);
            Model.AppViewStateModel.ShowCurrentFillPicker();
            actionButton?.Flyout?.Hide();
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }
            this.actionButton = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("actionButton");
        }
    }
}
