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

		/// <summary>
		/// Stores a changed value in its field and raises PropertyChanged; an equal value changes nothing.
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			RaisePropertyChanged(propertyName);
			return true;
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
