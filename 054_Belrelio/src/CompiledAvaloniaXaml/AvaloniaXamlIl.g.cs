namespace CompiledAvaloniaXaml {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Avalonia.Markup.Xaml;
    using Avalonia.Controls;
    
    
    public partial class aw
    {
        private partial class XamlClosure_14
        {
            public static object Build(global::System.IServiceProvider param)
            {
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> context = new XamlIlContext.Context<Avalonia.Controls.ResourceDictionary>(param, new object[] {
                            aw.bm.Singleton}, "avares://Belrelio.Drawing.Avalonia/Styles/ToolbarStyles.axaml");
                object parent;
                if ((param != null))
                {
                    parent = param.GetService(typeof(Avalonia.Markup.Xaml.IRootObjectProvider));
                    if ((parent != null))
                    {
                        parent = ((Avalonia.Markup.Xaml.IRootObjectProvider)(parent)).RootObject;
                        context.RootObject = ((Avalonia.Controls.ResourceDictionary)(parent));
                    }
                }
                global::Avalonia.Styling.ControlTheme obj1 = new Avalonia.Styling.ControlTheme();
                Avalonia.Styling.ControlTheme property1 = obj1;
                context.PushParent(property1);
                property1.TargetType = typeof(global::Avalonia.Controls.Primitives.ToggleButton);
                Avalonia.Styling.ControlTheme property2 = property1;
                ((global::Avalonia.Styling.StyleBase)property1).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(16777215U),
                        })));
                Avalonia.Styling.ControlTheme parent1 = property2;
                Avalonia.Styling.Setter setter1 = new Avalonia.Styling.Setter();
                Avalonia.Styling.Setter property3 = setter1;
                context.PushParent(property3);
                property3.Property = global::Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty;
                Avalonia.Styling.Setter setter2 = property3;
                Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("TextFillColorPrimaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param1 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value = markupExtension.ProvideValue(param1);
                context.ProvideTargetProperty = null;
                setter2.Value = value;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent1)).Add(((global::Avalonia.Styling.SetterBase)(setter1)));
                ((global::Avalonia.Styling.StyleBase)(property2)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Primitives.TemplatedControl.PaddingProperty,
                            Value = new global::Avalonia.Thickness(4D, 4D, 4D, 4D),
                        })));
                ((global::Avalonia.Styling.StyleBase)(property2)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                            Value = global::Avalonia.Layout.HorizontalAlignment.Left,
                        })));
                ((global::Avalonia.Styling.StyleBase)(property2)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                            Value = global::Avalonia.Layout.VerticalAlignment.Top,
                        })));
                ((global::Avalonia.Styling.StyleBase)(property2)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.ContentControl.HorizontalContentAlignmentProperty,
                            Value = global::Avalonia.Layout.HorizontalAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(property2)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.ContentControl.VerticalContentAlignmentProperty,
                            Value = global::Avalonia.Layout.VerticalAlignment.Center,
                        })));
                Avalonia.Styling.ControlTheme parent2 = property2;
                Avalonia.Styling.Setter setter3 = new Avalonia.Styling.Setter();
                Avalonia.Styling.Setter property4 = setter3;
                context.PushParent(property4);
                property4.Property = global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty;
                Avalonia.Styling.Setter setter4 = property4;
                Avalonia.Markup.Xaml.Templates.ControlTemplate template = new Avalonia.Markup.Xaml.Templates.ControlTemplate();
                Avalonia.Markup.Xaml.Templates.ControlTemplate property5 = template;
                context.PushParent(property5);
                property5.Content = ((System.Func<global::System.IServiceProvider, object>)(Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.Control>(new System.Func<global::System.IServiceProvider, object>(XamlClosure_15.Build), context)));
                context.PopParent();
                setter4.Value = template;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent2)).Add(((global::Avalonia.Styling.SetterBase)(setter3)));
                Avalonia.Styling.ControlTheme parent3 = property2;
                Avalonia.Styling.Style style1 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style obj2 = style1;
                context.PushParent(obj2);
                obj2.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), ":pointerover");
                Avalonia.Styling.Style parent4 = obj2;
                Avalonia.Styling.Style style2 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property6 = style2;
                context.PushParent(property6);
                property6.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL");
                Avalonia.Styling.Style parent5 = property6;
                Avalonia.Styling.Setter setter5 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter property7 = setter5;
                context.PushParent(property7);
                property7.Property = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Styling.Setter setter6 = property7;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension1 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("SubtleFillColorSecondaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param2 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value1 = markupExtension1.ProvideValue(param2);
                context.ProvideTargetProperty = null;
                setter6.Value = value1;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent5)).Add(((global::Avalonia.Styling.SetterBase)(setter5)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent4)).Add(((global::Avalonia.Styling.IStyle)(style2)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent3)).Add(((global::Avalonia.Styling.IStyle)(style1)));
                Avalonia.Styling.ControlTheme parent6 = property2;
                Avalonia.Styling.Style style3 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style obj3 = style3;
                context.PushParent(obj3);
                obj3.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), ":pressed");
                Avalonia.Styling.Style parent7 = obj3;
                Avalonia.Styling.Style parent8 = obj3;
                Avalonia.Styling.Style style4 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style obj4 = style4;
                context.PushParent(obj4);
                obj4.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL");
                Avalonia.Styling.Style parent9 = obj4;
                Avalonia.Styling.Setter setter7 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter property8 = setter7;
                context.PushParent(property8);
                property8.Property = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Styling.Setter setter8 = property8;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension2 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("SubtleFillColorTertiaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param3 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value2 = markupExtension2.ProvideValue(param3);
                context.ProvideTargetProperty = null;
                setter8.Value = value2;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent9)).Add(((global::Avalonia.Styling.SetterBase)(setter7)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent8)).Add(((global::Avalonia.Styling.IStyle)(style4)));
                Avalonia.Styling.Setter setter9 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter obj5 = setter9;
                context.PushParent(obj5);
                obj5.Property = global::Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty;
                global::Avalonia.Styling.Setter setter10 = obj5;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension3 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("TextFillColorSecondaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param4 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value3 = markupExtension3.ProvideValue(param4);
                context.ProvideTargetProperty = null;
                setter10.Value = value3;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent7)).Add(((global::Avalonia.Styling.SetterBase)(setter9)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent6)).Add(((global::Avalonia.Styling.IStyle)(style3)));
                Avalonia.Styling.ControlTheme parent10 = property2;
                Avalonia.Styling.Style style5 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style obj6 = style5;
                context.PushParent(obj6);
                obj6.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), ":checked");
                Avalonia.Styling.Style parent11 = obj6;
                Avalonia.Styling.Style parent12 = obj6;
                Avalonia.Styling.Style style6 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style obj7 = style6;
                context.PushParent(obj7);
                obj7.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL");
                Avalonia.Styling.Style parent13 = obj7;
                Avalonia.Styling.Setter setter11 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter obj8 = setter11;
                context.PushParent(obj8);
                obj8.Property = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Styling.Setter setter12 = obj8;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension4 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("AccentFillColorDefaultBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param5 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value4 = markupExtension4.ProvideValue(param5);
                context.ProvideTargetProperty = null;
                setter12.Value = value4;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent13)).Add(((global::Avalonia.Styling.SetterBase)(setter11)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent12)).Add(((global::Avalonia.Styling.IStyle)(style6)));
                Avalonia.Styling.Style parent14 = style5;
                Avalonia.Styling.Style style7 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property9 = style7;
                context.PushParent(property9);
                property9.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Icon");
                Avalonia.Styling.Style parent15 = property9;
                Avalonia.Styling.Setter setter13 = new Avalonia.Styling.Setter();
                Avalonia.Styling.Setter obj9 = setter13;
                context.PushParent(obj9);
                obj9.Property = global::FluentAvalonia.UI.Controls.FAIconElement.ForegroundProperty;
                Avalonia.Styling.Setter setter14 = obj9;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension5 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("TextOnAccentFillColorPrimaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param6 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value5 = markupExtension5.ProvideValue(param6);
                context.ProvideTargetProperty = null;
                setter14.Value = value5;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent15)).Add(((global::Avalonia.Styling.SetterBase)(setter13)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent14)).Add(((global::Avalonia.Styling.IStyle)(style7)));
                Avalonia.Styling.Style parent16 = style5;
                Avalonia.Styling.Style style8 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property10 = style8;
                context.PushParent(property10);
                property10.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Presenters.ContentPresenter)), "PART_Content");
                Avalonia.Styling.Style parent17 = property10;
                Avalonia.Styling.Setter setter15 = new Avalonia.Styling.Setter();
                Avalonia.Styling.Setter obj10 = setter15;
                context.PushParent(obj10);
                obj10.Property = global::Avalonia.Controls.Presenters.ContentPresenter.ForegroundProperty;
                Avalonia.Styling.Setter setter16 = obj10;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension6 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("TextOnAccentFillColorPrimaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param7 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value6 = markupExtension6.ProvideValue(param7);
                context.ProvideTargetProperty = null;
                setter16.Value = value6;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent17)).Add(((global::Avalonia.Styling.SetterBase)(setter15)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent16)).Add(((global::Avalonia.Styling.IStyle)(style8)));
                Avalonia.Styling.Style parent18 = style5;
                Avalonia.Styling.Style style9 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property11 = style9;
                context.PushParent(property11);
                property11.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label");
                Avalonia.Styling.Style parent19 = property11;
                Avalonia.Styling.Setter setter17 = new Avalonia.Styling.Setter();
                Avalonia.Styling.Setter obj11 = setter17;
                context.PushParent(obj11);
                obj11.Property = global::Avalonia.Controls.TextBlock.ForegroundProperty;
                Avalonia.Styling.Setter setter18 = obj11;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension7 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("TextOnAccentFillColorPrimaryBrush")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param8 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value7 = markupExtension7.ProvideValue(param8);
                context.ProvideTargetProperty = null;
                setter18.Value = value7;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent19)).Add(((global::Avalonia.Styling.SetterBase)(setter17)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent18)).Add(((global::Avalonia.Styling.IStyle)(style9)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent10)).Add(((global::Avalonia.Styling.IStyle)(style5)));
                Avalonia.Styling.ControlTheme parent20 = property2;
                Avalonia.Styling.Style style10 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), ":disabled"),
                        };
                Avalonia.Styling.Style parent21 = style10;
                Avalonia.Styling.Style style11 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Panel)), "PART_Root"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style11)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Visual.OpacityProperty,
                            Value = 0.35D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent21)).Add(((global::Avalonia.Styling.IStyle)(style11)));
                ((global::Avalonia.Styling.StyleBase)(parent20)).Add(((global::Avalonia.Styling.IStyle)(style10)));
                Avalonia.Styling.ControlTheme parent22 = property2;
                Avalonia.Styling.Style style12 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "Toolbar"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style12)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent22)).Add(((global::Avalonia.Styling.IStyle)(style12)));
                Avalonia.Styling.ControlTheme parent23 = property2;
                Avalonia.Styling.Style style13 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property12 = style13;
                context.PushParent(property12);
                property12.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "Toolbar"), ":pointerover");
                Avalonia.Styling.Style parent24 = property12;
                Avalonia.Styling.Style parent25 = property12;
                Avalonia.Styling.Style style14 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property13 = style14;
                context.PushParent(property13);
                property13.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL");
                Avalonia.Styling.Style parent26 = property13;
                Avalonia.Styling.Setter setter19 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter property14 = setter19;
                context.PushParent(property14);
                property14.Property = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Styling.Setter setter20 = property14;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension8 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("SystemAccentColorLight2")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param9 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value8 = markupExtension8.ProvideValue(param9);
                context.ProvideTargetProperty = null;
                setter20.Value = value8;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent26)).Add(((global::Avalonia.Styling.SetterBase)(setter19)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent25)).Add(((global::Avalonia.Styling.IStyle)(style14)));
                Avalonia.Styling.Style parent27 = style13;
                Avalonia.Styling.Style style15 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Icon"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style15)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::FluentAvalonia.UI.Controls.FAIconElement.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent27)).Add(((global::Avalonia.Styling.IStyle)(style15)));
                Avalonia.Styling.Style parent28 = style13;
                Avalonia.Styling.Style style16 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Presenters.ContentPresenter)), "PART_Content"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style16)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Presenters.ContentPresenter.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent28)).Add(((global::Avalonia.Styling.IStyle)(style16)));
                Avalonia.Styling.Style style17 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style17)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent24)).Add(((global::Avalonia.Styling.IStyle)(style17)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent23)).Add(((global::Avalonia.Styling.IStyle)(style13)));
                Avalonia.Styling.ControlTheme parent29 = property2;
                Avalonia.Styling.Style style18 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property15 = style18;
                context.PushParent(property15);
                property15.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "Toolbar"), ":pressed");
                Avalonia.Styling.Style parent30 = property15;
                Avalonia.Styling.Style parent31 = property15;
                Avalonia.Styling.Style style19 = new Avalonia.Styling.Style();
                Avalonia.Styling.Style property16 = style19;
                context.PushParent(property16);
                property16.Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL");
                Avalonia.Styling.Style parent32 = property16;
                Avalonia.Styling.Setter setter21 = new Avalonia.Styling.Setter();
                global::Avalonia.Styling.Setter property17 = setter21;
                context.PushParent(property17);
                property17.Property = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Styling.Setter setter22 = property17;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension9 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("SystemAccentColorDark2")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param10 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value9 = markupExtension9.ProvideValue(param10);
                context.ProvideTargetProperty = null;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension markupExtension10 = new Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(((object)("SystemAccentColorDark2")));
                XamlIlContext.Context<Avalonia.Controls.ResourceDictionary> param11 = context;
                context.ProvideTargetProperty = XamlIlHelpers.me();
                global::Avalonia.Data.IBinding value10 = markupExtension10.ProvideValue(param11);
                context.ProvideTargetProperty = null;
                setter22.Value = value10;
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent32)).Add(((global::Avalonia.Styling.SetterBase)(setter21)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent31)).Add(((global::Avalonia.Styling.IStyle)(style19)));
                Avalonia.Styling.Style parent33 = style18;
                Avalonia.Styling.Style style20 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Icon"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style20)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::FluentAvalonia.UI.Controls.FAIconElement.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent33)).Add(((global::Avalonia.Styling.IStyle)(style20)));
                Avalonia.Styling.Style parent34 = style18;
                Avalonia.Styling.Style style21 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Presenters.ContentPresenter)), "PART_Content"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style21)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Presenters.ContentPresenter.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent34)).Add(((global::Avalonia.Styling.IStyle)(style21)));
                Avalonia.Styling.Style style22 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style22)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967295U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent30)).Add(((global::Avalonia.Styling.IStyle)(style22)));
                context.PopParent();
                ((global::Avalonia.Styling.StyleBase)(parent29)).Add(((global::Avalonia.Styling.IStyle)(style18)));
                Avalonia.Styling.ControlTheme parent35 = property2;
                Avalonia.Styling.Style style23 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "Toolbar"), ":checked"),
                        };
                Avalonia.Styling.Style style24 = style23;
                Avalonia.Styling.Style style25 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Border)), "PART_HL"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style25)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Border.BackgroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(16777215U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(style24)).Add(((global::Avalonia.Styling.IStyle)(style25)));
                Avalonia.Styling.Style style26 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Icon"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style26)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::FluentAvalonia.UI.Controls.FAIconElement.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967040U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(style24)).Add(((global::Avalonia.Styling.IStyle)(style26)));
                Avalonia.Styling.Style style27 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.Presenters.ContentPresenter)), "PART_Content"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style27)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Presenters.ContentPresenter.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967040U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(style24)).Add(((global::Avalonia.Styling.IStyle)(style27)));
                Avalonia.Styling.Style style28 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style28)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.ForegroundProperty,
                            Value = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(4294967040U),
                        })));
                ((global::Avalonia.Styling.StyleBase)(style24)).Add(((global::Avalonia.Styling.IStyle)(style28)));
                ((global::Avalonia.Styling.StyleBase)(parent35)).Add(((global::Avalonia.Styling.IStyle)(style23)));
                Avalonia.Styling.ControlTheme parent36 = property2;
                Avalonia.Styling.Style style29 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "LeftLabel"),
                        };
                Avalonia.Styling.Style parent37 = style29;
                Avalonia.Styling.Style style30 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Visual.IsVisibleProperty,
                            Value = true,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Grid.ColumnProperty,
                            Value = 1,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Grid.RowProperty,
                            Value = 0,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                            Value = global::Avalonia.Layout.VerticalAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                            Value = global::Avalonia.Layout.HorizontalAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style30)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty,
                            Value = global::Avalonia.Media.TextAlignment.Right,
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent37)).Add(((global::Avalonia.Styling.IStyle)(style30)));
                ((global::Avalonia.Styling.StyleBase)(parent36)).Add(((global::Avalonia.Styling.IStyle)(style29)));
                Avalonia.Styling.ControlTheme parent38 = property2;
                Avalonia.Styling.Style style31 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "BottomLabel"),
                        };
                Avalonia.Styling.Style parent39 = style31;
                Avalonia.Styling.Style style32 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::Avalonia.Controls.TextBlock)), "PART_Label"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Visual.IsVisibleProperty,
                            Value = true,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Grid.ColumnProperty,
                            Value = 0,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.Grid.RowProperty,
                            Value = 1,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.FontSizeProperty,
                            Value = 9D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                            Value = global::Avalonia.Layout.VerticalAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                            Value = global::Avalonia.Layout.HorizontalAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty,
                            Value = global::Avalonia.Media.TextAlignment.Center,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.WidthProperty,
                            Value = 75D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style32)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Controls.TextBlock.TextWrappingProperty,
                            Value = global::Avalonia.Media.TextWrapping.Wrap,
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent39)).Add(((global::Avalonia.Styling.IStyle)(style32)));
                ((global::Avalonia.Styling.StyleBase)(parent38)).Add(((global::Avalonia.Styling.IStyle)(style31)));
                Avalonia.Styling.ControlTheme parent40 = property2;
                Avalonia.Styling.Style style33 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "SmallIcon"),
                        };
                Avalonia.Styling.Style parent41 = style33;
                Avalonia.Styling.Style style34 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Icon"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style34)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.WidthProperty,
                            Value = 16D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style34)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.HeightProperty,
                            Value = 16D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style34)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::FluentAvalonia.UI.Controls.FontIcon.FontSizeProperty,
                            Value = 16D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent41)).Add(((global::Avalonia.Styling.IStyle)(style34)));
                ((global::Avalonia.Styling.StyleBase)(parent40)).Add(((global::Avalonia.Styling.IStyle)(style33)));
                Avalonia.Styling.Style style35 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Nesting(null), "Small"),
                        };
                Avalonia.Styling.Style parent42 = style35;
                Avalonia.Styling.Style style36 = new Avalonia.Styling.Style {
                            Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.Nesting(null)), typeof(global::FluentAvalonia.UI.Controls.FontIcon)), "PART_Panel"),
                        };
                ((global::Avalonia.Styling.StyleBase)(style36)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.WidthProperty,
                            Value = 32D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(style36)).Add(((global::Avalonia.Styling.SetterBase)(new global::Avalonia.Styling.Setter {
                            Property = global::Avalonia.Layout.Layoutable.HeightProperty,
                            Value = 32D,
                        })));
                ((global::Avalonia.Styling.StyleBase)(parent42)).Add(((global::Avalonia.Styling.IStyle)(style36)));
                ((global::Avalonia.Styling.StyleBase)(parent40)).Add(((global::Avalonia.Styling.IStyle)(style35)));
                context.PopParent();
                return obj1;
            }
        }
    }
}
