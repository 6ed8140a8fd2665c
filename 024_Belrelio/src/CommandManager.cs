/*
 * Turns a view model's public methods marked with CommandAttribute into named commands and hands
 * them to bindings through the indexer. Resolve walks the methods once: a parameterless method
 * becomes a DelegateCommand, and a method with a parameter becomes a DelegateCommand<T> built
 * through the public generic factory. In both cases a public method named like the action plus
 * "IsEnabled" supplies the can-execute check. Lookups, UpdateCommands and UpdateCommand only see
 * commands added by an earlier Resolve.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;

namespace Belrelio
{
    public class CommandManager
    {
        /// <summary>
        /// Gets the <see cref="System.Windows.Input.ICommand"/> with the specified command name.
        /// </summary>
        /// <value></value>
        public ICommand this[string commandName]
        {
            // An unknown name throws KeyNotFoundException. Bindings name a command with the
            // "Command" suffix (Commands.SaveCommand), which finds the command Save.
            get
            {
                DelegateCommandBase command;
                if (!commands.TryGetValue(commandName, out command))
                    command = commandName.EndsWith("Command") ? commands[commandName.Substring(0, commandName.Length - "Command".Length)] : commands[commandName];
                return command as ICommand;
            }
        }

        internal void Resolve(ViewModel viewModel)
        {
            foreach (MethodInfo method in viewModel.GetType().GetMethods())
            {
                CommandAttribute attribute = Attribute.GetCustomAttribute(method, typeof(CommandAttribute)) as CommandAttribute;
                if (attribute != null)
                {
                    DelegateCommandBase command = null;

                    if (method.GetParameters().Length == 0)
                        command = CreateCommand(viewModel, method);
                    else
                        command = CreateTypedCommand(viewModel, method);
                    
                    string name = string.IsNullOrWhiteSpace(attribute.Name) ? method.Name : attribute.Name;
                    // Dictionary.Add throws ArgumentException when two methods resolve to the same
                    // name, so command names must be unique within a view model; resolving the
                    // same view model twice hits this too.
                    commands.Add(name, command);
                }
            }
        }

        private static DelegateCommandBase CreateCommand(ViewModel viewModel, MethodInfo method)
        {           
            Action execute = Delegate.CreateDelegate(typeof(Action), viewModel, method) as Action;

            // The lookup uses the method's own name, not the attribute name, so a method Save
            // given another name by the attribute still looks for SaveIsEnabled; a match that does
            // not take the same parameters and return bool makes CreateDelegate throw.
            MethodInfo isEnabledMethod = viewModel.GetType().GetMethod(method.Name + "IsEnabled");
            Func<bool> canExecute = null;
            
            if (isEnabledMethod != null)
            {
                canExecute = Delegate.CreateDelegate(typeof(Func<bool>), viewModel, isEnabledMethod) as Func<bool>;
            }

            return new DelegateCommand(execute, canExecute);            
        }

        private static DelegateCommandBase CreateTypedCommand(ViewModel viewModel, MethodInfo method)
        {
            var type = method.GetParameters()[0].ParameterType;

            // GetMethod by name finds only public methods, which is why the factory is public; T
            // is the first parameter's type, so Save(string) yields DelegateCommand<string>.
            var genericMethod = typeof(CommandManager).GetMethod("CreateCommandGeneric").MakeGenericMethod(type);

            return genericMethod.Invoke(null, new object[] { viewModel, method }) as DelegateCommandBase;
        }

        public static DelegateCommandBase CreateCommandGeneric<T>(ViewModel viewModel, MethodInfo method)
        {
            // Binding to Action<T> needs the method to take exactly that one parameter and return
            // void, otherwise CreateDelegate throws.
            Action<T> execute = Delegate.CreateDelegate(typeof(Action<T>), viewModel, method) as Action<T>;

            MethodInfo isEnabledMethod = viewModel.GetType().GetMethod(method.Name + "IsEnabled");
            Func<T, bool> canExecute = null;
            
            if (isEnabledMethod != null)
            {
                canExecute = Delegate.CreateDelegate(typeof(Func<T, bool>), viewModel, isEnabledMethod) as Func<T, bool>;
            }

            return new DelegateCommand<T>(execute, canExecute);            
        }
        
        internal void UpdateCommands()
        {
            foreach (var command in this.commands.Values)
            {
                command.Update();
            }
        }

        public void UpdateCommand(string name)
        {
            // Unlike the indexer, no "Command" suffix is stripped here, and an unknown name throws
            // KeyNotFoundException.
            this.commands[name].Update();
        }

        private readonly Dictionary<string, DelegateCommandBase> commands = new Dictionary<string,DelegateCommandBase>();

    }
}
