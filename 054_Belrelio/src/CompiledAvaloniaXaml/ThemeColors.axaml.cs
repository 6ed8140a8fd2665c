/*
 * Builds Avalonia resource and style objects in code: a palette of named colors, a dictionary of
 * toolbar resources whose values are created lazily, a style that gives ListPicker its control
 * template, and a set of styles scoped to elements with the UIPanel class. Each Populate method
 * creates a XamlIlContext around the caller's service provider, a singleton object and the URI of
 * its source document, and records the root as both RootObject and IntermediateRoot. It then fills
 * the root in document order, attaches the context's name scope if the root is a StyledElement,
 * and completes that scope last. Each Build method only creates an empty root and passes it to the
 * matching Populate.
 */
namespace CompiledAvaloniaXaml
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class StyleResources
    {
        /// <summary>
        /// Fills an existing ResourceDictionary with 34 Color entries: neutral, theme and accent
        /// ramps plus one brand color. The caller owns rootInstance and may pass one that already
        /// holds other keys. ResourceDictionary.Add rejects a key that is already present, so
        /// calling this twice on the same dictionary fails on the first color.
        /// </summary>
        public static void PopulateThemeColors(global::System.IServiceProvider avaloniaXamlIlServiceProvider, global::Avalonia.Controls.ResourceDictionary rootInstance)
        {
            // The context carries the service provider and the source URI for any services that
            // resolve against this root. The object array holds the singleton this document is
            // built with.
            var __ctx = new XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary>(avaloniaXamlIlServiceProvider, new object[] { @ThemeColorsXamlSingleton.Singleton }, "avares://Belrelio.Drawing.Avalonia/Styles/ThemeColors.axaml");
            // The root is set on the context before any entry is added, so that it is in place for
            // the rest of the method.
            __ctx.RootObject = rootInstance;
            __ctx.IntermediateRoot = rootInstance;
            var __that = @rootInstance;
            // Each value is a packed 32-bit color passed unchanged to Color.FromUInt32. The keys
            // are plain strings, so a lookup must use the exact same spelling and casing.
            rootInstance.Add((object)@"neutralColor50", (object)global::Avalonia.Media.Color.FromUInt32(4294572795u));
            rootInstance.Add((object)@"neutralColor100", (object)global::Avalonia.Media.Color.FromUInt32(4294178038u));
            rootInstance.Add((object)@"neutralColor200", (object)global::Avalonia.Media.Color.FromUInt32(4293257195u));
            rootInstance.Add((object)@"neutralColor300", (object)global::Avalonia.Media.Color.FromUInt32(4291941851u));
            rootInstance.Add((object)@"neutralColor400", (object)global::Avalonia.Media.Color.FromUInt32(4288455599u));
            rootInstance.Add((object)@"neutralColor500", (object)global::Avalonia.Media.Color.FromUInt32(4285231744u));
            rootInstance.Add((object)@"neutralColor600", (object)global::Avalonia.Media.Color.FromUInt32(4283127139u));
            rootInstance.Add((object)@"neutralColor700", (object)global::Avalonia.Media.Color.FromUInt32(4281811281u));
            rootInstance.Add((object)@"neutralColor800", (object)global::Avalonia.Media.Color.FromUInt32(4280232247u));
            rootInstance.Add((object)@"neutralColor900", (object)global::Avalonia.Media.Color.FromUInt32(4279310375u));
            rootInstance.Add((object)@"neutralColor950", (object)global::Avalonia.Media.Color.FromUInt32(4278388498u));
            // The theme ramp uses the same eleven steps as the neutral ramp, from 50 to 950. Its
            // values are distinct from the neutral ones.
            rootInstance.Add((object)@"themeColor50", (object)global::Avalonia.Media.Color.FromUInt32(4293719037u));
            rootInstance.Add((object)@"themeColor100", (object)global::Avalonia.Media.Color.FromUInt32(4291682294u));
            rootInstance.Add((object)@"themeColor200", (object)global::Avalonia.Media.Color.FromUInt32(4289843190u));
            rootInstance.Add((object)@"themeColor300", (object)global::Avalonia.Media.Color.FromUInt32(4286231033u));
            rootInstance.Add((object)@"themeColor400", (object)global::Avalonia.Media.Color.FromUInt32(4284917241u));
            rootInstance.Add((object)@"themeColor500", (object)global::Avalonia.Media.Color.FromUInt32(4283338205u));
            rootInstance.Add((object)@"themeColor600", (object)global::Avalonia.Media.Color.FromUInt32(4281957844u));
            rootInstance.Add((object)@"themeColor700", (object)global::Avalonia.Media.Color.FromUInt32(4281102793u));
            rootInstance.Add((object)@"themeColor800", (object)global::Avalonia.Media.Color.FromUInt32(4280573608u));
            rootInstance.Add((object)@"themeColor900", (object)global::Avalonia.Media.Color.FromUInt32(4280569477u));
            rootInstance.Add((object)@"themeColor950", (object)global::Avalonia.Media.Color.FromUInt32(4279251291u));
            // The accent ramp has only the nine steps 100 to 900, and each value is the same
            // number as the neutral entry with the same step. For example, accentColor100 and
            // neutralColor100 both hold 4294178038u. Changing a neutral value therefore does not
            // change its accent counterpart.
            rootInstance.Add((object)@"accentColor100", (object)global::Avalonia.Media.Color.FromUInt32(4294178038u));
            rootInstance.Add((object)@"accentColor200", (object)global::Avalonia.Media.Color.FromUInt32(4293257195u));
            rootInstance.Add((object)@"accentColor300", (object)global::Avalonia.Media.Color.FromUInt32(4291941851u));
            rootInstance.Add((object)@"accentColor400", (object)global::Avalonia.Media.Color.FromUInt32(4288455599u));
            rootInstance.Add((object)@"accentColor500", (object)global::Avalonia.Media.Color.FromUInt32(4285231744u));
            rootInstance.Add((object)@"accentColor600", (object)global::Avalonia.Media.Color.FromUInt32(4283127139u));
            rootInstance.Add((object)@"accentColor700", (object)global::Avalonia.Media.Color.FromUInt32(4281811281u));
            rootInstance.Add((object)@"accentColor800", (object)global::Avalonia.Media.Color.FromUInt32(4280232247u));
            rootInstance.Add((object)@"accentColor900", (object)global::Avalonia.Media.Color.FromUInt32(4279310375u));
            // A single color with no ramp of steps around it.
            rootInstance.Add((object)@"brandColor", (object)global::Avalonia.Media.Color.FromUInt32(4278221012u));

            // A ResourceDictionary is not a StyledElement, so this test fails for this root and
            // the name scope is not attached. The test is still evaluated, so it stays correct if
            // the root type ever changes.
            if (@__that is global::Avalonia.StyledElement __styled_element)
                global::Avalonia.Controls.NameScope.SetNameScope(__styled_element, __ctx.AvaloniaNameScope);
            // Complete runs after every entry has been added, so that no names are registered on
            // the scope once it is finished.
            __ctx.AvaloniaNameScope.Complete();
        }
        /// <summary>
        /// Returns a new dictionary holding only the 34 palette colors. Each call builds its own
        /// instance, so the Color values are created again on every call.
        /// </summary>
        public static global::Avalonia.Controls.ResourceDictionary BuildThemeColors(global::System.IServiceProvider avaloniaXamlIlServiceProvider)
        {
            global::Avalonia.Controls.ResourceDictionary rootInstance = new global::Avalonia.Controls.ResourceDictionary();
            // Populate does all of the work; this method only provides an empty root for it.
            PopulateThemeColors(avaloniaXamlIlServiceProvider, rootInstance);
            return rootInstance;
        }
        /// <summary>
        /// Fills a ResourceDictionary with two entries, ToolButton and ToolToggleButton. Neither
        /// value is created here: each is stored as a factory that runs the matching closure's
        /// Build when the key is resolved.
        /// </summary>
        public static void PopulateToolbarStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider, global::Avalonia.Controls.ResourceDictionary rootInstance)
        {
            // This document uses SingletonHolder.Singleton, unlike the other Populate methods,
            // which each pass their own per-document singleton.
            var __ctx = new XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary>(avaloniaXamlIlServiceProvider, new object[] { @SingletonHolder.Singleton }, "avares://Belrelio.Drawing.Avalonia/Styles/ToolbarStyles.axaml");
            __ctx.RootObject = rootInstance;
            __ctx.IntermediateRoot = rootInstance;
            var _ = rootInstance;
            // The cast does not copy anything; __parent_1 refers to the same dictionary as
            // rootInstance.
            var __parent_1 = (global::Avalonia.Controls.ResourceDictionary)(_);
            // The dictionary stays on the context's parent stack while both factories are created,
            // so each factory receives __ctx with the dictionary as its current parent.
            __ctx.PushParent(__parent_1);
            // AddDeferred stores a factory under the key rather than a finished value.
            // ToolButtonClosure.Build is not called during Populate; it runs when the key is first
            // resolved from the dictionary.
            __parent_1.AddDeferred(@"ToolButton", Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<object>(@StyleResources.ToolButtonClosure.Build
            , __ctx));
            // Same pattern as ToolButton, using its own closure. The two keys are distinct, so
            // adding both does not cause a duplicate-key failure.
            __parent_1.AddDeferred(@"ToolToggleButton", Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<object>(@StyleResources.ToolToggleButtonClosure.Build
            , __ctx));
            // Balances the PushParent above. Every push needs a matching pop, or later steps that
            // use this context would see a stale parent.
            __ctx.PopParent();

            // As with the palette, a ResourceDictionary root is not a StyledElement, so the name
            // scope is only completed and is not attached to the root.
            if (_ is global::Avalonia.StyledElement __styled_element)
                global::Avalonia.Controls.NameScope.SetNameScope(__styled_element, __ctx.AvaloniaNameScope);
            __ctx.AvaloniaNameScope.Complete();
        }
        public static global::Avalonia.Controls.ResourceDictionary BuildToolbarStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider)
        {
            global::Avalonia.Controls.ResourceDictionary rootInstance = new global::Avalonia.Controls.ResourceDictionary();
            PopulateToolbarStyles(avaloniaXamlIlServiceProvider, rootInstance);
            return rootInstance;
        }
        /// <summary>
        /// Appends one Style to the given Styles collection. That style sets the Template of
        /// ListPicker controls to a ControlTemplate whose content is created on demand.
        /// </summary>
        public static void PopulateListPickerStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider, global::Avalonia.Styling.Styles rootInstance)
        {
            var __ctx = new XamlIlContext.Context<global::Avalonia.Styling.Styles>(avaloniaXamlIlServiceProvider, new object[] { @ListPickerXamlSingleton.Singleton }, "avares://Belrelio.Drawing.Avalonia/ListPicker.axaml");
            __ctx.RootObject = rootInstance;
            __ctx.IntermediateRoot = rootInstance;
            var _ = rootInstance;
            // __parent_1 and __parent_2 are both the same Styles object as rootInstance; the two
            // casts do not create new collections.
            var __parent_1 = (global::Avalonia.Styling.Styles)(_);
            var __parent_2 = (global::Avalonia.Styling.Styles)(__parent_1);
            // The selector and the setter are fully assembled on the new Style before it is added
            // to the collection.
            var __item_3 =             new global::Avalonia.Styling.Style()
            {
                // Selectors.OfType matches the exact type only. A subclass of ListPicker does not
                // receive this template unless another style targets that subclass.
                Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Belrelio.Drawing.ListPicker)),
            };
            // The setter targets TemplatedControl.TemplateProperty. Because the selector only
            // matches ListPicker, the template is applied only to that type.
            __item_3.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty,
                Value = new global::Avalonia.Markup.Xaml.Templates.ControlTemplate()

                {
                    // Content is a factory bound to __ctx rather than a built control tree.
                    // ListPickerTemplateClosure.Build runs each time the template is instantiated,
                    // so every ListPicker gets its own set of template controls.
                    Content = Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.Control>(@StyleResources.ListPickerTemplateClosure.Build
                    , __ctx),
                },
            });
            // The style joins the collection only after its setter is complete.
            __parent_2.Add(__item_3);

            // A Styles root is not a StyledElement, so this test does not attach the name scope;
            // the scope is still completed afterwards.
            if (_ is global::Avalonia.StyledElement __styled_element)
                global::Avalonia.Controls.NameScope.SetNameScope(__styled_element, __ctx.AvaloniaNameScope);
            __ctx.AvaloniaNameScope.Complete();
        }
        public static global::Avalonia.Styling.Styles BuildListPickerStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider)
        {
            global::Avalonia.Styling.Styles rootInstance = new global::Avalonia.Styling.Styles();
            PopulateListPickerStyles(avaloniaXamlIlServiceProvider, rootInstance);
            return rootInstance;
        }
        /// <summary>
        /// Appends to the given Styles collection a set of styles whose selectors, apart from the
        /// first one, match only descendants of an element carrying the UIPanel class. Setters that
        /// need theme brushes get their values from DynamicResourceExtension. Each such setter is
        /// pushed onto the context's parent stack, with ProvideTargetProperty set, around its
        /// ProvideValue call, and both are unwound in reverse order afterwards.
        /// </summary>
        public static void PopulatePanelStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider, global::Avalonia.Styling.Styles rootInstance)
        {
            var __ctx = new XamlIlContext.Context<global::Avalonia.Styling.Styles>(avaloniaXamlIlServiceProvider, new object[] { @PanelStylesXamlSingleton.Singleton }, "avares://Belrelio.Drawing.Avalonia/Styles/PanelStyles.axaml");
            __ctx.RootObject = rootInstance;
            __ctx.IntermediateRoot = rootInstance;
            var _ = rootInstance;
            var __parent_1 = (global::Avalonia.Styling.Styles)(_);
            // The root stays on the parent stack for the whole method. It is popped only at the
            // end, after the last style has been added.
            __ctx.PushParent(__parent_1);
            var __item_3 =             new global::Avalonia.Styling.Style();
            var __parent_4 = (global::Avalonia.Styling.Style)(__item_3);
            __ctx.PushParent(__parent_4);
            // Matches a Panel that itself has the UIPanel class. OfType is exact, so a class
            // derived from Panel does not get this background even if it carries the UIPanel
            // class.
            __item_3.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.Panel)), "UIPanel");
            var __item_5 =             new global::Avalonia.Styling.Setter();
            var __parent_6 = (global::Avalonia.Styling.Setter)(__item_5);
            __item_5.Property = global::Avalonia.Controls.Panel.BackgroundProperty;
            // The setter is pushed so that it is the innermost parent while ProvideValue runs,
            // nested inside the style and the root.
            __ctx.PushParent(__parent_6);
            // ProvideTargetProperty is set only for the duration of this one ProvideValue call and
            // is cleared on the next step, so that the following extension calls do not see this
            // value.
            __ctx.ProvideTargetProperty = XamlIlHelpers.me();
            // A dynamic resource reference is resolved by the styled element when the style is
            // applied, and it updates if the LayerFillColorDefaultBrush resource changes later,
            // for example when the theme is switched.
            __item_5.Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension((object)"LayerFillColorDefaultBrush")
            .ProvideValue(__ctx);
            __ctx.ProvideTargetProperty = null;
            // Pops run in reverse order of the pushes: first the setter here, then the style two
            // lines below. This leaves only the root on the stack before the next style is built.
            __ctx.PopParent();
            __item_3.Add(__item_5);
            __ctx.PopParent();
            __parent_1.Add(__item_3);
            var __item_7 =             new global::Avalonia.Styling.Style()
            {
                // Reads from the inside out: any element with class UIPanel, then a Button at any
                // depth below it, then the ToolButton class on that Button. A ToggleButton does
                // not match, because OfType is exact, which is why the ToggleButton variants below
                // repeat the same selectors for that type.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Button)), "ToolButton"),
            };
            __parent_1.Add(__item_7);
            var __item_8 =             new global::Avalonia.Styling.Style()
            {
                // Adds a second class test, so this selector matches only a Button that has both
                // the ToolButton and WithLabel classes. A Button with WithLabel also matches the
                // previous selector.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Button)), "ToolButton"), "WithLabel"),
            };
            __parent_1.Add(__item_8);
            var __item_9 =             new global::Avalonia.Styling.Style()
            {
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Primitives.ToggleButton)), "ToolButton"),
            };
            __parent_1.Add(__item_9);
            var __item_10 =             new global::Avalonia.Styling.Style()
            {
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Primitives.ToggleButton)), "ToolButton"), "WithLabel"),
            };
            __parent_1.Add(__item_10);
            var __item_14 =             new global::Avalonia.Styling.Style();
            var __parent_15 = (global::Avalonia.Styling.Style)(__item_14);
            __ctx.PushParent(__parent_15);
            // Matches TextBlocks with the Label class under a UIPanel. This style sets six
            // properties: foreground, a font size of 12, vertical centering, horizontal stretch,
            // left text alignment and a uniform margin of 5.
            __item_14.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.TextBlock)), "Label");
            var __item_16 =             new global::Avalonia.Styling.Setter();
            var __parent_17 = (global::Avalonia.Styling.Setter)(__item_16);
            __item_16.Property = global::Avalonia.Controls.TextBlock.ForegroundProperty;
            __ctx.PushParent(__parent_17);
            __ctx.ProvideTargetProperty = XamlIlHelpers.me();
            __item_16.Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension((object)"TextFillColorPrimaryBrush")
            .ProvideValue(__ctx);
            __ctx.ProvideTargetProperty = null;
            __ctx.PopParent();
            __item_14.Add(__item_16);
            __item_14.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.TextBlock.FontSizeProperty,
                Value = 12d,
            });
            __item_14.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Center,
            });
            __item_14.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch,
            });
            __item_14.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty,
                Value = global::Avalonia.Media.TextAlignment.Left,
            });
            __item_14.Add(new global::Avalonia.Styling.Setter()
            {
                // A uniform margin of 5 adds 10 to the element's desired width and 10 to its
                // desired height.
                Property = global::Avalonia.Layout.Layoutable.MarginProperty,
                Value = new global::Avalonia.Thickness(5d, 5d, 5d, 5d),
            });
            __ctx.PopParent();
            __parent_1.Add(__item_14);
            var __item_18 =             new global::Avalonia.Styling.Style();
            var __parent_19 = (global::Avalonia.Styling.Style)(__item_18);
            __ctx.PushParent(__parent_19);
            // Same setters as the Label style except that no FontSize is set. A DialogLabel
            // therefore keeps the font size it inherits or gets from other styles.
            __item_18.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.TextBlock)), "DialogLabel");
            var __item_20 =             new global::Avalonia.Styling.Setter();
            var __parent_21 = (global::Avalonia.Styling.Setter)(__item_20);
            __item_20.Property = global::Avalonia.Controls.TextBlock.ForegroundProperty;
            __ctx.PushParent(__parent_21);
            __ctx.ProvideTargetProperty = XamlIlHelpers.me();
            __item_20.Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension((object)"TextFillColorPrimaryBrush")
            .ProvideValue(__ctx);
            __ctx.ProvideTargetProperty = null;
            __ctx.PopParent();
            __item_18.Add(__item_20);
            __item_18.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Center,
            });
            __item_18.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch,
            });
            __item_18.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty,
                Value = global::Avalonia.Media.TextAlignment.Left,
            });
            __item_18.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.MarginProperty,
                Value = new global::Avalonia.Thickness(5d, 5d, 5d, 5d),
            });
            __ctx.PopParent();
            __parent_1.Add(__item_18);
            var __item_22 =             new global::Avalonia.Styling.Style();
            var __parent_23 = (global::Avalonia.Styling.Style)(__item_22);
            __ctx.PushParent(__parent_23);
            // Differs from Label in two ways: the text is right-aligned inside the stretched
            // TextBlock, and the margin is 2. For example, a units suffix placed in a wide column
            // ends flush against the right edge.
            __item_22.Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.TextBlock)), "UnitsLabel");
            var __item_24 =             new global::Avalonia.Styling.Setter();
            var __parent_25 = (global::Avalonia.Styling.Setter)(__item_24);
            __item_24.Property = global::Avalonia.Controls.TextBlock.ForegroundProperty;
            __ctx.PushParent(__parent_25);
            __ctx.ProvideTargetProperty = XamlIlHelpers.me();
            __item_24.Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension((object)"TextFillColorPrimaryBrush")
            .ProvideValue(__ctx);
            __ctx.ProvideTargetProperty = null;
            __ctx.PopParent();
            __item_22.Add(__item_24);
            __item_22.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.TextBlock.FontSizeProperty,
                Value = 12d,
            });
            __item_22.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Center,
            });
            __item_22.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch,
            });
            __item_22.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty,
                Value = global::Avalonia.Media.TextAlignment.Right,
            });
            __item_22.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.MarginProperty,
                Value = new global::Avalonia.Thickness(2d, 2d, 2d, 2d),
            });
            __ctx.PopParent();
            __parent_1.Add(__item_22);
            var __item_26 =             new global::Avalonia.Styling.Style()
            {
                // Selectors.Is matches any subclass of TemplatedControl, so one style covers every
                // control type with the Editor class under a UIPanel. A Button with the Editor
                // class matches both this style and the Button.Editor style below, and receives
                // the setters from both.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.Is(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Primitives.TemplatedControl)), "Editor"),
            };
            __item_26.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.FontSizeProperty,
                Value = 12d,
            });
            __item_26.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Center,
            });
            __item_26.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch,
            });
            __item_26.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.MarginProperty,
                Value = new global::Avalonia.Thickness(2d, 2d, 2d, 2d),
            });
            __parent_1.Add(__item_26);
            var __item_27 =             new global::Avalonia.Styling.Style()
            {
                // Fixes the height at 32 and stretches the content both ways, so the button
                // content fills the full 32-pixel height.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Button)), "Editor"),
            };
            __item_27.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.HeightProperty,
                Value = 32d,
            });
            __item_27.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.ContentControl.VerticalContentAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Stretch,
            });
            __item_27.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.ContentControl.HorizontalContentAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch,
            });
            __parent_1.Add(__item_27);
            var __item_28 =             new global::Avalonia.Styling.Style()
            {
                // Negative top and bottom margins shrink the switch's layout slot. A switch that
                // measures 40 high takes only 30 in layout, and the rest overlaps its neighbours,
                // while the left and right margins of 2 add 4 to its width.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.ToggleSwitch)), "Editor"),
            };
            __item_28.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Layout.Layoutable.MarginProperty,
                Value = new global::Avalonia.Thickness(2d, -5d, 2d, -5d),
            });
            __parent_1.Add(__item_28);
            var __item_29 =             new global::Avalonia.Styling.Style()
            {
                // Matches every Expander below a UIPanel. Besides its setters, this style also
                // carries its own Resources, which controls matched by the style can resolve by
                // key.
                Selector = global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Expander)),
            };
            var __parent_30 = (global::Avalonia.Styling.Style)(__item_29);
            ((global::Avalonia.Controls.ResourceDictionary)__item_29.Resources).AddDeferred(@"ExpanderHeaderBackground", Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<object>(@StyleResources.ExpanderHeaderBackgroundClosure.Build
            , __ctx));
            ((global::Avalonia.Controls.ResourceDictionary)__item_29.Resources).AddDeferred(@"ExpanderHeaderBorderBrush", Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<object>(@StyleResources.ExpanderHeaderBorderBrushClosure.Build
            , __ctx));
            // Thickness values are added directly, without a factory, because they are plain
            // structs. The header gets no border and 5 units of horizontal padding.
            __item_29.Resources.Add(@"ExpanderHeaderBorderThickness", new global::Avalonia.Thickness(0d, 0d, 0d, 0d));
            __item_29.Resources.Add(@"ExpanderHeaderPadding", new global::Avalonia.Thickness(5d, 0d, 5d, 0d));
            // __parent_30 is the same Style as __item_29, so these setters land on the Expander
            // style itself, not on its resources.
            __parent_30.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.BorderThicknessProperty,
                Value = new global::Avalonia.Thickness(0d, 0d, 0d, 0d),
            });
            __parent_30.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.PaddingProperty,
                Value = new global::Avalonia.Thickness(10d, 0d, 10d, 0d),
            });
            __parent_1.Add(__item_29);
            var __item_32 =             new global::Avalonia.Styling.Style()
            {
                // Reads as: inside the control template of an Expander under a UIPanel, the
                // ToggleButton whose Name is PART_toggle. The Template selector looks into
                // template children only, so a ToggleButton with that name placed as ordinary
                // content does not match.
                Selector = global::Avalonia.Styling.Selectors.Name(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Template(global::Avalonia.Styling.Selectors.OfType(global::Avalonia.Styling.Selectors.Descendant(global::Avalonia.Styling.Selectors.Class(null, "UIPanel")), typeof(global::Avalonia.Controls.Expander))), typeof(global::Avalonia.Controls.Primitives.ToggleButton)), "PART_toggle"),
            };
            __item_32.Add(new global::Avalonia.Styling.Setter()
            {
                // Sets the header toggle to size 12 bold, so that it stands out from the size-12
                // Label and Editor text.
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.FontSizeProperty,
                Value = 12d,
            });
            __item_32.Add(new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.FontWeightProperty,
                Value = global::Avalonia.Media.FontWeight.Bold,
            });
            __parent_1.Add(__item_32);
            // Matches the PushParent of the root at the start of the method, leaving the context's
            // parent stack balanced.
            __ctx.PopParent();

            if (_ is global::Avalonia.StyledElement __styled_element)
                global::Avalonia.Controls.NameScope.SetNameScope(__styled_element, __ctx.AvaloniaNameScope);
            __ctx.AvaloniaNameScope.Complete();
        }
        /// <summary>
        /// Returns a new Styles collection that holds only the panel styles. Each call creates new
        /// Style and Setter objects, and the dynamic resource references in them resolve separately
        /// for each element they are applied to.
        /// </summary>
        public static global::Avalonia.Styling.Styles BuildPanelStyles(global::System.IServiceProvider avaloniaXamlIlServiceProvider)
        {
            global::Avalonia.Styling.Styles rootInstance = new global::Avalonia.Styling.Styles();
            PopulatePanelStyles(avaloniaXamlIlServiceProvider, rootInstance);
            return rootInstance;
        }
    }
}
