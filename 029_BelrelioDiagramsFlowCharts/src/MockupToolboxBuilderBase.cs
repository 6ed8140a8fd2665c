/*
 * Fills a toolbox group and category, both named "Mockup", with preconfigured drawing elements.
 * Each entry pairs a caption from Localize with a newly built element; the element's size, text,
 * font size, kind, orientation or style name is set before it is handed to AddItem. Four protected
 * methods build the sets: simple controls, advanced widgets, lists and containers, and common
 * shapes, arrows and brackets. None of them is called inside this class, so a derived class
 * chooses which run and in what order. The size and font fields at the end supply the dimensions
 * most entries reuse.
 */
using System;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  /// <summary>
  /// Abstract, so it is used only through a subclass. The overrides below fix the group, category
  /// and localization section names, and the protected Add methods are the building blocks that
  /// subclass invokes.
  /// </summary>
  public abstract class MockupToolboxBuilderBase : ToolboxBuilderBase
  {
    /// <summary>
    /// Unlike GetGroupName, which returns the literal, this passes the word through Localize with
    /// the key "Mockup" and the same word as the second argument.
    /// </summary>
    protected override string GetGroupCaption()
    {
      return this.Localize("Mockup", "Mockup");
    }

    /// <summary>
    /// Uses the same key and second argument as GetGroupCaption, so the group and category captions
    /// come from one localization key.
    /// </summary>
    protected override string GetCategoryCaption()
    {
      return this.Localize("Mockup", "Mockup");
    }

    /// <summary>
    /// Group and category names are the same literal "Mockup". The captions above use that literal
    /// as their key, so changing a name here leaves the captions' key unchanged.
    /// </summary>
    protected override string GetGroupName()
    {
      return "Mockup";
    }

    protected override string GetCategoryName()
    {
      return "Mockup";
    }

    /// <summary>
    /// Returns a constant regardless of which Add methods a subclass runs.
    /// </summary>
    public override int Priority
    {
      get
      {
        return 15000;
      }
    }

    /// <summary>
    /// Returned as a fixed string in namespace form, whereas the keys passed to Localize throughout
    /// the class are plain words such as "Button" or "Accordion".
    /// </summary>
    protected override string GetLocalizeSectionName()
    {
      return "Belrelio.Diagrams.FlowCharts.Mockup";
    }

    /// <summary>
    /// Builds the basic-control entries, all as MockupItem instances that differ only in Kind,
    /// Text, Size and font size. The first one (Button) never assigns Kind, so it keeps the default
    /// that MockupItem has. Entries reach AddItem in the order written, so reordering the blocks
    /// reorders the calls.
    /// </summary>
    protected void AddItems()
    {
      // Each caption here is looked up with a key and a null second argument. Keys repeat where
      // entries differ only by Kind: "CheckBox" and "RadioButton" each serve two entries.
      string caption1 = this.Localize("Button", (string) null);
      MockupItem element1 = new MockupItem();
      ((RectangleBase) element1).Size = this.buttonSize;
      ((TextBlockBase) element1).Text = "Button";
      ((TextBlockBase) element1).FontSize = (double) this.buttonFontSize;
      // Text and font size are set through TextBlockBase and Size through RectangleBase. Each cast
      // names the base type whose member is assigned, and the same pattern repeats for every
      // element below.
      this.AddItem(caption1, (IDrawingElement) element1);
      string caption2 = this.Localize("TextBox", (string) null);
      MockupItem element2 = new MockupItem();
      ((RectangleBase) element2).Size = this.buttonSize;
      ((TextBlockBase) element2).Text = "Text";
      ((TextBlockBase) element2).FontSize = (double) this.buttonFontSize;
      // MockupItemKind.TextBox turns the same MockupItem type into another control kind. The
      // button size and font stay as for the Button entry; only Text and Kind change.
      element2.Kind = MockupItemKind.TextBox;
      this.AddItem(caption2, (IDrawingElement) element2);
      string caption3 = this.Localize("CheckBox", (string) null);
      MockupItem element3 = new MockupItem();
      ((RectangleBase) element3).Size = this.buttonSize;
      ((TextBlockBase) element3).Text = "Check";
      ((TextBlockBase) element3).FontSize = (double) this.buttonFontSize;
      // The unchecked and checked checkboxes (this block and the next) share caption, text, size
      // and font and differ only in Kind. This gives two toolbox entries with the same caption.
      element3.Kind = MockupItemKind.UncheckedCheckBox;
      this.AddItem(caption3, (IDrawingElement) element3);
      string caption4 = this.Localize("CheckBox", (string) null);
      MockupItem element4 = new MockupItem();
      ((RectangleBase) element4).Size = this.buttonSize;
      ((TextBlockBase) element4).Text = "Check";
      ((TextBlockBase) element4).FontSize = (double) this.buttonFontSize;
      element4.Kind = MockupItemKind.CheckedCheckBox;
      this.AddItem(caption4, (IDrawingElement) element4);
      string caption5 = this.Localize("RadioButton", (string) null);
      MockupItem element5 = new MockupItem();
      ((RectangleBase) element5).Size = this.buttonSize;
      ((TextBlockBase) element5).Text = "Radio";
      ((TextBlockBase) element5).FontSize = (double) this.buttonFontSize;
      // Same pairing as the checkboxes: OffRadioButton here, OnRadioButton in the next block, both
      // under the "RadioButton" caption.
      element5.Kind = MockupItemKind.OffRadioButton;
      this.AddItem(caption5, (IDrawingElement) element5);
      string caption6 = this.Localize("RadioButton", (string) null);
      MockupItem element6 = new MockupItem();
      ((RectangleBase) element6).Size = this.buttonSize;
      ((TextBlockBase) element6).Text = "Radio";
      ((TextBlockBase) element6).FontSize = (double) this.buttonFontSize;
      element6.Kind = MockupItemKind.OnRadioButton;
      this.AddItem(caption6, (IDrawingElement) element6);
      string caption7 = this.Localize("ComboBox", (string) null);
      MockupItem element7 = new MockupItem();
      ((RectangleBase) element7).Size = this.buttonSize;
      ((TextBlockBase) element7).Text = "Combo";
      ((TextBlockBase) element7).FontSize = (double) this.buttonFontSize;
      element7.Kind = MockupItemKind.ComboBox;
      this.AddItem(caption7, (IDrawingElement) element7);
      // The numeric-up-down size is derived from buttonSize's height. With buttonSize (60, 15) it
      // becomes (15 * 2.0, 15) = (30, 15), and it stays twice as wide as tall if buttonSize
      // changes.
      string caption8 = this.Localize("NumericUpDown", (string) null);
      MockupItem element8 = new MockupItem();
      ((RectangleBase) element8).Size = new Vector2D(this.buttonSize.Y * 2.0, this.buttonSize.Y);
      ((TextBlockBase) element8).Text = "5";
      ((TextBlockBase) element8).FontSize = (double) this.buttonFontSize;
      element8.Kind = MockupItemKind.NumericUpDown;
      this.AddItem(caption8, (IDrawingElement) element8);
      // Label and Link use size48 (48 by 32) instead of buttonSize, but still take the button font
      // size.
      string caption9 = this.Localize("Label", (string) null);
      MockupItem element9 = new MockupItem();
      ((RectangleBase) element9).Size = this.size48;
      ((TextBlockBase) element9).Text = "Label";
      ((TextBlockBase) element9).FontSize = (double) this.buttonFontSize;
      element9.Kind = MockupItemKind.Label;
      this.AddItem(caption9, (IDrawingElement) element9);
      string caption10 = this.Localize("Link", (string) null);
      MockupItem element10 = new MockupItem();
      ((RectangleBase) element10).Size = this.size48;
      ((TextBlockBase) element10).Text = "Link";
      ((TextBlockBase) element10).FontSize = (double) this.buttonFontSize;
      element10.Kind = MockupItemKind.Link;
      this.AddItem(caption10, (IDrawingElement) element10);
      string caption11 = this.Localize("SearchTextBox", (string) null);
      MockupItem element11 = new MockupItem();
      ((RectangleBase) element11).Size = this.buttonSize;
      ((TextBlockBase) element11).Text = "Search";
      ((TextBlockBase) element11).FontSize = (double) this.buttonFontSize;
      element11.Kind = MockupItemKind.SearchBox;
      this.AddItem(caption11, (IDrawingElement) element11);
      // Title and Subtitle reuse Kind Label with bigSize (60 by 40) and fixed font sizes of 20 and
      // 16 instead of buttonFontSize. Changing buttonFontSize leaves them unchanged.
      string caption12 = this.Localize("Title", (string) null);
      MockupItem element12 = new MockupItem();
      ((RectangleBase) element12).Size = this.bigSize;
      ((TextBlockBase) element12).Text = "Title";
      ((TextBlockBase) element12).FontSize = 20.0;
      element12.Kind = MockupItemKind.Label;
      this.AddItem(caption12, (IDrawingElement) element12);
      string caption13 = this.Localize("Subtitle", (string) null);
      MockupItem element13 = new MockupItem();
      ((RectangleBase) element13).Size = this.bigSize;
      ((TextBlockBase) element13).Text = "Title 2";
      ((TextBlockBase) element13).FontSize = 16.0;
      element13.Kind = MockupItemKind.Label;
      this.AddItem(caption13, (IDrawingElement) element13);
    }

    /// <summary>
    /// Builds the advanced widgets. Horizontal variants use Direction.Left and vertical ones
    /// Direction.Up throughout. Several captions repeat (Chart, PieChart, Switch, MessageBox)
    /// because those entries differ only in one or two settings.
    /// </summary>
    protected void AddAdvanced()
    {
      // The accordion's items are separated by "\n" in Text. The "%" and "!" markers are passed
      // unchanged; any meaning they carry is decided by MockupAccordion, not here.
      string caption1 = this.Localize("Accordion", (string) null);
      MockupAccordion element1 = new MockupAccordion();
      ((RectangleBase) element1).Size = this.bigSize;
      ((TextBlockBase) element1).Text = "Item1\nItem2%\n!Item3\n!Item4%";
      ((TextBlockBase) element1).FontSize = (double) this.buttonFontSize;
      this.AddItem(caption1, (IDrawingElement) element1);
      string caption2 = this.Localize("ColorPicker", (string) null);
      // The color picker gets a fixed 24 by 24 size instead of a shared field, and a style name
      // instead of text or font settings.
      MockupColorPicker element2 = new MockupColorPicker();
      ((RectangleBase) element2).Size = new Vector2D(24.0, 24.0);
      ((StyledAutomated) element2).StyleName = "Node 1";
      this.AddItem(caption2, (IDrawingElement) element2);
      string caption3 = this.Localize("Chart", (string) null);
      // Both chart entries share caption, type and bigSize. Orientation (Left here, Up in the next
      // block) and the style names "Node 2" and "Node 3" are what distinguish them.
      MockupChart element3 = new MockupChart();
      ((RectangleBase) element3).Size = this.bigSize;
      element3.Orientation = Direction.Left;
      ((StyledAutomated) element3).StyleName = "Node 2";
      this.AddItem(caption3, (IDrawingElement) element3);
      string caption4 = this.Localize("Chart", (string) null);
      MockupChart element4 = new MockupChart();
      ((RectangleBase) element4).Size = this.bigSize;
      element4.Orientation = Direction.Up;
      ((StyledAutomated) element4).StyleName = "Node 3";
      this.AddItem(caption4, (IDrawingElement) element4);
      string caption5 = this.Localize("PieChart", (string) null);
      // Two different types, MockupPieChart2 and MockupPieChart3, share the "PieChart" caption and
      // the square size32 (32 by 32).
      MockupPieChart2 element5 = new MockupPieChart2();
      ((RectangleBase) element5).Size = this.size32;
      ((StyledAutomated) element5).StyleName = "Node 4";
      this.AddItem(caption5, (IDrawingElement) element5);
      string caption6 = this.Localize("PieChart", (string) null);
      MockupPieChart3 element6 = new MockupPieChart3();
      ((RectangleBase) element6).Size = this.size32;
      ((StyledAutomated) element6).StyleName = "Node 5";
      this.AddItem(caption6, (IDrawingElement) element6);
      string caption7 = this.Localize("Switch", (string) null);
      // The switch pair differs only in IsActive: true here, false next. Both use style "Node 6",
      // a fixed 48 by 24 size and the button font size.
      MockupSwitch element7 = new MockupSwitch();
      ((RectangleBase) element7).Size = new Vector2D(48.0, 24.0);
      element7.IsActive = true;
      ((TextBlockBase) element7).FontSize = (double) this.buttonFontSize;
      ((StyledAutomated) element7).StyleName = "Node 6";
      this.AddItem(caption7, (IDrawingElement) element7);
      string caption8 = this.Localize("Switch", (string) null);
      MockupSwitch element8 = new MockupSwitch();
      ((RectangleBase) element8).Size = new Vector2D(48.0, 24.0);
      element8.IsActive = false;
      ((TextBlockBase) element8).FontSize = (double) this.buttonFontSize;
      ((StyledAutomated) element8).StyleName = "Node 6";
      this.AddItem(caption8, (IDrawingElement) element8);
      // The picture sets only a size, leaving text, font and style at MockupPicture's defaults.
      string caption9 = this.Localize("Picture", (string) null);
      MockupPicture element9 = new MockupPicture();
      ((RectangleBase) element9).Size = this.size32;
      this.AddItem(caption9, (IDrawingElement) element9);
      // The three message boxes share caption, bigSize and a fixed font size of 8. Only the
      // comma-separated Text differs, with three, four and five parts respectively.
      string caption10 = this.Localize("MessageBox", (string) null);
      MockupMessageBox element10 = new MockupMessageBox();
      ((RectangleBase) element10).Size = this.bigSize;
      ((TextBlockBase) element10).FontSize = 8.0;
      ((TextBlockBase) element10).Text = "Title, Message, OK";
      this.AddItem(caption10, (IDrawingElement) element10);
      string caption11 = this.Localize("MessageBox", (string) null);
      MockupMessageBox element11 = new MockupMessageBox();
      ((RectangleBase) element11).Size = this.bigSize;
      ((TextBlockBase) element11).FontSize = 8.0;
      ((TextBlockBase) element11).Text = "Title, Are you sure?, Yes, No";
      this.AddItem(caption11, (IDrawingElement) element11);
      string caption12 = this.Localize("MessageBox", (string) null);
      MockupMessageBox element12 = new MockupMessageBox();
      ((RectangleBase) element12).Size = this.bigSize;
      ((TextBlockBase) element12).FontSize = 8.0;
      ((TextBlockBase) element12).Text = "Title, Are you sure?, Yes, No, Cancel";
      this.AddItem(caption12, (IDrawingElement) element12);
      // From here on Localize receives readable text as its second argument instead of null.
      string caption13 = this.Localize("ButtonBarHorizontal", "Button bar horizontal");
      // Six MockupBar entries follow. Horizontal ones use size48 with the three items "A, B, C"
      // and Direction.Left; vertical ones use size24 (24 by 32) with two items and Direction.Up.
      // Orientation is assigned through MockupGroupBase.
      MockupBar element13 = new MockupBar();
      ((RectangleBase) element13).Size = this.size48;
      ((TextBlockBase) element13).Text = "A, B, C";
      ((TextBlockBase) element13).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element13).Orientation = Direction.Left;
      this.AddItem(caption13, (IDrawingElement) element13);
      string caption14 = this.Localize("ButtonBarVertical", "Button bar vertical");
      MockupBar element14 = new MockupBar();
      ((RectangleBase) element14).Size = this.size24;
      ((TextBlockBase) element14).Text = "A, B";
      ((TextBlockBase) element14).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element14).Orientation = Direction.Up;
      this.AddItem(caption14, (IDrawingElement) element14);
      string caption15 = this.Localize("MenuBarHorizontal", "Menu bar horizontal");
      MockupBar element15 = new MockupBar();
      ((RectangleBase) element15).Size = this.size48;
      ((TextBlockBase) element15).Text = "A, B, C";
      ((TextBlockBase) element15).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element15).Orientation = Direction.Left;
      // Kind Menu marks the menu-bar pair. The first pair never assigns Kind, so it keeps
      // MockupBar's default.
      element15.Kind = MockupBarKind.Menu;
      this.AddItem(caption15, (IDrawingElement) element15);
      string caption16 = this.Localize("MenuBarVertical", "Menu bar vertical");
      MockupBar element16 = new MockupBar();
      ((RectangleBase) element16).Size = this.size24;
      ((TextBlockBase) element16).Text = "A, B";
      ((TextBlockBase) element16).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element16).Orientation = Direction.Up;
      element16.Kind = MockupBarKind.Menu;
      this.AddItem(caption16, (IDrawingElement) element16);
      string caption17 = this.Localize("LinkBarHorizontal", "Link bar horizontal");
      MockupBar element17 = new MockupBar();
      ((RectangleBase) element17).Size = this.size48;
      ((TextBlockBase) element17).Text = "A, B, C";
      ((TextBlockBase) element17).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element17).Orientation = Direction.Left;
      // Kind Link marks the last pair; all other settings match the button bars.
      element17.Kind = MockupBarKind.Link;
      this.AddItem(caption17, (IDrawingElement) element17);
      string caption18 = this.Localize("LinkBarVertical", "Link bar vertical");
      MockupBar element18 = new MockupBar();
      ((RectangleBase) element18).Size = this.size24;
      ((TextBlockBase) element18).Text = "A, B";
      ((TextBlockBase) element18).FontSize = (double) this.buttonFontSize;
      ((MockupGroupBase)element18).Orientation = Direction.Up;
      element18.Kind = MockupBarKind.Link;
      this.AddItem(caption18, (IDrawingElement) element18);
      // Each line-like control (slider, progress bar, scroll bar, splitter, line) comes as a pair.
      // The horizontal one is 32 by 4 with Orientation Left and the vertical one 4 by 32 with
      // Orientation Up, set through MockupLineBase. The size is swapped together with the
      // orientation.
      string caption19 = this.Localize("SliderHorizontal", (string) null);
      MockupSlider element19 = new MockupSlider();
      ((RectangleBase) element19).Size = new Vector2D(32.0, 4.0);
      ((MockupLineBase)element19).Orientation = Direction.Left;
      this.AddItem(caption19, (IDrawingElement) element19);
      string caption20 = this.Localize("SliderVertical", (string) null);
      MockupSlider element20 = new MockupSlider();
      ((RectangleBase) element20).Size = new Vector2D(4.0, 32.0);
      ((MockupLineBase)element20).Orientation = Direction.Up;
      this.AddItem(caption20, (IDrawingElement) element20);
      string caption21 = this.Localize("ProgressBarHorizontal", (string) null);
      // Only the progress bars set RelativePosition, through MockupScrollBase, to 0.7 in both
      // orientations. The other line-like controls keep their default.
      MockupProgressBar element21 = new MockupProgressBar();
      ((RectangleBase) element21).Size = new Vector2D(32.0, 4.0);
      ((MockupLineBase)element21).Orientation = Direction.Left;
      ((MockupScrollBase)element21).RelativePosition = 0.7;
      this.AddItem(caption21, (IDrawingElement) element21);
      string caption22 = this.Localize("ProgressBarVertical", (string) null);
      MockupProgressBar element22 = new MockupProgressBar();
      ((RectangleBase) element22).Size = new Vector2D(4.0, 32.0);
      ((MockupLineBase)element22).Orientation = Direction.Up;
      ((MockupScrollBase)element22).RelativePosition = 0.7;
      this.AddItem(caption22, (IDrawingElement) element22);
      string caption23 = this.Localize("ScrollBarHorizontal", (string) null);
      MockupScrollBar element23 = new MockupScrollBar();
      ((RectangleBase) element23).Size = new Vector2D(32.0, 4.0);
      ((MockupLineBase)element23).Orientation = Direction.Left;
      this.AddItem(caption23, (IDrawingElement) element23);
      string caption24 = this.Localize("ScrollBarVertical", (string) null);
      MockupScrollBar element24 = new MockupScrollBar();
      ((RectangleBase) element24).Size = new Vector2D(4.0, 32.0);
      ((MockupLineBase)element24).Orientation = Direction.Up;
      this.AddItem(caption24, (IDrawingElement) element24);
      string caption25 = this.Localize("SplitterHorizontal", (string) null);
      MockupSplitter element25 = new MockupSplitter();
      ((RectangleBase) element25).Size = new Vector2D(32.0, 4.0);
      ((MockupLineBase)element25).Orientation = Direction.Left;
      this.AddItem(caption25, (IDrawingElement) element25);
      string caption26 = this.Localize("SplitterVertical", (string) null);
      MockupSplitter element26 = new MockupSplitter();
      ((RectangleBase) element26).Size = new Vector2D(4.0, 32.0);
      ((MockupLineBase)element26).Orientation = Direction.Up;
      this.AddItem(caption26, (IDrawingElement) element26);
      string caption27 = this.Localize("LineHorizontal", (string) null);
      MockupLine element27 = new MockupLine();
      ((RectangleBase) element27).Size = new Vector2D(32.0, 4.0);
      ((MockupLineBase)element27).Orientation = Direction.Left;
      this.AddItem(caption27, (IDrawingElement) element27);
      string caption28 = this.Localize("LineVertical", (string) null);
      MockupLine element28 = new MockupLine();
      ((RectangleBase) element28).Size = new Vector2D(4.0, 32.0);
      ((MockupLineBase)element28).Orientation = Direction.Up;
      this.AddItem(caption28, (IDrawingElement) element28);
    }

    /// <summary>
    /// Builds list-style entries, all MockupList with bigSize and the button font size. They differ
    /// in Text and in the ShowBackground and ShowSeparators flags. Lines in Text are separated by
    /// "\n", and their prefixes are passed exactly as written for MockupList to interpret.
    /// </summary>
    protected void AddLists()
    {
      string caption1 = this.Localize("UniversalList", "Universal list");
      MockupList element1 = new MockupList();
      ((RectangleBase) element1).Size = this.bigSize;
      ((TextBlockBase) element1).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element1).Text = "Item_\nItem\n[x]Check\n[]Uncheck\n(*)On\n()Off\n*>Bullet\nx>>Checkmark\nLeft,Right\n!Item select\n[x]!Check select\n[]!Uncheck select\n(*)!On select\n()!Off select\n*!>Bullet select\nx!>>Checkmark select\n!Left select,Right";
      this.AddItem(caption1, (IDrawingElement) element1);
      string caption2 = this.Localize("DataGrid", "DataGrid");
      // The data grid is the only list with both ShowBackground and ShowSeparators set. Its lines
      // additionally contain "|" separators.
      MockupList element2 = new MockupList();
      ((RectangleBase) element2).Size = this.bigSize;
      ((TextBlockBase) element2).FontSize = (double) this.buttonFontSize;
      element2.ShowBackground = true;
      element2.ShowSeparators = true;
      ((TextBlockBase) element2).Text = "a|b|Loooong\nc|d\n*|()|(*)\nx|[]|[x]\n!Select|None|!Select\nL,R|!L,R|*L,R";
      this.AddItem(caption2, (IDrawingElement) element2);
      string caption3 = this.Localize("Menu", "Menu");
      // The menu sets ShowBackground but leaves ShowSeparators unassigned.
      MockupList element3 = new MockupList();
      ((RectangleBase) element3).Size = this.bigSize;
      ((TextBlockBase) element3).FontSize = (double) this.buttonFontSize;
      element3.ShowBackground = true;
      ((TextBlockBase) element3).Text = "New_\nClose_\nOpen,Ctrl+O\nSave,Ctrl+S_\nFirst\n*Second\nThird_\nx Option 1\nOption 2\nxOption 3_\n!Exit";
      this.AddItem(caption3, (IDrawingElement) element3);
      string caption4 = this.Localize("Tree", "Tree");
      // The tree, bullet, checkmark, checkbox and radio lists set neither flag; they differ only
      // by caption and Text.
      MockupList element4 = new MockupList();
      ((RectangleBase) element4).Size = this.bigSize;
      ((TextBlockBase) element4).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element4).Text = "*Item\n*>Item\n[]>>Check\n[]>>Check\n[x]>>Check\nxItem\n(*)>Item\n[]>>Check\n[]>>Check\n[x]>>Check";
      this.AddItem(caption4, (IDrawingElement) element4);
      string caption5 = this.Localize("TextBulletList", "Bullet list");
      MockupList element5 = new MockupList();
      ((RectangleBase) element5).Size = this.bigSize;
      ((TextBlockBase) element5).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element5).Text = "*Item 1\n*Item2";
      this.AddItem(caption5, (IDrawingElement) element5);
      string caption6 = this.Localize("TextCheckmarkList", "Checkmark list");
      MockupList element6 = new MockupList();
      ((RectangleBase) element6).Size = this.bigSize;
      ((TextBlockBase) element6).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element6).Text = "xItem 1\nxItem2";
      this.AddItem(caption6, (IDrawingElement) element6);
      string caption7 = this.Localize("CheckBoxList", "CheckBox list");
      MockupList element7 = new MockupList();
      ((RectangleBase) element7).Size = this.bigSize;
      ((TextBlockBase) element7).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element7).Text = "[x]Check\n[]None";
      this.AddItem(caption7, (IDrawingElement) element7);
      string caption8 = this.Localize("RadioButtonList", "RadioButton list");
      MockupList element8 = new MockupList();
      ((RectangleBase) element8).Size = this.bigSize;
      ((TextBlockBase) element8).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element8).Text = "(*)On\n()Off";
      this.AddItem(caption8, (IDrawingElement) element8);
    }

    /// <summary>
    /// Builds four tab controls, two group boxes and two windows, all at bigSize with the button
    /// font size.
    /// </summary>
    protected void AddContainers()
    {
      // One tab control is created per entry of this array, so adding a kind here adds a toolbox
      // entry. All of them share the caption "TabControl" and the same Text.
      MockupTabControlKind[] mockupTabControlKindArray = new MockupTabControlKind[4]
      {
        MockupTabControlKind.Top,
        MockupTabControlKind.Left,
        MockupTabControlKind.Bottom,
        MockupTabControlKind.Right
      };
      foreach (MockupTabControlKind tabControlKind in mockupTabControlKindArray)
      {
        string caption = this.Localize("TabControl", (string) null);
        // Created inside the loop, so each pass hands AddItem a distinct instance carrying its own
        // Kind.
        MockupTabControl element = new MockupTabControl();
        ((RectangleBase) element).Size = this.bigSize;
        ((TextBlockBase) element).FontSize = (double) this.buttonFontSize;
        ((TextBlockBase) element).Text = "Tab1, Tab2, !Tab3, Tab4";
        element.Kind = tabControlKind;
        this.AddItem(caption, (IDrawingElement) element);
      }
      // The two group boxes differ only in TextAlignment: the second sets Left, while the first
      // keeps the default.
      string caption1 = this.Localize("Groupbox", (string) null);
      MockupGroupbox element1 = new MockupGroupbox();
      ((RectangleBase) element1).Size = this.bigSize;
      ((TextBlockBase) element1).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element1).Text = "Group";
      this.AddItem(caption1, (IDrawingElement) element1);
      string caption2 = this.Localize("Groupbox", (string) null);
      MockupGroupbox element2 = new MockupGroupbox();
      ((RectangleBase) element2).Size = this.bigSize;
      ((TextBlockBase) element2).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element2).Text = "Group";
      ((TextBlockBase) element2).TextAlignment = TextAlign.Left;
      this.AddItem(caption2, (IDrawingElement) element2);
      string caption3 = this.Localize("Window", (string) null);
      MockupWindow element3 = new MockupWindow();
      ((RectangleBase) element3).Size = this.bigSize;
      ((TextBlockBase) element3).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element3).Text = "Window";
      this.AddItem(caption3, (IDrawingElement) element3);
      // Likewise, the second window sets TextAlignment Right while the first keeps the default.
      string caption4 = this.Localize("Window", (string) null);
      MockupWindow element4 = new MockupWindow();
      ((RectangleBase) element4).Size = this.bigSize;
      ((TextBlockBase) element4).FontSize = (double) this.buttonFontSize;
      ((TextBlockBase) element4).Text = "Window";
      ((TextBlockBase) element4).TextAlignment = TextAlign.Right;
      this.AddItem(caption4, (IDrawingElement) element4);
    }

    /// <summary>
    /// Builds basic shapes, three callouts, six straight arrows through AddArrow, three bent arrows
    /// and nine text brackets.
    /// </summary>
    protected void AddCommon()
    {
      // Rectangle, ellipse and note share size48. The three callouts after them set only a style
      // name and keep their default size.
      string caption1 = this.Localize("Rectangle", (string) null);
      RectangleBlock element1 = new RectangleBlock();
      ((RectangleBase) element1).Size = this.size48;
      this.AddItem(caption1, (IDrawingElement) element1);
      string caption2 = this.Localize("Ellipse", (string) null);
      EllipseBlock element2 = new EllipseBlock();
      ((RectangleBase) element2).Size = this.size48;
      this.AddItem(caption2, (IDrawingElement) element2);
      string caption3 = this.Localize("Note", (string) null);
      MindMapNote element3 = new MindMapNote();
      ((RectangleBase) element3).Size = this.size48;
      this.AddItem(caption3, (IDrawingElement) element3);
      string caption4 = this.Localize("RectangleCallout", "Rectangle callout");
      MindMapRectangleCallout element4 = new MindMapRectangleCallout();
      ((StyledAutomated) element4).StyleName = "Node 1";
      this.AddItem(caption4, (IDrawingElement) element4);
      string caption5 = this.Localize("CloudCallout", "Cloud callout");
      MindMapCloudCallout element5 = new MindMapCloudCallout();
      ((StyledAutomated) element5).StyleName = "Node 2";
      this.AddItem(caption5, (IDrawingElement) element5);
      string caption6 = this.Localize("EllipseCallout", "Ellipse callout");
      MindMapEllipseCallout element6 = new MindMapEllipseCallout();
      ((StyledAutomated) element6).StyleName = "Node 3";
      this.AddItem(caption6, (IDrawingElement) element6);
      // Each AddArrow call varies only the start cap and the style number. The end cap is Triangle
      // in every call, and the numbers 1 to 6 become style names "Node 1" to "Node 6".
      this.AddArrow(this.Localize("Arrow", (string) null), AdvancedArrowCapKind.Simple, AdvancedArrowCapKind.Triangle, 1);
      this.AddArrow(this.Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.Triangle, AdvancedArrowCapKind.Triangle, 2);
      this.AddArrow(this.Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Triangle, 3);
      this.AddArrow(this.Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.JagLine, AdvancedArrowCapKind.Triangle, 4);
      this.AddArrow(this.Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.ExpandingTriangle, AdvancedArrowCapKind.Triangle, 5);
      this.AddArrow(this.Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.ConstrictingTriangle, AdvancedArrowCapKind.Triangle, 6);
      // The three bent arrows share start (2, 16), end (46, 30) and control point (25, 8), so each
      // spans 44 units across and 14 down. All of them have IsRound true.
      string caption7 = this.Localize("BentArrow", "Bent arrow");      
      BentArrow element7 = new BentArrow();
      element7.StartPoint=new Vector2D(2.0, 16.0);
      element7.EndPoint=new Vector2D(46.0, 30.0);
      element7.ActualControlPoint = new Vector2D(25.0, 8.0);
      element7.DoubleSided = false;
      element7.IsRound = true;
      ((StyledAutomated) element7).StyleName = "Node 7";
      this.AddItem(caption7, (IDrawingElement) element7);
      string caption8 = this.Localize("ConstrictingBentArrow", "Constricting bent arrow");      
      BentArrow element8 = new BentArrow();
      element8.StartPoint=new Vector2D(2.0, 16.0);
      element8.EndPoint=new Vector2D(46.0, 30.0);
      element8.ActualControlPoint = new Vector2D(25.0, 8.0);
      element8.DoubleSided = false;
      element8.IsRound = true;
      // IsConstriction is assigned only on this entry. Apart from it and the style name "Node 8",
      // the entry matches the plain bent arrow.
      element8.IsConstriction = true;
      ((StyledAutomated) element8).StyleName = "Node 8";
      this.AddItem(caption8, (IDrawingElement) element8);
      string caption9 = this.Localize("DoubleBentArrow", "Double bent arrow");      
      BentArrow element9 = new BentArrow();
      element9.StartPoint=new Vector2D(2.0, 16.0);
      element9.EndPoint=new Vector2D(46.0, 30.0);
      element9.ActualControlPoint = new Vector2D(25.0, 8.0);
      // DoubleSided true, together with style "Node 1", is what sets this entry apart from the
      // plain bent arrow.
      element9.DoubleSided = true;
      element9.IsRound = true;
      ((StyledAutomated) element9).StyleName = "Node 1";
      this.AddItem(caption9, (IDrawingElement) element9);
      // One 48 by 24 size is assigned to all nine brackets. They come as three bracket types
      // (Square, Round, Figure) times three forms: plain, DoubleSided and IsCallout.
      Vector2D vector2D2 = new Vector2D(48.0, 24.0);
      string caption10 = this.Localize("SquareLeftTextBracket", "Square left text bracket");      
      BracketText element10 = new BracketText();
      element10.BracketType=BracketType.Square;
      ((RectangleBase) element10).Size = vector2D2;
      // Every bracket uses AbsoluteBracketWidth 10.0, and none of them sets a style name.
      element10.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption10, (IDrawingElement) element10);
      string caption11 = this.Localize("RoundLeftTextBracket", "Round left text bracket");      
      BracketText element11 = new BracketText();
      element11.BracketType=BracketType.Round;
      ((RectangleBase) element11).Size = vector2D2;
      element11.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption11, (IDrawingElement) element11);
      string caption12 = this.Localize("FigureLeftTextBracket", "Figure left text bracket");      
      BracketText element12 = new BracketText();
      element12.BracketType = BracketType.Figure;
      ((RectangleBase) element12).Size = vector2D2;
      element12.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption12, (IDrawingElement) element12);
      string caption13 = this.Localize("SquareDoubleTextBracket", "Square double text bracket");      
      BracketText element13 = new BracketText();
      element13.BracketType=BracketType.Square;
      element13.DoubleSided=true;
      ((RectangleBase) element13).Size = vector2D2;
      element13.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption13, (IDrawingElement) element13);
      string caption14 = this.Localize("RoundDoubleTextBracket", "Round double text bracket");      
      BracketText element14 = new BracketText();
      element14.BracketType=BracketType.Round;
      element14.DoubleSided=true;
      ((RectangleBase) element14).Size = vector2D2;
      element14.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption14, (IDrawingElement) element14);
      string caption15 = this.Localize("FigureDoubleTextBracket", "Figure double text bracket");      
      BracketText element15 = new BracketText();
      element15.BracketType = BracketType.Figure;
      element15.DoubleSided=true;
      ((RectangleBase) element15).Size = vector2D2;
      element15.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption15, (IDrawingElement) element15);
      string caption16 = this.Localize("SquareCalloutTextBracket", "Square callout text bracket");      
      BracketText element16 = new BracketText();
      element16.BracketType=BracketType.Square;
      element16.IsCallout=true;
      ((RectangleBase) element16).Size = vector2D2;
      element16.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption16, (IDrawingElement) element16);
      string caption17 = this.Localize("RoundCalloutTextBracket", "Round callout text bracket");      
      BracketText element17 = new BracketText();
      element17.BracketType=BracketType.Round;
      element17.IsCallout=true;
      ((RectangleBase) element17).Size = vector2D2;
      element17.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption17, (IDrawingElement) element17);
      string caption18 = this.Localize("FigureCalloutTextBracket", "Figure callout text bracket");      
      BracketText element18 = new BracketText();
      element18.BracketType = BracketType.Figure;
      element18.IsCallout=true;
      ((RectangleBase) element18).Size = vector2D2;
      element18.AbsoluteBracketWidth = 10.0;
      this.AddItem(caption18, (IDrawingElement) element18);
    }

    /// <summary>
    /// Builds one straight arrow from (2, 16) to (46, 16), a 44-unit horizontal span, with width 4
    /// and cap control point (8, 8). Only the caption, caps and style number vary per call.
    /// </summary>
    private void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind, int nodeNumber)
    {
      string caption1 = caption;      
      // A new AdvancedArrow is built per call. Its style name is "Node " plus nodeNumber, so
      // nodeNumber 4 gives "Node 4".
      AdvancedArrow element = new AdvancedArrow();
      element.StartPoint=new Vector2D(2.0, 16.0);
      element.EndPoint=new Vector2D(46.0, 16.0);
      element.StartCapKind = startCapKind;
      element.EndCapKind = endCapKind;
      element.Width = 4.0;
      element.CapControlPoint = new Vector2D(8.0, 8.0);
      ((StyledAutomated) element).StyleName = "Node " + nodeNumber.ToString();
      this.AddItem(caption1, (IDrawingElement) element);
    }

    /// <summary>
    /// Field initializers run at construction, so these values are in place before any Add method
    /// runs, even though they are declared after the methods. The first component is the width and
    /// the second the height, making size24 24 by 32 and size48 48 by 32.
    /// </summary>
    private Vector2D size24 = new Vector2D(24.0, 32.0);
    private Vector2D size32 = new Vector2D(32.0, 32.0);
    private Vector2D size48 = new Vector2D(48.0, 32.0);
    /// <summary>
    /// buttonSize (60 by 15) is shared by most basic controls. Its Y value also feeds the
    /// numeric-up-down size.
    /// </summary>
    private Vector2D buttonSize = new Vector2D(60.0, 15.0);
    /// <summary>
    /// Stored as an int and cast to double wherever it is assigned to FontSize. It does not reach
    /// the title, subtitle or message boxes, which use fixed font sizes.
    /// </summary>
    private int buttonFontSize = 10;
    /// <summary>
    /// bigSize (60 by 40) is used for the title, subtitle, accordion, charts and message boxes, and
    /// for every list, tab control, group box and window.
    /// </summary>
    private Vector2D bigSize = new Vector2D(60.0, 40.0);
  }
}
