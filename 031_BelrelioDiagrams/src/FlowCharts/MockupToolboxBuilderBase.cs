/*
 * Supplies the shared content for the "Mockup" toolbox group: the group name and caption, the
 * localization section, a base priority of 15000, and five fill methods that each populate one
 * category with preconfigured mockup elements. Each derived builder overrides CreateElements to
 * call one of AddItems, AddAdvanced, AddLists, AddContainers or AddCommon, and overrides the
 * category name and caption. Each one adds its own offset of 10 to 50 to the base priority, e.g.
 * 15000 + 20 = 15020 for advanced controls. The size fields below are shared by every fill method,
 * so changing one resizes every element that uses it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Base class for mockup toolbox builders
    /// </summary>
    public abstract class MockupToolboxBuilderBase : ToolboxBuilderBase
    {
        /// <summary>
        /// Only the width matches the number in the name; all three size* fields are 32 units tall.
        /// </summary>
        Vector2D size24 = new Vector2D(24, 32);
        Vector2D size32 = new Vector2D(32, 32);
        Vector2D size48 = new Vector2D(48, 32);
        /// <summary>
        /// Default size for single-line controls in AddItems; the NumericUpDown entry also derives
        /// its size from this value.
        /// </summary>
        Vector2D buttonSize = new Vector2D(60, 15);
        /// <summary>
        /// Shared font size for most text-bearing elements; Title, Subtitle and the message boxes
        /// set their own values (20, 16 and 8).
        /// </summary>
        int buttonFontSize = 10;
        /// <summary>
        /// Used by the larger elements: titles, accordion, charts, message boxes, every list, tab
        /// controls, groupboxes and windows.
        /// </summary>
        Vector2D bigSize = new Vector2D(60, 40);

        /// <inheritdoc/>
        protected override string GetGroupCaption()
        {
            // The group caption comes from LocalizeGroup, while the category caption comes from
            // Localize. Derived builders override only the category pair, so all of them stay in
            // this one group.
            return LocalizeGroup("Mockup", "Mockup");
        }

        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // Inherited category caption for any subclass that does not override it; every derived
            // builder shown here overrides it.
            return Localize("Mockup", "Mockup");
        }

        /// <inheritdoc/>
        protected override string GetGroupName()
        {
            // Group and category identifiers are plain keys, kept apart from the localized
            // captions.
            return "Mockup";
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "Mockup";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Base priority for the whole group; derived builders add their offset to it, e.g.
                // Items 15010, Lists 15030, Common 15050.
                return 15000;
            }
        }

        /// <inheritdoc/>
        protected override string GetLocalizeSectionName()
        {
            // Section name used for localization by this class and its derived builders; keys used
            // below, such as "Button" or "TabControl", belong to it.
            return "Belrelio.Diagrams.FlowCharts.Mockup";
        }

        /// <summary>
        /// Add items.
        /// </summary>
        protected void AddItems()
        {
            // The plain button leaves Kind at the MockupItem default; every other entry in this
            // method sets Kind explicitly.
            AddItem(Localize("Button"), new MockupItem() { Size = buttonSize, Text = "Button", FontSize = buttonFontSize });
            AddItem(Localize("TextBox"), new MockupItem() { Size = buttonSize, Text = "Text", FontSize = buttonFontSize, Kind = MockupItemKind.TextBox });
            // The CheckBox and RadioButton captions each appear twice, once for the Off kind and
            // once for the On kind, so each pair shares one caption and differs only in state.
            AddItem(Localize("CheckBox"), new MockupItem() { Size = buttonSize, Text = "Check", FontSize = buttonFontSize, Kind = MockupItemKind.CheckBoxOff });
            AddItem(Localize("CheckBox"), new MockupItem() { Size = buttonSize, Text = "Check", FontSize = buttonFontSize, Kind = MockupItemKind.CheckBoxOn });
            AddItem(Localize("RadioButton"), new MockupItem() { Size = buttonSize, Text = "Radio", FontSize = buttonFontSize, Kind = MockupItemKind.RadioButtonOff });
            AddItem(Localize("RadioButton"), new MockupItem() { Size = buttonSize, Text = "Radio", FontSize = buttonFontSize, Kind = MockupItemKind.RadioButtonOn });
            AddItem(Localize("ComboBox"), new MockupItem() { Size = buttonSize, Text = "Combo", FontSize = buttonFontSize, Kind = MockupItemKind.ComboBox });
            // Size works out to (30, 15): twice the button height wide and one button height tall,
            // so the box keeps its proportions if buttonSize changes.
            AddItem(Localize("NumericUpDown"), new MockupItem() { Size = new Vector2D(buttonSize.Y * 2, buttonSize.Y), Text = "5", FontSize = buttonFontSize, Kind = MockupItemKind.NumericUpDown });
            // Label and Link use size48 (48×32) instead of buttonSize.
            AddItem(Localize("Label"), new MockupItem() { Size = size48, Text = "Label", FontSize = buttonFontSize, Kind = MockupItemKind.Label });
            AddItem(Localize("Link"), new MockupItem() { Size = size48, Text = "Link", FontSize = buttonFontSize, Kind = MockupItemKind.Link });
            AddItem(Localize("SearchTextBox"), new MockupItem() { Size = buttonSize, Text = "Search", FontSize = buttonFontSize, Kind = MockupItemKind.SearchTextBox });
            // Title and Subtitle reuse MockupItemKind.Label at bigSize and differ from the plain
            // label only in text and in font size (20 or 16).
            AddItem(Localize("Title"), new MockupItem() { Size = bigSize, Text = "Title", FontSize = 20, Kind = MockupItemKind.Label });
            AddItem(Localize("Subtitle"), new MockupItem() { Size = bigSize, Text = "Title 2", FontSize = 16, Kind = MockupItemKind.Label });
        }

        /// <summary>
        /// Add elements from Advanced section.
        /// </summary>
        protected void AddAdvanced()
        {
            // Text holds newline-separated entries with marker characters; this method only stores
            // the string, and the element type reads it from Text.
            AddItem(Localize("Accordion"), new MockupAccordion() { Size = bigSize, Text = "Item1\nItem2%\n!Item3\n!Item4%", FontSize = buttonFontSize });
            // A square 24×24 size is set inline instead of using a shared field, and no text or
            // font size is given.
            AddItem(Localize("ColorPicker"), new MockupColorPicker() { Size = new Vector2D(24, 24), StyleName = "Node 1" });
            // The two charts differ only in Orientation and StyleName; the "Node n" style names
            // vary the look between neighboring entries.
            AddItem(Localize("Chart"), new MockupChart() { Size = bigSize, Orientation = Direction.Horizontal, StyleName = "Node 2" });
            AddItem(Localize("Chart"), new MockupChart() { Size = bigSize, Orientation = Direction.Vertical, StyleName = "Node 3" });
            // The two pie charts share one caption and are told apart by element type, not by a
            // property.
            AddItem(Localize("PieChart"), new MockupPieChart2() { Size = size32, StyleName = "Node 4" });
            AddItem(Localize("PieChart"), new MockupPieChart3() { Size = size32, StyleName = "Node 5" });
            // Both switches share the 48×24 size and style "Node 6" and differ only in IsActive.
            AddItem(Localize("Switch"), new MockupSwitch() { Size = new Vector2D(48, 24), IsActive = true, FontSize = buttonFontSize, StyleName = "Node 6" });
            AddItem(Localize("Switch"), new MockupSwitch() { Size = new Vector2D(48, 24), IsActive = false, FontSize = buttonFontSize, StyleName = "Node 6" });
            AddItem(Localize("Picture"), new MockupPicture() { Size = size32 });
            // The three message boxes share size, font size 8 and caption. Their comma-separated
            // Text grows from one to three entries after the first two.
            AddItem(Localize("MessageBox"), new MockupMessageBox() { Size = bigSize, FontSize = 8, Text = "Title, Message, OK" });
            AddItem(Localize("MessageBox"), new MockupMessageBox() { Size = bigSize, FontSize = 8, Text = "Title, Are you sure?, Yes, No" });
            AddItem(Localize("MessageBox"), new MockupMessageBox() { Size = bigSize, FontSize = 8, Text = "Title, Are you sure?, Yes, No, Cancel" });
            // Bars come in horizontal and vertical pairs. Horizontal bars use size48 with "A, B,
            // C", and vertical bars use size24 with "A, B". Kind keeps its default for button bars
            // and is set to MenuBar or LinkBar for the others.
            AddItem(Localize("ButtonBarHorizontal", "Button bar horizontal"), new MockupBar() { Size = size48, Text = "A, B, C", FontSize = buttonFontSize, Orientation = Direction.Horizontal });
            AddItem(Localize("ButtonBarVertical", "Button bar vertical"), new MockupBar() { Size = size24, Text = "A, B", FontSize = buttonFontSize, Orientation = Direction.Vertical });
            AddItem(Localize("MenuBarHorizontal", "Menu bar horizontal"), new MockupBar() { Size = size48, Text = "A, B, C", FontSize = buttonFontSize, Orientation = Direction.Horizontal, Kind = MockupBarKind.MenuBar });
            AddItem(Localize("MenuBarVertical", "Menu bar vertical"), new MockupBar() { Size = size24, Text = "A, B", FontSize = buttonFontSize, Orientation = Direction.Vertical, Kind = MockupBarKind.MenuBar });
            AddItem(Localize("LinkBarHorizontal", "Link bar horizontal"), new MockupBar() { Size = size48, Text = "A, B, C", FontSize = buttonFontSize, Orientation = Direction.Horizontal, Kind = MockupBarKind.LinkBar });
            AddItem(Localize("LinkBarVertical", "Link bar vertical"), new MockupBar() { Size = size24, Text = "A, B", FontSize = buttonFontSize, Orientation = Direction.Vertical, Kind = MockupBarKind.LinkBar });
            // Orientation pairs follow the same pattern: horizontal is 32×4 and vertical swaps to
            // 4×32. This holds for sliders, progress bars (both at RelativePosition 0.7), scroll
            // bars, splitters and lines.
            AddItem(Localize("SliderHorizontal"), new MockupSlider() { Size = new Vector2D(32, 4), Orientation = Direction.Horizontal });
            AddItem(Localize("SliderVertical"), new MockupSlider() { Size = new Vector2D(4, 32), Orientation = Direction.Vertical });
            AddItem(Localize("ProgressBarHorizontal"), new MockupProgressBar() { Size = new Vector2D(32, 4), Orientation = Direction.Horizontal, RelativePosition = 0.7 });
            AddItem(Localize("ProgressBarVertical"), new MockupProgressBar() { Size = new Vector2D(4, 32), Orientation = Direction.Vertical, RelativePosition = 0.7 });
            AddItem(Localize("ScrollBarHorizontal"), new MockupScrollBar() { Size = new Vector2D(32, 4), Orientation = Direction.Horizontal });
            AddItem(Localize("ScrollBarVertical"), new MockupScrollBar() { Size = new Vector2D(4, 32), Orientation = Direction.Vertical });
            AddItem(Localize("SplitterHorizontal"), new MockupSplitter() { Size = new Vector2D(32, 4), Orientation = Direction.Horizontal });
            AddItem(Localize("SplitterVertical"), new MockupSplitter() { Size = new Vector2D(4, 32), Orientation = Direction.Vertical });
            AddItem(Localize("LineHorizontal"), new MockupLine() { Size = new Vector2D(32, 4), Orientation = Direction.Horizontal });
            AddItem(Localize("LineVertical"), new MockupLine() { Size = new Vector2D(4, 32), Orientation = Direction.Vertical });
        }

        /// <summary>
        /// Add elements from Lists section.
        /// </summary>
        protected void AddLists()
        {
            // One entry per line, with prefixes and suffixes such as "*", "x", "[x]"/"[]",
            // "(*)"/"()", ">", "!", "_" and commas. The lists below reuse subsets of this same
            // syntax.
            AddItem(Localize("UniversalList", "Universal list"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "Item_\nItem\n[x]Check\n[]Uncheck\n(*)On\n()Off\n*>Bullet\nx>>Checkmark\nLeft,Right\n!Item select\n[x]!Check select\n[]!Uncheck select\n(*)!On select\n()!Off select\n*!>Bullet select\nx!>>Checkmark select\n!Left select,Right" });
            // DataGrid enables both ShowBackground and ShowSeparators and splits each line into
            // cells with "|". Menu below enables only the background.
            AddItem(Localize("DataGrid", "DataGrid"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, ShowBackground = true, ShowSeparators = true, Text = "a|b|Loooong\nc|d\n*|()|(*)\nx|[]|[x]\n!Select|None|!Select\nL,R|!L,R|*L,R" });
            AddItem(Localize("Menu", "Menu"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, ShowBackground = true, Text = "New_\nClose_\nOpen,Ctrl+O\nSave,Ctrl+S_\nFirst\n*Second\nThird_\nx Option 1\nOption 2\nxOption 3_\n!Exit" });
            AddItem(Localize("Tree", "Tree"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "*Item\n*>Item\n[]>>Check\n[]>>Check\n[x]>>Check\nxItem\n(*)>Item\n[]>>Check\n[]>>Check\n[x]>>Check" });
            AddItem(Localize("TextBulletList", "Bullet list"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "*Item 1\n*Item2" });
            AddItem(Localize("TextCheckmarkList", "Checkmark list"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "xItem 1\nxItem2" });
            AddItem(Localize("CheckBoxList", "CheckBox list"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "[x]Check\n[]None" });
            AddItem(Localize("RadioButtonList", "RadioButton list"), new MockupList() { Size = bigSize, FontSize = buttonFontSize, Text = "(*)On\n()Off" });
        }

        /// <summary>
        /// Add elements from Containers section.
        /// </summary>
        protected void AddContainers()
        {
            // Adds one tab control per kind, in this array order, all with the same caption, size
            // and text.
            var kinds = new MockupTabControlKind[] { MockupTabControlKind.Top, MockupTabControlKind.Bottom, MockupTabControlKind.Left, MockupTabControlKind.Right };
            foreach (var k in kinds)
            {
                AddItem(Localize("TabControl"), new MockupTabControl() { Size = bigSize, FontSize = buttonFontSize, Text = "Tab1, Tab2, !Tab3, Tab4", Kind = k });
            }
            // Groupbox and Window each appear twice: once with the default TextAlignment and once
            // with an explicit one (Center for the groupbox, Middle for the window).
            AddItem(Localize("Groupbox"), new MockupGroupbox() { Size = bigSize, FontSize = buttonFontSize, Text = "Group" });
            AddItem(Localize("Groupbox"), new MockupGroupbox() { Size = bigSize, FontSize = buttonFontSize, Text = "Group", TextAlignment = TextAlign.Center });
            AddItem(Localize("Window"), new MockupWindow() { Size = bigSize, FontSize = buttonFontSize, Text = "Window" });
            AddItem(Localize("Window"), new MockupWindow() { Size = bigSize, FontSize = buttonFontSize, Text = "Window", TextAlignment = TextAlign.Middle });
        }

        /// <summary>
        /// Add items from Common section.
        /// </summary>
        protected void AddCommon()
        {
            // The basic shapes use size48, while the three callouts set no Size and keep their
            // element types' own default.
            AddItem(Localize("Rectangle"), new RectangleBlock() { Size = size48 });
            AddItem(Localize("Ellipse"), new EllipseBlock() { Size = size48 });
            AddItem(Localize("Note"), new MindMapNote() { Size = size48 });
            AddItem(Localize("RectangleCallout", "Rectangle callout"), new MindMapRectangleCallout() { StyleName = "Node 1" });
            AddItem(Localize("CloudCallout", "Cloud callout"), new MindMapCloudCallout() { StyleName = "Node 2" });
            AddItem(Localize("EllipseCallout", "Ellipse callout"), new MindMapEllipseCallout() { StyleName = "Node 3" });

            // The last argument becomes the style "Node n", so these six arrows step through Node
            // 1 to Node 6. All share Common2 as the end cap and differ by start cap.
            AddArrow(Localize("Arrow"), AdvancedArrowCapKind.Plain, AdvancedArrowCapKind.Common2, 1);
            AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.Common2, AdvancedArrowCapKind.Common2, 2);
            AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Common2, 3);
            AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.Jag, AdvancedArrowCapKind.Common2, 4);
            AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.Expansion, AdvancedArrowCapKind.Common2, 5);
            AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.Constriction, AdvancedArrowCapKind.Common2, 6);

            // The three bent arrows share start (2,16), end (46,30) and control point (25,8); they
            // differ only in IsConstriction, DoubleSided and style.
            AddItem(Localize("BentArrow", "Bent arrow"), new BentArrow() { StartPoint = new Vector2D(2, 16), EndPoint = new Vector2D(46, 30), ActualControlPoint = new Vector2D(25, 8), DoubleSided = false, IsRound = true, StyleName = "Node 7" });
            AddItem(Localize("ConstrictingBentArrow", "Constricting bent arrow"), new BentArrow() { StartPoint = new Vector2D(2, 16), EndPoint = new Vector2D(46, 30), ActualControlPoint = new Vector2D(25, 8), DoubleSided = false, IsRound = true, IsConstriction = true, StyleName = "Node 8" });
            AddItem(Localize("DoubleBentArrow", "Double bent arrow"), new BentArrow() { StartPoint = new Vector2D(2, 16), EndPoint = new Vector2D(46, 30), ActualControlPoint = new Vector2D(25, 8), DoubleSided = true, IsRound = true, StyleName = "Node 1" });

            // A local 48×24 size is shared by all nine bracket entries. They cover three bracket
            // types, each as a left bracket, DoubleSided and IsCallout, all with a 10-unit
            // AbsoluteBracketWidth.
            Vector2D size = new Vector2D(48, 24);
            AddItem(Localize("SquareLeftTextBracket", "Square left text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Square, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundLeftTextBracket", "Round left text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Round, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureLeftTextBracket", "Figure left text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Figured, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("SquareDoubleTextBracket", "Square double text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Square, DoubleSided = true, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundDoubleTextBracket", "Round double text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Round, DoubleSided = true, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureDoubleTextBracket", "Figure double text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Figured, DoubleSided = true, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("SquareCalloutTextBracket", "Square callout text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Square, IsCallout = true, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundCalloutTextBracket", "Round callout text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Round, IsCallout = true, Size = size, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureCalloutTextBracket", "Figure callout text bracket"), new AdvancedShapes.BracketText() { BracketType = AdvancedShapes.BracketType.Figured, IsCallout = true, Size = size, AbsoluteBracketWidth = 10 });
        }

        /// <summary>
        /// Builds a straight arrow template, used only by AddCommon. nodeNumber is appended to the
        /// style name, e.g. 3 gives "Node 3".
        /// </summary>
        void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind, int nodeNumber)
        {
            // The arrow runs from x=2 to x=46 at y=16, so it is horizontal and 44 units long;
            // Width 4 and the (8,8) cap control point are the same for every caller.
            AddItem(caption, new AdvancedArrow() { StartPoint = new Vector2D(2, 16), EndPoint = new Vector2D(46, 16), StartCapKind = startCapKind, EndCapKind = endCapKind, Width = 4, CapControlPoint = new Vector2D(8, 8), StyleName = "Node " + nodeNumber });
        }
    }
}
