/*
 * Fills a drawing toolbox with preconfigured mockup shapes and user-interface controls, plus a set
 * of general shapes, arrows and text brackets. The group and category overrides return fixed
 * names, and their captions are looked up through the localization helpers. Five protected Add
 * methods each build a batch of sample objects and hand each one to the inherited AddItem in
 * source order, together with a localized caption. Nothing in this class calls those Add methods,
 * so a derived builder decides which batches appear and in what sequence. All batches share the
 * private size and font fields, so editing a field resizes every item that uses it.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts {
    /// <summary>
    /// Abstract base: it defines no entry point of its own, and a subclass must call AddItems,
    /// AddAdvanced, AddLists, AddContainers and/or AddCommon to produce any toolbox entries.
    /// </summary>
    public abstract class MockupToolboxBuilderBase : ToolboxBuilderBase {
        /// <summary>
        /// The group caption goes through LocalizeGroup, while the category caption below goes
        /// through Localize, so the two captions can be resolved from different lookups even though
        /// both pass the same pair of strings.
        /// </summary>
        protected override string GetGroupCaption() {
            return LocalizeGroup("Mockup", "Mockup");
        }

        protected override string GetCategoryCaption() {
            return Localize("Mockup", "Mockup");
        }

        /// <summary>
        /// The group and category names are returned as fixed literals rather than localized
        /// strings, so they stay identical in every language, unlike the captions above.
        /// </summary>
        protected override string GetGroupName() {
            return "Mockup";
        }

        protected override string GetCategoryName() {
            return "Mockup";
        }

        /// <summary>
        /// Returns a constant 15000. Its effect depends on how the base class uses Priority, which
        /// this class does not show.
        /// </summary>
        public override int Priority {
            get {
                return 15000;
            }
        }

        /// <summary>
        /// Section name passed to the localization lookups. Every Localize call in this class
        /// resolves its keys under this section, so renaming it requires matching localized
        /// entries.
        /// </summary>
        protected override string GetLocalizeSectionName() {
            return "Belrelio.Diagrams.FlowCharts.Mockup";
        }

        /// <summary>
        /// Shared default sizes, given as (X, Y). Despite their names, size24, size32 and size48
        /// all have Y = 32 and differ only in X (24, 32 and 48). They are mutable instance fields,
        /// so a change made before an Add method runs affects every item that method creates
        /// afterwards.
        /// </summary>
        private Vector2D size24 = new Vector2D(24, 32);
        private Vector2D size32 = new Vector2D(32, 32);
        private Vector2D size48 = new Vector2D(48, 32);
        /// <summary>
        /// buttonSize (60 × 15) and buttonFontSize (10) make up the common footprint for most
        /// single-line controls in AddItems. Many items in the other batches also reuse
        /// buttonFontSize.
        /// </summary>
        private Vector2D buttonSize = new Vector2D(60, 15);
        private int buttonFontSize =  10;
        /// <summary>
        /// bigSize (60 × 40) is used for multi-line or composite samples: titles, accordion,
        /// charts, message boxes, lists, tab controls, group boxes and windows.
        /// </summary>
        private Vector2D bigSize = new Vector2D(60, 40);

        /// <summary>
        /// Adds the basic form controls. Each entry follows the same three steps: look up a
        /// caption, build a MockupItem whose Kind selects the control type, and pass both to
        /// AddItem. The first entry leaves Kind unset, so it uses MockupItem's default Kind.
        /// </summary>
        protected void AddItems() {
            string itemCaption;

            itemCaption = Localize("Button");
            MockupItem mockupItemButton = new MockupItem() {
                Size = buttonSize,
                Text = "Button",
                FontSize = buttonFontSize
            };
            AddItem(itemCaption, mockupItemButton);

            itemCaption = Localize("TextBox");
            MockupItem mockupItemTextBox = new MockupItem() {
                Size = buttonSize,
                Text = "Text",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.TextBox
            };
            AddItem(itemCaption, mockupItemTextBox);

            itemCaption = Localize("CheckBox");
            MockupItem mockupItemCheckBox = new MockupItem() {
                Size = buttonSize,
                Text = "Check",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.CheckBox
            };
            AddItem(itemCaption, mockupItemCheckBox);

            // This reuses the "CheckBox" caption, so the checked and unchecked entries share a
            // caption and differ only in Kind. The radio-button pair below follows the same
            // pattern.
            itemCaption = Localize("CheckBox");
            MockupItem mockupItemCheckBoxChecked = new MockupItem() {
                Size = buttonSize,
                Text = "Check",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.CheckBoxChecked
            };
            AddItem(itemCaption, mockupItemCheckBoxChecked);

            itemCaption = Localize("RadioButton");
            MockupItem mockupItemRadioButton = new MockupItem() {
                Size = buttonSize,
                Text = "Radio",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.RadioButton
            };
            AddItem(itemCaption, mockupItemRadioButton);

            itemCaption = Localize("RadioButton");
            MockupItem mockupItemRadioButtonChecked = new MockupItem() {
                Size = buttonSize,
                Text = "Radio",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.RadioButtonChecked
            };
            AddItem(itemCaption, mockupItemRadioButtonChecked);

            itemCaption = Localize("ComboBox");
            MockupItem mockupItemComboBox = new MockupItem() {
                Size = buttonSize,
                Text = "Combo",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.ComboBox
            };
            AddItem(itemCaption, mockupItemComboBox);

            itemCaption = Localize("NumericUpDown");
            // The size is derived from the button height rather than a fixed field. With
            // buttonSize = (60, 15), this gives (15 × 2, 15) = (30, 15), so the spinner stays as
            // tall as a button but half as wide.
            MockupItem mockupItemNumericUpDown = new MockupItem() {
                Size = new Vector2D(buttonSize.Y * 2, buttonSize.Y),
                Text = "5",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.NumericUpDown
            };
            AddItem(itemCaption, mockupItemNumericUpDown);

            itemCaption = Localize("Label");
            // Label and Link use size48 (48 × 32), so they are narrower and taller than the 60 ×
            // 15 button-style controls.
            MockupItem mockupItemLabel = new MockupItem() {
                Size = size48,
                Text = "Label",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.Label
            };
            AddItem(itemCaption, mockupItemLabel);

            itemCaption = Localize("Link");
            MockupItem mockupItemLink = new MockupItem() {
                Size = size48,
                Text = "Link",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.Link
            };
            AddItem(itemCaption, mockupItemLink);

            itemCaption = Localize("SearchTextBox");
            MockupItem mockupSearchTextBox = new MockupItem() {
                Size = buttonSize,
                Text = "Search",
                FontSize = buttonFontSize,
                Kind = MockupItemKind.SearchTextBox
            };
            AddItem(itemCaption, mockupSearchTextBox);

            // Title and Subtitle are not separate kinds. They are Label items on bigSize,
            // distinguished only by their font size (20 and 16) and their text.
            itemCaption = Localize("Title");
            MockupItem mockupTitle = new MockupItem() {
                Size = bigSize,
                Text = "Title",
                FontSize = 20,
                Kind = MockupItemKind.Label
            };
            AddItem(itemCaption, mockupTitle);

            itemCaption = Localize("Subtitle");
            MockupItem mockupSubtitle = new MockupItem() {
                Size = bigSize,
                Text = "Title 2",
                FontSize = 16,
                Kind = MockupItemKind.Label
            };
            AddItem(itemCaption, mockupSubtitle);
        }

        /// <summary>
        /// Adds composite and decorative mockups. Several pairs come from the same class and differ
        /// in one property: Orientation Left versus Up, IsActive true versus false, or the Text
        /// contents. Many entries set StyleName to a "Node n" value; only the string is chosen
        /// here.
        /// </summary>
        protected void AddAdvanced() {
            string itemCaption;

            itemCaption = Localize("Accordion");
            // The accordion's sections are packed into a single Text string separated by newlines,
            // with extra "%" and "!" characters on some entries. Nothing in this file interprets
            // those markers; MockupAccordion receives the string as is.
            MockupAccordion mockupAccordion = new MockupAccordion() {
                Size = bigSize,
                Text = "Item1\nItem2%\n!Item3\n!Item4%",
                FontSize = buttonFontSize
            };
            AddItem(itemCaption, mockupAccordion);

            itemCaption = Localize("ColorPicker");
            // The size is spelled out as 24 × 24 instead of using size24, because that field is 24
            // × 32.
            MockupColorPicker mockupColorPicker = new MockupColorPicker() {
                Size = new Vector2D(24, 24),
                StyleName = "Node 1"
            };
            AddItem(itemCaption, mockupColorPicker);

            itemCaption = Localize("Chart");
            // The two chart samples share bigSize and differ only in Orientation (Left, then Up)
            // and in their style name ("Node 2" and "Node 3").
            MockupChart mockupChart = new MockupChart() {
                Size = bigSize,
                Orientation = Direction.Left,
                StyleName = "Node 2"
            };
            AddItem(itemCaption, mockupChart);

            itemCaption = Localize("Chart");
            MockupChart mockupChart1 = new MockupChart() {
                Size = bigSize,
                Orientation = Direction.Up,
                StyleName = "Node 3"
            };
            AddItem(itemCaption, mockupChart1);

            itemCaption = Localize("PieChart");
            // MockupPieChart2 and MockupPieChart3 are distinct classes that share the "PieChart"
            // caption and size32 (32 × 32). Only the class and the style name tell them apart
            // here.
            MockupPieChart2 mockupPieChart2 = new MockupPieChart2() {
                Size = size32,
                StyleName = "Node 4"
            };
            AddItem(itemCaption, mockupPieChart2);

            itemCaption = Localize("PieChart");
            MockupPieChart3 mockupPieChart3 = new MockupPieChart3() {
                Size = size32,
                StyleName = "Node 5"
            };
            AddItem(itemCaption, mockupPieChart3);

            itemCaption = Localize("Switch");
            // Both switch samples use the same 48 × 24 size and style "Node 6". The only
            // difference between them is IsActive.
            MockupSwitch mockupSwitchOn = new MockupSwitch() {
                Size = new Vector2D(48, 24),
                IsActive = true,
                FontSize = buttonFontSize,
                StyleName = "Node 6"
            };
            AddItem(itemCaption, mockupSwitchOn);

            itemCaption = Localize("Switch");
            MockupSwitch mockupSwitchOff = new MockupSwitch() {
                Size = new Vector2D(48, 24),
                IsActive = false,
                FontSize = buttonFontSize,
                StyleName = "Node 6"
            };
            AddItem(itemCaption, mockupSwitchOff);

            itemCaption = Localize("Picture");
            // Only Size is set, so every other property keeps MockupPicture's defaults.
            MockupPicture mockupPicture = new MockupPicture() {
                Size = size32
            };
            AddItem(itemCaption, mockupPicture);

            itemCaption = Localize("MessageBox");
            // The three message-box samples differ only in their comma-separated Text, which has
            // three, four and five parts. They use FontSize 8 instead of buttonFontSize so the
            // extra parts have room in 60 × 40.
            MockupMessageBox mockupMessageBoxOk = new MockupMessageBox() {
                Size = bigSize,
                FontSize = 8,
                Text = "Title, Message, OK"
            };
            AddItem(itemCaption, mockupMessageBoxOk);

            itemCaption = Localize("MessageBox");
            MockupMessageBox mockupMessageBoxYesNo = new MockupMessageBox() {
                Size = bigSize,
                FontSize = 8,
                Text = "Title, Are you sure?, Yes, No"
            };
            AddItem(itemCaption, mockupMessageBoxYesNo);

            itemCaption = Localize("MessageBox");
            MockupMessageBox mockupMessageBoxYesNoCancel = new MockupMessageBox() {
                Size = bigSize,
                FontSize = 8,
                Text = "Title, Are you sure?, Yes, No, Cancel"
            };
            AddItem(itemCaption, mockupMessageBoxYesNoCancel);

            // Horizontal bars use size48 with three entries ("A, B, C"), and vertical bars use
            // size24 with two. Orientation Left marks horizontal and Up marks vertical. The button
            // bars leave Kind unset, while the menu and link bars set it to Menu and Links.
            itemCaption = Localize("ButtonBarHorizontal", "Button bar horizontal");
            MockupBar mockupButtonBarHorizontal = new MockupBar() {
                Size = size48,
                Text = "A, B, C",
                FontSize = buttonFontSize,
                Orientation = Direction.Left
            };
            AddItem(itemCaption, mockupButtonBarHorizontal);

            itemCaption = Localize("ButtonBarVertical", "Button bar vertical");
            MockupBar mockupButtonBarVertical = new MockupBar() {
                Size = size24,
                Text = "A, B",
                FontSize = buttonFontSize,
                Orientation = Direction.Up
            };
            AddItem(itemCaption, mockupButtonBarVertical);

            itemCaption = Localize("MenuBarHorizontal", "Menu bar horizontal");
            MockupBar mockupMenuBarHorizontal = new MockupBar() {
                Size = size48,
                Text = "A, B, C",
                FontSize = buttonFontSize,
                Orientation = Direction.Left,
                Kind = MockupBarKind.Menu
            };
            AddItem(itemCaption, mockupMenuBarHorizontal);

            itemCaption = Localize("MenuBarVertical", "Menu bar vertical");
            MockupBar mockupMenuBarVertical = new MockupBar() {
                Size = size24,
                Text = "A, B",
                FontSize = buttonFontSize,
                Orientation = Direction.Up,
                Kind = MockupBarKind.Menu
            };
            AddItem(itemCaption, mockupMenuBarVertical);

            itemCaption = Localize("LinkBarHorizontal", "Link bar horizontal");
            MockupBar mockupLinkBarHorizontal = new MockupBar() {
                Size = size48,
                Text = "A, B, C",
                FontSize = buttonFontSize,
                Orientation = Direction.Left,
                Kind = MockupBarKind.Links
            };
            AddItem(itemCaption, mockupLinkBarHorizontal);

            itemCaption = Localize("LinkBarVertical", "Link bar vertical");
            MockupBar mockupLinkBarVertical = new MockupBar() {
                Size = size24,
                Text = "A, B",
                FontSize = buttonFontSize,
                Orientation = Direction.Up,
                Kind = MockupBarKind.Links
            };
            AddItem(itemCaption, mockupLinkBarVertical);

            itemCaption = Localize("SliderHorizontal");
            // Each horizontal/vertical pair swaps the size, 32 × 4 versus 4 × 32, and pairs it
            // with Orientation Left or Up. The slider, progress bar, scroll bar, splitter and line
            // samples below follow the same pattern, so when changing one half of a pair, the
            // other half may need a matching change.
            MockupSlider mockupSliderHorizontal = new MockupSlider() {
                Size = new Vector2D(32, 4),
                Orientation = Direction.Left
            };
            AddItem(itemCaption, mockupSliderHorizontal);

            itemCaption = Localize("SliderVertical");
            MockupSlider mockupSliderVertical = new MockupSlider() {
                Size = new Vector2D(4, 32),
                Orientation = Direction.Up
            };
            AddItem(itemCaption, mockupSliderVertical);

            itemCaption = Localize("ProgressBarHorizontal");
            // RelativePosition 0.7 is set on both progress bars. How MockupProgressBar uses the
            // value is not shown here.
            MockupProgressBar mockupProgressBarHorizontal = new MockupProgressBar() {
                Size = new Vector2D(32, 4),
                Orientation = Direction.Left,
                RelativePosition = 0.7
            };
            AddItem(itemCaption, mockupProgressBarHorizontal);

            itemCaption = Localize("ProgressBarVertical");
            MockupProgressBar mockupProgressBarVertical = new MockupProgressBar() {
                Size = new Vector2D(4, 32),
                Orientation = Direction.Up,
                RelativePosition = 0.7
            };
            AddItem(itemCaption, mockupProgressBarVertical);

            itemCaption = Localize("ScrollBarHorizontal");
            // The trailing comma after the last initializer is legal in C# and has no effect.
            MockupScrollBar mockupScrollBarHorizontal = new MockupScrollBar() {
                Size = new Vector2D(32, 4),
                Orientation = Direction.Left,
            };
            AddItem(itemCaption, mockupScrollBarHorizontal);

            itemCaption = Localize("ScrollBarVertical");
            MockupScrollBar mockupScrollBarVertical = new MockupScrollBar() {
                Size = new Vector2D(4, 32),
                Orientation = Direction.Up,
            };
            AddItem(itemCaption, mockupScrollBarVertical);

            itemCaption = Localize("SplitterHorizontal");
            MockupSplitter mockupSplitterHorizontal = new MockupSplitter() {
                Size = new Vector2D(32, 4),
                Orientation = Direction.Left
            };
            AddItem(itemCaption, mockupSplitterHorizontal);

            itemCaption = Localize("SplitterVertical");
            MockupSplitter mockupSplitterVertical = new MockupSplitter() {
                Size = new Vector2D(4, 32),
                Orientation = Direction.Up
            };
            AddItem(itemCaption, mockupSplitterVertical);

            itemCaption = Localize("LineHorizontal");
            MockupLine mockupLineHorizontal = new MockupLine() {
                Size = new Vector2D(32, 4),
                Orientation = Direction.Left
            };
            AddItem(itemCaption, mockupLineHorizontal);

            itemCaption = Localize("LineVertical");
            MockupLine mockupLineVertical = new MockupLine() {
                Size = new Vector2D(4, 32),
                Orientation = Direction.Up
            };
            AddItem(itemCaption, mockupLineVertical);
        }

        /// <summary>
        /// Adds list-style samples. All of them are MockupList instances on bigSize with
        /// buttonFontSize. They differ only in their Text and in the ShowBackground and
        /// ShowSeparators flags.
        /// </summary>
        protected void AddLists() {
            string itemCaption;

            itemCaption = Localize("UniversalList", "Universal list");
            // Each newline-separated line of Text carries prefix and suffix markers such as "[x]",
            // "()", "(*)", "*>", "!" and a trailing "_", and some lines contain a comma. This file
            // passes the string through unchanged, so what the markers mean is decided entirely by
            // MockupList.
            MockupList mockupList = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "Item_\nItem\n[x]Check\n[]Uncheck\n(*)On\n()Off\n*>Bullet\nx>>Checkmark\nLeft,Right\n!Item select\n[x]!Check select\n[]!Uncheck select\n(*)!On select\n()!Off select\n*!>Bullet select\nx!>>Checkmark select\n!Left select,Right"
            };
            AddItem(itemCaption, mockupList);

            itemCaption = Localize("DataGrid", "DataGrid");
            // Unlike the plain list, the grid sets both ShowBackground and ShowSeparators, and its
            // lines additionally contain "|" characters within each line.
            MockupList mockupDataGrid = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                ShowBackground = true,
                ShowSeparators = true,
                Text = "a|b|Loooong\nc|d\n*|()|(*)\nx|[]|[x]\n!Select|None|!Select\nL,R|!L,R|*L,R"
            };
            AddItem(itemCaption, mockupDataGrid);

            itemCaption = Localize("Menu", "Menu");
            // The menu sets ShowBackground but not ShowSeparators, so it gets whatever separator
            // default MockupList has.
            MockupList mockupMenu = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                ShowBackground = true,
                Text = "New_\nClose_\nOpen,Ctrl+O\nSave,Ctrl+S_\nFirst\n*Second\nThird_\nx Option 1\nOption 2\nxOption 3_\n!Exit"
            };
            AddItem(itemCaption, mockupMenu);

            itemCaption = Localize("Tree", "Tree");
            // The tree sample uses the same markup as the universal list. The ">" and ">>"
            // prefixes appear on the nested-looking lines.
            MockupList mockupTree = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "*Item\n*>Item\n[]>>Check\n[]>>Check\n[x]>>Check\nxItem\n(*)>Item\n[]>>Check\n[]>>Check\n[x]>>Check"
            };
            AddItem(itemCaption, mockupTree);

            itemCaption = Localize("TextBulletList", "Bullet list");
            // The four short lists below each contain two lines and use a single marker style, one
            // for each of the marker families shown in the universal list.
            MockupList mockupBulletList = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "*Item 1\n*Item2"
            };
            AddItem(itemCaption, mockupBulletList);

            itemCaption = Localize("TextCheckmarkList", "Checkmark list");
            MockupList mockupCheckmarkList = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "xItem 1\nxItem2"
            };
            AddItem(itemCaption, mockupCheckmarkList);

            itemCaption = Localize("CheckBoxList", "CheckBox list");
            MockupList mockupCheckBoxList = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "[x]Check\n[]None"
            };
            AddItem(itemCaption, mockupCheckBoxList);

            itemCaption = Localize("RadioButtonList", "RadioButton list");
            MockupList mockupRadioButtonList = new MockupList() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "(*)On\n()Off"
            };
            AddItem(itemCaption, mockupRadioButtonList);
        }

        /// <summary>
        /// Adds container controls. These are the tab controls, two group boxes and two windows,
        /// all on bigSize with buttonFontSize.
        /// </summary>
        protected void AddContainers() {
            // One tab control is created for each of the four listed kinds, giving four entries
            // that share the "TabControl" caption and Text. Adding a kind to this array adds
            // another entry with no other changes.
            foreach (var kind in new MockupTabControlKind[] { MockupTabControlKind.TopTabs, MockupTabControlKind.BottomTabs, MockupTabControlKind.LeftTabs, MockupTabControlKind.RightTabs}) {
                string itemCaption = Localize("TabControl");
                MockupTabControl mockupTabControl = new MockupTabControl() {
                    Size = bigSize,
                    FontSize = buttonFontSize,
                    Text = "Tab1, Tab2, !Tab3, Tab4",
                    Kind = kind
                };
                AddItem(itemCaption, mockupTabControl);
            }

            string itemCaption1 = Localize("Groupbox");
            // The first group box and window leave TextAlignment unset, so they take their class
            // default. Their counterparts set Center and Right, which is the only difference
            // within each pair.
            MockupGroupbox mockupGroupboxLeft = new MockupGroupbox() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "Group"
            };
            AddItem(itemCaption1, mockupGroupboxLeft);

            string itemCaption2 = Localize("Groupbox");
            MockupGroupbox mockupGroupboxCenter = new MockupGroupbox() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "Group",
                TextAlignment = TextAlign.Center
            };
            AddItem(itemCaption2, mockupGroupboxCenter);

            string itemCaption3 = Localize("Window");
            MockupWindow mockupWindowLeft = new MockupWindow() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "Window"
            };
            AddItem(itemCaption3, mockupWindowLeft);

            string itemCaption4 = Localize("Window");
            MockupWindow mockupWindowRight = new MockupWindow() {
                Size = bigSize,
                FontSize = buttonFontSize,
                Text = "Window",
                TextAlignment = TextAlign.Right
            };
            AddItem(itemCaption4, mockupWindowRight);
        }

        /// <summary>
        /// Adds general-purpose shapes: rectangle, ellipse, note, three callouts, six straight
        /// arrows through AddArrow, three bent arrows and nine text brackets.
        /// </summary>
        protected void AddCommon() {
            string itemCaption;

            itemCaption = Localize("Rectangle");
            RectangleBlock rectangle = new RectangleBlock() {
                Size = size48
            };
            AddItem(itemCaption, rectangle);
            
            itemCaption = Localize("Ellipse");
            EllipseBlock ellipse = new EllipseBlock() {
                Size = size48
            };
            AddItem(itemCaption, ellipse);

            itemCaption = Localize("Note");
            MindMapNote mindMapNote1 = new MindMapNote() {
                Size = size48
            };
            AddItem(itemCaption, mindMapNote1);

            itemCaption = Localize("RectangleCallout", "Rectangle callout");
            // The callouts set only StyleName and no Size, so they keep whatever default size
            // their classes define rather than one of this class's size fields.
            MindMapRectangleCallout mindMapRectangleCallout = new MindMapRectangleCallout() {
                StyleName = "Node 1"
            };
            AddItem(itemCaption, mindMapRectangleCallout);

            itemCaption = Localize("CloudCallout", "Cloud callout");
            MindMapCloudCallout mindMapCloudCallout = new MindMapCloudCallout() {
                StyleName = "Node 2"
            };
            AddItem(itemCaption, mindMapCloudCallout);

            itemCaption = Localize("EllipseCallout", "Ellipse callout");
            MindMapEllipseCallout mindMapEllipseCallout = new MindMapEllipseCallout() {
                StyleName = "Node 3"
            };
            AddItem(itemCaption, mindMapEllipseCallout);
            
            // The cap kinds passed here give the start cap and then the end cap. All six use a
            // Closed end cap. The last argument picks the style: for example, 4 produces StyleName
            // "Node 4".
            AddArrow(Localize("Arrow"), AdvancedArrowCapKind.Line, AdvancedArrowCapKind.Closed, 1);
            AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.Closed, AdvancedArrowCapKind.Closed, 2);
            AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Closed, 3);
            AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.Chevron, AdvancedArrowCapKind.Closed, 4);
            AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.Expanding, AdvancedArrowCapKind.Closed, 5);
            AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.Constricting, AdvancedArrowCapKind.Closed, 6);

            itemCaption = Localize("BentArrow", "Bent arrow");
            // The three bent arrows share the same start (2, 16), end (46, 30) and control point
            // (25, 8). They differ only in DoubleSided, IsConstriction and StyleName.
            BentArrow pisuBentArrow = new BentArrow() {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
                IsRound = true,
                StyleName = "Node 7"
            };
            AddItem(itemCaption, pisuBentArrow);

            itemCaption = Localize("ConstrictingBentArrow", "Constricting bent arrow");
            BentArrow pisuBentArrowConstriction = new BentArrow() {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
                IsRound = true,
                IsConstriction = true,
                StyleName = "Node 8"
            };
            AddItem(itemCaption, pisuBentArrowConstriction);

            itemCaption = Localize("DoubleBentArrow", "Double bent arrow");
            BentArrow pisuDoubleBentArrow = new BentArrow() {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = true,
                IsRound = true,
                StyleName = "Node 1"
            };
            AddItem(itemCaption, pisuDoubleBentArrow);

            // Shared 48 × 24 size for the nine bracket samples. Every bracket also uses
            // AbsoluteBracketWidth 10.
            var size = new Vector2D(48, 24);

            itemCaption = Localize("SquareLeftTextBracket", "Square left text bracket");
            // Three bracket types (Square, Round, Curly) are each combined with three variants.
            // The variants are: no flag (captioned "left"), DoubleSided, and IsCallout. No bracket
            // sets both flags.
            var pisuLeftTextBracketSquare = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Square,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuLeftTextBracketSquare);

            itemCaption = Localize("RoundLeftTextBracket", "Round left text bracket");
            var pisuLeftTextBracketRound = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Round,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuLeftTextBracketRound);

            itemCaption = Localize("FigureLeftTextBracket", "Figure left text bracket");
            var pisuLeftTextBracketFigure = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Curly,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuLeftTextBracketFigure);

            itemCaption = Localize("SquareDoubleTextBracket", "Square double text bracket");
            var pisuDoubleTextBracketSquare = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Square,
                DoubleSided = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuDoubleTextBracketSquare);

            itemCaption = Localize("RoundDoubleTextBracket", "Round double text bracket");
            var pisuDoubleTextBracketRound = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Round,
                DoubleSided = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuDoubleTextBracketRound);

            itemCaption = Localize("FigureDoubleTextBracket", "Figure double text bracket");
            var pisuDoubleTextBracketFigure = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Curly,
                DoubleSided = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuDoubleTextBracketFigure);

            itemCaption = Localize("SquareCalloutTextBracket", "Square callout text bracket");
            var pisuCalloutTextBracketSquare = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Square,
                IsCallout = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuCalloutTextBracketSquare);

            itemCaption = Localize("RoundCalloutTextBracket", "Round callout text bracket");
            var pisuCalloutTextBracketRound = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Round,
                IsCallout = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuCalloutTextBracketRound);

            itemCaption = Localize("FigureCalloutTextBracket", "Figure callout text bracket");
            var pisuCalloutTextBracketFigure = new AdvancedShapes.BracketText() {
                BracketType = AdvancedShapes.BracketType.Curly,
                IsCallout = true,
                Size = size,
                AbsoluteBracketWidth = 10
            };
            AddItem(itemCaption, pisuCalloutTextBracketFigure);
        }

        /// <summary>
        /// Builds one straight AdvancedArrow and adds it under the given caption. Only the cap
        /// kinds and the style number vary between calls.
        /// </summary>
        private void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind, int nodeNumber) {
            string itemCaption = caption;
            // The arrow runs horizontally from (2, 16) to (46, 16), a length of 44, with width 4
            // and cap control point (8, 8). StyleName is built by concatenation, so nodeNumber 6
            // gives "Node 6".
            AdvancedArrow pisuArrow = new AdvancedArrow() {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 16),
                StartCapKind = startCapKind,
                EndCapKind = endCapKind,
                Width = 4,
                CapControlPoint = new Vector2D(8, 8),
                StyleName = "Node " + nodeNumber
            };
            AddItem(itemCaption, pisuArrow);
        }
    }
}
