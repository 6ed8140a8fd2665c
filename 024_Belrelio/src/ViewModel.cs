using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belrelio
{
	/// <summary>
	/// Base of the view models. Public methods marked [Command] become Commands, enabled by the
	/// method of the same name plus "IsEnabled" where there is one.
	/// </summary>
	public abstract class ViewModel : INotifyPropertyChanged
	{
		protected ViewModel(IContainer container)
		{
			Container = container;
			Commands = new CommandManager();
			Commands.Resolve(this);
		}

		public IContainer Container { get; private set; }

		public CommandManager Commands { get; private set; }

		/// <summary>
		/// The global localization service, for the strings that a model shows.
		/// </summary>
		public LocalizationService LS
		{
			get { return LocalizationService.Current; }
		}

		protected IUIService UI
		{
			get { return Container.Resolve<IUIService>(); }
		}

		/// <summary>
		/// Lets bound controls ask every command again whether it can run.
		/// </summary>
		protected virtual void UpdateCommands()
		{
			Commands.UpdateCommands();
		}

		protected void UpdateCommand(string name)
		{
			Commands.UpdateCommand(name);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Makes a public method of a ViewModel a command, under Name or else the method's name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CommandAttribute : Attribute
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Holds the model of a view, declared where the view is; ModelType says which model it takes.
	/// </summary>
	public class ModelSource<TModel> : IModelSource where TModel : ViewModel
	{
		public ViewModel Model { get; set; }

		public Type ModelType
		{
			get { return typeof(TModel); }
		}
	}
}
