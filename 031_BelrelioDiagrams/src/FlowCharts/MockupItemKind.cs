/*
 * Lists mockup item kinds, numbered from Button at zero in declaration order.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum MockupItemKind {
	Button, Label, Link, TextBox, InvisibleLeftIcon, RadioButtonOff, CheckBoxOff, RadioButtonOn, CheckBoxOn, Checkmark, Bullet, InvisibleRightIcon,
	ComboBox, NumericUpDown, SearchTextBox
}
