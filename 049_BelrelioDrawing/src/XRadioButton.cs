/*
 * A click runs the bound Command with CommandParameter only when CanExecute allows it. The base
 * click handling, which checks the button and raises Click, is not run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrelio.Drawing
{

	///<summary> RadioButton, поддерживающий Command </summary>
	public class XRadioButton : RadioButton
	{
		protected override void OnClick()
		{
			ExecuteCommand();
		}

		///<summary>Выполняет комманду</summary>
		private void ExecuteCommand()
		{
			object o = CommandParameter;
			ICommand command = Command;
			if (null != command && command.CanExecute(o))
			{
				command.Execute(o);
			}
		}
	}
}
