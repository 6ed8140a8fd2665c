/*
 * Fifteen item kinds numbered 0 to 14; Button is the type's default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum MockupItemKind
	{
		Button = 0,
		Label = 1,
		Link = 2,
		TextBox = 3,
		InvisibleLeftIcon = 4,
		RadioButtonOff = 5,
		CheckBoxOff = 6,
		RadioButtonOn = 7,
		CheckBoxOn = 8,
		Checkmark = 9,
		Bullet = 10,
		InvisibleRightIcon = 11,
		ComboBox = 12,
		NumericUpDown = 13,
		SearchTextBox = 14
	}
}
